/*
 * Each late frame, turns this object toward the spot that ParkingChecker reports and shows its
 * first child's renderer only while the player is driving and farther than HideDistance from that
 * spot.
 */
using UnityEngine;

public class LookAtTargetSpot : MonoBehaviour {

    float distance;
    public int HideDistance = 15;

	// Update is called once per frame
	void LateUpdate () 
    {
        GameObject go = ParkingChecker.I.getCurrentSpot();
        if (go == null || !ReferenceManager.I.carControl.readUserInput)
        {
            transform.GetChild(0).renderer.enabled = false;
            return;
        }
        distance = Vector3.Distance(transform.position, go.transform.position);
        // With HideDistance 15, the marker shows and aims at 20 units away and hides at 10.
        if (distance > HideDistance)
        {
            transform.GetChild(0).renderer.enabled = true;
            transform.LookAt(go.transform.position);
        }
        else
        {
            transform.GetChild(0).renderer.enabled = false;
        }
	}
}
