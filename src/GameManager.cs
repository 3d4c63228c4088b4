/*
 * Drives the round lifecycle. OnPark and OnFail end a round: they show ads, switch to the score or
 * failed screen, cut player control and mute the selected vehicle's audio. DisablePlayer and
 * EnablePlayer switch car input, the minute counter and a camera reset together. Level loading
 * calls GetGameReady and then EnablePlayer, and inGame records whether a round is running. The
 * class also holds layer bit masks and turns a mask back into layer indices.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GameManager : ALRORIOSingleton<GameManager>
{

    public bool Bumping = true;
	
	private BC _bcEndRoundCheck;
	private BC _bcRoundStart;

    [HideInInspector]
    public bool inGame = false;

    /// <summary>
    /// Bit masks for layers 8 to 15; for example LM_PLAYER is 1 &lt;&lt; 10 = 1024, and masks can
    /// be combined with |.
    /// </summary>
    public const int LM_NGUI = 1 << 8;
    public const int LM_MAP_FLOOR = 1 << 9;
    public const int LM_PLAYER = 1 << 10;
    public const int LM_VEHICLE = 1 << 11;
    public const int LM_MAP_OBSTACLE = 1 << 12;
    public const int LM_POWER_UP = 1 << 13;
	public const int LM_TARGET_SPOT = 1 << 14;
    public const int LM_PLAYER_BODY = 1 << 15;
	
    void Start()
    {
        // Begins with the wheel off and the car stopped, so no input reaches the car until a level
        // is loaded.
        SteeringWheel.I.enabled = false;
    
        	GameManager.I.DisablePlayer();
			
		AnalyticsManager.I.Init();
    }
	
	IEnumerator showInterstitialDelayed(){
		AdManager.I.ShowBanner();
		yield return new WaitForSeconds(3);
		AdManager.I.DisplayInterstitial();
	}
	
	public void OnPark(){
		AdManager.I.ShowBanner();
		AdManager.I.DisplayInterstitial();
		
		// The score is worked out while CurrentLevelCnt still names the finished level;
		// OnLevelComplete, called after it, advances that count.
		ReferenceManager.I.scoreSystem.ScoreWorkOutNew();

		Menu.Instance.Activate("ScoreScreen");

		P_Levels.I.OnLevelComplete();
		
		DisablePlayer();

		ParkingChecker.I.enabled = false;
		inGame = false;

		P_Levels.I.ResetPlayer();

		SteeringWheel.I.enabled = false;

        //Audio
        GameObject Vehicle = VehicleSelection.I.SelectedVehicle;
        // Find returns null if the vehicle has no child named Audio, and reading .gameObject would
        // then throw.
        GameObject Audio = Vehicle.transform.Find("Audio").gameObject;
        Audio.SetActive(false);
	}
	
	
	public void OnFail(){
		AdManager.I.ShowBanner();
		AdManager.I.DisplayInterstitial();
		
		GameManager.I.DisablePlayer();
		
		Menu.Instance.Activate("FailedScreen");
		inGame = false;
        ReferenceManager.I.playerHealth.fire.SetActive(true);
        SteeringWheel.I.enabled = false;
        //Audio
        GameObject Vehicle = VehicleSelection.I.SelectedVehicle;
        GameObject Audio = Vehicle.transform.Find("Audio").gameObject;
        Audio.SetActive(false);

   
	}
	
	public IEnumerator OnPickup(){
		DisablePlayer();
		PickupText.I.ShowPickup();
		yield return new WaitForSeconds(1);
        EnablePlayer();
		
		yield return new WaitForSeconds(1);
		
	}
	
    //convert number to layers
    public List<int> FromInt(int num)
    {
        List<int> data = new List<int>();
        // Tests each of the 32 bits in turn; for 3072 (LM_PLAYER | LM_VEHICLE), bits 10 and 11 are
        // set, giving [10, 11].
        for (int index = 0; index < 32; index++)
        {
            if ((num >> index & 1) == 1)
            {
                data.Add(index);
            }
        }
        return data;
    }

    public void GetGameReady()
    {
        DisablePlayer();
    }

    public void DisablePlayer()
    {
        // With no car control yet, the error is logged and the car is left alone.
        if (ReferenceManager.I.carControl)
        {
            ReferenceManager.I.carControl.readUserInput = false;
            ReferenceManager.I.carControl.StopCar();
        }
        else
            Debug.LogError("We dont have the car control script to be able to turn it off");
		MinuteCounter.I.enabled = false;
        CamSmoothFollow.I.reset = true;
    }
    public void EnablePlayer()
    {
        ReferenceManager.I.carControl.readUserInput = true;
        // Expects carControl to be set, and zeroes motor, brake and gear input so that nothing
        // held over from before reaches the car.
        MinuteCounter.I.enabled = true;
        ReferenceManager.I.carControl.motorInput = 0;
        ReferenceManager.I.carControl.brakeInput = 0;
        ReferenceManager.I.carControl.gearInput = 0;
        CamSmoothFollow.I.reset = true;
    }
}
