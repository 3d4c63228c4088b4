using UnityEngine;

/// <summary>
/// Base of the scene's single components: I is the one instance and ThisT its Transform, both set
/// in Awake.
/// </summary>
public class ALRORIOSingleton<T> : MonoBehaviour where T : ALRORIOSingleton<T>
{
    public static T I;

    public Transform ThisT { get; private set; }

    protected virtual void Awake()
    {
        I = (T)this;
        ThisT = transform;
    }
}
