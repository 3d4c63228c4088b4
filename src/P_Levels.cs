/*
 * Keeps level progress and starts levels. Start reads the unlocked count from PlayerPrefs and
 * stores each LevelGui child of the level table by its number. OnLevelComplete advances the
 * current level and saves new unlocks. LoadSelectedLevel loads the map, sets the parking rule and
 * timer from the current LevelGui, enables the player and places the selected vehicle.
 * CurrentLevelCnt and LevelUnlockedCnt are 1-based.
 */
using System;
using UnityEngine;
using System.Linq;

public class P_Levels : ALRORIOSingleton<P_Levels>
{
    private const string CURRENT_LEVEL_STRING = "CurrentLevelGui";

    [SerializeField]
    [Tooltip("The level table is in P_Levels please attach it here if it is not attached")]
    Transform _levelTableParent;

    [Tooltip("This is your starting position object that is used by the LEVEL EDITOR for your vehicles starting position on the map, it should be called StartingPosition")]
    public Transform startingPosition;


    [Tooltip("This is the amount of levels the player has played")]
    public int levelsPlayed = 0;

    [Tooltip("This is the amount of levels you have")]
    public int CurrentLevelCnt;

    /// <summary>
    /// Highest level the player may pick; it is saved under CURRENT_LEVEL_STRING and defaults to 1.
    /// </summary>
    public int LevelUnlockedCnt { get; private set; }

    [SerializeField]
    [Tooltip("This is the map data, you would of created it the first time you created a project, find it and place it in here, it is a scriptable object")]
    ImlLevelEditorData _mapData;


    LevelGui[] _levelsGui;

    [Tooltip("Main camera is the camera the player will be using, Vehicle selection cam is your Vehicle selection camera, make sure your vehicles selection cam is turned off")]
    public GameObject mainCamera;

    [Tooltip("Main camera is the camera the player will be using, Vehicle selection cam is your Vehicle selection camera, make sure your vehicles selection cam is turned off")]
    public GameObject vehicleSelectionCamera;



    [HideInInspector]
    [Tooltip("This is cached for the Highscores please do not change this variable at all in the inspector")]
    public int lastLevelPlayed = 1;



    void Start()
    {
        AnalyticsManager.I.Init();
		
        LevelUnlockedCnt = PlayerPrefs.GetInt(CURRENT_LEVEL_STRING, 1);
        _levelsGui = new LevelGui[_levelTableParent.childCount];

        for (int index = 0; index < _levelTableParent.childCount; index++)
        {
            Transform t = _levelTableParent.GetChild(index);
            LevelGui l = t.GetComponent<LevelGui>();
            l.SetLevelNum();

            // Children may be in any order, but their numbers must fall between 1 and childCount,
            // or the array write throws.
            _levelsGui[l.LevelNum - 1] = l;


        }

        CurrentLevelCnt = LevelUnlockedCnt;

        // Resumes at the highest unlocked level, clamped to the last one; with 10 levels and 11
        // unlocked, CurrentLevelCnt becomes 10.
        if (OnHighestLevel)
        {
            CurrentLevelCnt = _levelsGui.Length;
        }

    }
    //funcion to be called when reaching the last section of the level
    public void OnLevelComplete()
    {
        // Unlocks the next level only when the finished one was the highest unlocked; replaying an
        // earlier level saves nothing.
        if (CurrentLevelCnt >= LevelUnlockedCnt)
        {
            PlayerPrefs.SetInt(CURRENT_LEVEL_STRING, ++LevelUnlockedCnt);
        }

        CurrentLevelCnt++;

        // With 10 levels, 10 unlocked and level 10 finished, the unlocked count becomes 11 and is
        // saved, and the current level becomes 11. The current level then wraps to 1 and the
        // unlocked count in memory drops back to 10, while the saved value stays 11.
        if (OnHighestLevel)
        {
            CurrentLevelCnt = 1;
            LevelUnlockedCnt--;
            FinalScoreScreen.I.UpdateGUI();
            Menu.Instance.Activate("GameCompleteScreen");
        }

        UpdateAllLevelGui();

        //reset health on next level
        ReferenceManager.I.playerHealth.MPlayerHealth = 100;
    }


    //update all level gui visually
    public void UpdateAllLevelGui()
    {
        foreach (LevelGui level in _levelsGui)
        {
            level.UpdateGui();
        }
    }

