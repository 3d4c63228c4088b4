using UnityEngine;

/// <summary>
/// Counts the seconds of the level while enabled and allowed to count; the HUD shows them as m:ss.
/// </summary>
public class MinuteCounter : ALRORIOSingleton<MinuteCounter>
{
    public float timer;
    public bool canCount;

    [Tooltip("Seconds since the analytics timer was last reset")]
    public float analyticsTimer;

    public Rect Position = new Rect(350, 10, 100, 40);

    public void ResetAnalyticsTimer()
    {
        analyticsTimer = 0;
    }

    void Update()
    {
        if (canCount)
        {
            timer += Time.deltaTime;
            analyticsTimer += Time.deltaTime;
        }
    }

    void OnGUI()
    {
        GUI.Label(Position, string.Format("{0}:{1:00}", (int)timer / 60, (int)timer % 60));
    }
}
