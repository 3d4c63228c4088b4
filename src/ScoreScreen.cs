using UnityEngine;

public class ScoreScreen : ALRORIOSingleton<ScoreScreen>
{
    public Rect Position = new Rect(300, 120, 200, 40);

    private string _score;
    private string _time;
    private string _stars;

    /// <summary>
    /// Takes the round's score and time. The current level gets 3 stars at or under Star3Time, 2 at
    /// or under Star2Time, else 1, and keeps its best.
    /// </summary>
    public void UpdateGUI()
    {
        ScoreSystem scoreSystem = ReferenceManager.I.scoreSystem;
        LevelGui level = P_Levels.I.CurrentLevelGui;
        float time = scoreSystem.timeTaken;
        int stars = time <= level.Star3Time ? 3 : time <= level.Star2Time ? 2 : 1;
        if (stars > level.Stars)
        {
            level.Stars = stars;
            level.UpdateGui();
        }

        _score = "Score: " + scoreSystem.roundScore;
        _time = "Time: " + time.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + " s";
        _stars = "Stars: " + stars;
    }

    void OnGUI()
    {
        GUI.Label(Position, _score);
        GUI.Label(new Rect(Position.x, Position.y + 50, Position.width, Position.height), _time);
        GUI.Label(new Rect(Position.x, Position.y + 100, Position.width, Position.height), _stars);
    }
}