    public void LoadSelectedLevel()
    {
		AdManager.I.HideBanner();

        //Audio
        GameObject Vehicle = VehicleSelection.I.SelectedVehicle;
        GameObject Audio = Vehicle.transform.Find("Audio").gameObject;
        Audio.SetActive(true);

        levelsPlayed += 1;
        _mapData.LoadLevel(CurrentLevelCnt);
        ParkingChecker.I.CurrentParkingRequired = CurrentLevelGui.ParkingType;
        Menu.Instance.Activate("HUD");
        MinuteCounter.I.canCount = true;
        // GetGameReady disables the player before EnablePlayer turns input back on, clears the
        // car's inputs and resets the camera follow.
        GameManager.I.GetGameReady();
        GameManager.I.EnablePlayer();
        MinuteCounter.I.timer = CurrentLevelGui.TimeToComplete;
        MinuteCounter.I.ResetAnalyticsTimer();
        ReferenceManager.I.playerHealth.ResetHealth();
        GameManager.I.inGame = true;

        // Any timeScale with a magnitude under 1, such as 0, is raised to 1 so the level runs at
        // normal speed.
        if (Math.Abs(Time.timeScale) < 1)
        {
            Time.timeScale = 1;
        }
        
        ParkingChecker.I.enabled = true;
        ResetPlayer();

        PlaceVehicleAtLevelStartingPosition();
        SetVehicleCameraTarget();
        EnableSelectedVehicleFromVehicleSelection();
		
		lastLevelPlayed = CurrentLevelCnt;

        SteeringWheel.I.enabled = true;
		
		UniRate.Instance.LogEvent(true);
    }

    private void PlaceVehicleAtLevelStartingPosition()
    {
        VehicleSelection.I.PlaceVehicleAtStartingPosition();
    }

    private void SetVehicleCameraTarget()
    {
        CamSmoothFollow.I.target = VehicleSelection.I.SelectedVehicle.GetComponent<Transform>();
    }

    private void EnableSelectedVehicleFromVehicleSelection()
    {
        ReferenceManager.I.RefreshRefrences();
        VehicleSelection.I.EnableSelectedVehicle();
    }

    /// <summary>
    /// restes player velcoity, restes wheel, restesh reckers
    /// </summary>
    public void ResetPlayer()
    {
        ParkingChecker.I.ResetChecker();


       // Full brake and handbrake input hold the car still while its velocity is set to zero.
       ReferenceManager.I.carControl.brakeInput = 1;
       ReferenceManager.I.carControl.handbrakeInput = 1;

       ReferenceManager.I.player.rigidbody.velocity = Vector3.zero;

        

        SteeringWheel.I.ResetWheel();

        ParkingChecker.I.ResetChecker();
        Camera.main.GetComponent<CamSmoothFollow>().reset = true;

    }

    public LevelGui CurrentLevelGui
    {
        get
        {
            // Needs CurrentLevelCnt between 1 and the level count; 0, or a value above the count,
            // throws.
            return _levelsGui[CurrentLevelCnt - 1];
        }
    }

    /// <summary>
    /// how many stars the player has obtained
    /// </summary>
    public int AllStars
    {
        get
        {
            // Stars of locked levels are left out of the sum.
            return (_levelsGui.Where(l => l.IsUnlocked).Sum(l => l.Stars));
        }
    }

    /// <summary>
    /// All possible stars
    /// </summary>
    public int AllStarsAvailable
    {
        get
        {
            // Three stars per level, so 20 levels give 60.
            return (_levelsGui.Length) * 3;
        }
    }

    private bool OnHighestLevel
    {
        get
        {
            // True only past the last level, for example 11 with 10 levels; callers then wrap or
            // clamp the count.
            return CurrentLevelCnt > _levelsGui.Length;
        }
    }

    public void SelectVehicle()
    {
        ReferenceManager.I.playerHealth.ResetHealth();
        mainCamera.SetActive(false);
        vehicleSelectionCamera.SetActive(true);
        Menu.Instance.Activate("VehicleSelection");
        ReferenceManager.I.carControl.readUserInput = false;
        // Puts the selected vehicle back at the start position and rotation stored on its Player
        // component.
        VehicleSelection.I.SelectedVehicle.transform.position = VehicleSelection.I.SelectedVehicle.GetComponent<Player>().startingPos;
        VehicleSelection.I.SelectedVehicle.transform.rotation = VehicleSelection.I.SelectedVehicle.GetComponent<Player>().startingRot;

    }
}
