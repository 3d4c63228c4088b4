using UnityEngine;

/// <summary>
/// Moves its object along the waypoints in a loop. StopCollider(true) halts it, StopCollider(false)
/// lets it go on.
/// </summary>
public class s_Waypoints : MonoBehaviour
{
    public Transform[] waypoints;
    public float speed = 5f;

    private int _current;
    private bool _stopped;

    public void StopCollider(bool stop)
    {
        _stopped = stop;
    }

    void Update()
    {
        if (_stopped)
        {
            return;
        }
        Vector3 toWaypoint = waypoints[_current].position - transform.position;
        float step = speed * Time.deltaTime;
        if (toWaypoint.magnitude <= step)
        {
            transform.position = waypoints[_current].position;
            _current = (_current + 1) % waypoints.Length;
        }
        else
        {
            transform.LookAt(waypoints[_current].position);
            transform.position += toWaypoint.normalized * step;
        }
    }
}
