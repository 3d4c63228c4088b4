using UnityEngine;

/// <summary>
/// Marks the vehicle whose looks are shown; the look itself is the renderer's.
/// </summary>
public class CarVisuals : MonoBehaviour
{
}
