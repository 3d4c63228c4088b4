/*
 * Whenever anything enters this trigger, calls StopCollider(true) on the parent's s_Waypoints,
 * then StopCollider(false) five seconds later.
 */
using UnityEngine;
using System.Collections;

public class S_WaypointStopper : MonoBehaviour {

    void OnTriggerEnter()
    {
        StartCoroutine(Stoper());
    }

    IEnumerator Stoper()
    {
        s_Waypoints wp = transform.parent.gameObject.GetComponent<s_Waypoints>();
        wp.StopCollider(true);
        yield return new WaitForSeconds(5f);
        wp.StopCollider(false);
    }
}
