using UnityEngine;

/// <summary>
/// Keeps the camera behind and above its target, easing there, or jumping there when reset is set.
/// </summary>
public class CamSmoothFollow : ALRORIOSingleton<CamSmoothFollow>
{
    public Transform target;
    public bool reset;

    public float distance = 8f;
    public float height = 4f;
    public float damping = 3f;

    public void SwitchTarget(Transform newTarget, bool resetPosition)
    {
        target = newTarget;
        reset = resetPosition;
    }

    void LateUpdate()
    {
        if (!target)
        {
            return;
        }
        Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
        transform.position = reset ? wanted : Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
        reset = false;
        transform.LookAt(target.position);
    }
}
