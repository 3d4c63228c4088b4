/*
 * Lets other code show or hide this object through CheckIfTargetSpotShouldBeTurnedOn, which logs
 * the flag. The coroutine does the same after one second, showing the spot only when the current
 * round score is at least 500.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TargetPickupSpot : ALRORIOSingleton<TargetPickupSpot> {

    // Use this for initialization
    void Start () {
	}

    void OnEnable()
    {
    }

    public void CheckIfTargetSpotShouldBeTurnedOn( bool check )
    {
        Debug.Log("Enabled = :: " + check);
        ThisT.gameObject.SetActive( check );
    }

    IEnumerator CR_CheckIfWeShouldEnableTargetSpot()
    {
        yield return new WaitForSeconds(1);
        CheckIfTargetSpotShouldBeTurnedOn(ReferenceManager.I.scoreSystem.roundScore >= 500);
    }

}
