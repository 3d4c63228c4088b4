using UnityEngine;

/// <summary>
/// An IMGUI control of a menu screen: Init runs once before the first Draw, and Draw runs from
/// OnGUI while the screen is up.
/// </summary>
public class MenuControl : MonoBehaviour
{
    private bool _initialised;

    public virtual void Init()
    {
    }

    public virtual void Draw()
    {
    }

    void OnGUI()
    {
        if (!_initialised)
        {
            Init();
            _initialised = true;
        }
        Draw();
    }
}
