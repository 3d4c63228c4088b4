/*
 * Keeps a round score that other code adds to or subtracts from. At round end, ScoreWorkOutNew
 * turns the timer into a time-based score, adds it to roundScore and keeps the best result for the
 * level in PlayerPrefs.
 */
using UnityEngine;

public class ScoreSystem : MonoBehaviour {

    [Tooltip("This is the score you hve gotten for the round")]
    public int roundScore;

    [Tooltip("This is the total score at the end of the round")]
    public int totalScore;

    [Tooltip("This is the time left for the score work out")]
    float timeLeft;
    public float timeTaken;
    float newScore;


    public float startingScore = 10000f;

    public void ResetScore()
    {
        roundScore = 0;
        startingScore = 10000f;
    }

    public void AddScore(int amount)
    {
        roundScore += amount;
    }

    public void LoseScore(int amount)
    {
        roundScore -= amount;
    }

    public void ScoreWorkOutNew()
    {
        timeTaken = MinuteCounter.I.timer;
        // The cast applies to timeTaken alone, and Random.Range with ints returns 10 to 14. With a
        // timer of 42.7 and a roll of 12, the result is 10000 − 42·12 = 9496.
        totalScore = (int)startingScore - (int)timeTaken * Random.Range(10, 15);

        CalculateEndOfRoundScore(totalScore);
        ScoreScreen.I.UpdateGUI();
    }

    public void CalculateEndOfRoundScore(int amount)
    {
        // The score is added and saved only while MinuteCounter's canCount is true. A best score
        // is written only when the "LevelGui " key for the level already exists and holds less.
        // totalScore is cleared in every case.
        if (MinuteCounter.I.canCount)
        {
            roundScore += amount;

            if (!PlayerPrefs.HasKey("LevelGui " + P_Levels.I.CurrentLevelGui))
            {
                return;
            }
            int currentLevelGui = PlayerPrefs.GetInt("LevelGui " + P_Levels.I.CurrentLevelGui);
            if (currentLevelGui < roundScore)
            {
                PlayerPrefs.SetInt("LevelGui " + P_Levels.I.CurrentLevelGui, roundScore);
            }
        }
        totalScore = 0;
    }
}
