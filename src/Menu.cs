using UnityEngine;

/// <summary>
/// Holds the menu screens as children; one screen is up at a time.
/// </summary>
public class Menu : MonoBehaviour
{
    public static Menu Instance;

    public static bool Loading;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The child screen of that name becomes the only active one.
    /// </summary>
    public void Activate(string screenName)
    {
        foreach (Transform screen in transform)
        {
            screen.gameObject.SetActive(screen.name == screenName);
        }
    }
}
