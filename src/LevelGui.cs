/*
 * Draws one level-select button with immediate-mode GUI, takes its number from its object name and
 * its styles from MenuStyle, and starts that level when it is unlocked and clicked. Its star count
 * is read from and written to PlayerPrefs under a per-level key. The level table uses its timings
 * and parking type when the level loads.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LevelGui : MenuControl
{

    public const string STAR_ON = "Star copy";
    public const string STAR_OFF = "StarGreyed";
    private const string STAR_SAVE = "LevelStars";
    private const string SPRITE_SELECTED = "NormalSmallLevelButton";
    private const string SPRITE_NORMAL = "SmallLevelButtonHovered";

    public Rect Position;

    private string Text;
    public string hint;
    public GameObject hintLabel;

    public int LevelNum;
    public float TimeToComplete = 0f;
    public float PractiseTimeToComplete = 0f;
    [SerializeField]
    public float Star2Time;
    [SerializeField]
    public float Star3Time;
    [SerializeField]
    public ParkingChecker.TypeOfParking ParkingType;
    public int Stars;

    private const float TWEEN_SCALE = 1.2f;
    private const float TWEEN_TIME = 0.4f;

    private GUIStyle Style;
    private GUIStyle StyleLocked;

    private Vector3 _defaultScale;

    private void Awake()
    {
        _defaultScale = transform.localScale;
    }


    /// <summary>
    /// Levels numbered up to LevelUnlockedCnt count as unlocked; with 3 unlocked, levels 1 to 3 are
    /// open.
    /// </summary>
    public bool IsUnlocked
    {
        get
        {
            return P_Levels.I.LevelUnlockedCnt >= LevelNum;
        }
    }

    public void UpdateGui()
    {
        PlayerPrefs.SetInt(STAR_SAVE + LevelNum, Stars);
    }

    public void SetLevelNum()
    {
        // The object's name must be a plain integer such as "7", or int.Parse throws; the level
        // table stores this button at index LevelNum - 1.
        LevelNum = int.Parse(name);
        Text = LevelNum.ToString();

        // A level never saved reads as 0 stars, and UpdateGui then writes that value back under
        // the same key.
        Stars = PlayerPrefs.GetInt(STAR_SAVE + LevelNum, 0);
        UpdateGui();
    }

    public override void Init()
    {
        Style = new GUIStyle();
        Style.alignment = TextAnchor.MiddleCenter;
        Style.font = MenuStyle.I.Font;
        Style.fontSize = MenuStyle.I.LevelButtonTextSize;
        Style.normal.textColor = MenuStyle.I.LevelButtonTextColor;
        Style.normal.background = MenuStyle.I.LevelButton;
        Style.active.textColor = MenuStyle.I.LevelButtonTextColor;
        Style.active.background = MenuStyle.I.LevelButtonTap;

        // The locked style copies the normal one and swaps only the two backgrounds.
        StyleLocked = new GUIStyle(Style);
        StyleLocked.normal.background = MenuStyle.I.LevelButtonDisabled;
        StyleLocked.active.background = MenuStyle.I.LevelButtonDisabled;
    }

    public override void Draw()
    {
        OnDraw();
    }

    public virtual void OnDraw()
    {
          if (GUI.Button(Position, Text, IsUnlocked ? Style : StyleLocked))
         {
                    // Clicks are ignored while a menu load is in progress. Locked buttons still
                    // play the click sound, but OnClick then does nothing.
                    if (!Menu.Loading)
                    {
                        SoundManager.Instance.PlayClick();

                        OnClick();
                    }
         }

       
    }

    public void OnClick()
    {
        if (IsUnlocked)
        {
            P_Levels.I.CurrentLevelCnt = LevelNum;
            P_Levels.I.UpdateAllLevelGui();
            P_Levels.I.LoadSelectedLevel();

        }
    }
}
