using UnityEngine;

public class PickupText : ALRORIOSingleton<PickupText>
{
    public string text = "Picked up!";
    public float showTime = 2f;
    public Rect Position = new Rect(300, 200, 200, 40);

    private float _hideTime;

    /// <summary>
    /// Shows the pickup message on the HUD for showTime seconds.
    /// </summary>
    public void ShowPickup()
    {
        _hideTime = Time.time + showTime;
    }

    void OnGUI()
    {
        if (Time.time < _hideTime)
        {
            GUI.Label(Position, text);
        }
    }
}
