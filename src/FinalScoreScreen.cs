using UnityEngine;

public class FinalScoreScreen : ALRORIOSingleton<FinalScoreScreen>
{
    public Rect Position = new Rect(300, 120, 200, 40);

    private string _stars;

    /// <summary>
    /// Shows the stars won of all the stars there are.
    /// </summary>
    public void UpdateGUI()
    {
        _stars = "Stars: " + P_Levels.I.AllStars + " / " + P_Levels.I.AllStarsAvailable;
    }

    void OnGUI()
    {
        GUI.Label(Position, _stars);
    }
}
