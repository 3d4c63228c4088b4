/*
 * Scene-wide font, text settings and level-button backgrounds, reached through MenuStyle.I once
 * Awake has run.
 */
using UnityEngine;

public class MenuStyle : ALRORIOSingleton<MenuStyle>
{
    public Font Font;
    public int LevelButtonTextSize = 32;
    public Color LevelButtonTextColor = Color.white;

    [Header("Level button backgrounds")]
    public Texture2D LevelButton;
    public Texture2D LevelButtonTap;
    public Texture2D LevelButtonDisabled;
}
