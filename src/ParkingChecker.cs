/*
 * Each frame, while the current car's CarControl is enabled, decides whether the player's vehicle
 * is parked on the spot the level needs. Pickup, Trailer and Takeover levels have two phases:
 * first TargetPickupSpot until pickedUp is set, then TargetSpot; Normal levels only use
 * TargetSpot. A pickup hooks the trailer, swaps vehicles or fades the pickup items, and starts
 * GameManager.OnPickup; reaching TargetSpot calls GameManager.OnPark. getCurrentSpot tests the
 * same condition as CheckParking, so markers point at the spot being checked, and ResetChecker
 * puts the phase and the scene objects back to their state before the pickup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkingChecker : ALRORIOSingleton<ParkingChecker> {

    [Tooltip("Turn this on if you want to see the players angle and distance from the parking spot")]
    public bool debug;

    /// <summary>
    /// Chooses the branches taken in CheckParking, ResetChecker and getCurrentSpot; only Normal
    /// skips the pickup phase.
    /// </summary>
    public enum TypeOfParking
    {
        Takeover,   //swapping the vehicles
        Trailer,    //Unhooking the trailer from the truck
        Pickup,     //Put important references in for marking on parking system
        Normal      //General park
    }

    [Tooltip("This is the type of parking required, P_Levels sets it from the level's ParkingType when the level loads")]
    public TypeOfParking CurrentParkingRequired;

    [Tooltip("Only for trailer type required")]
    public GameObject trailerHingeJoint;
    [Tooltip("Only for trailer type required")]
    public GameObject trailerHingeLimiter;

    [Tooltip("Only for pickup type required, deactivates item when picked up")]
    public GameObject pickupItem;
    [Tooltip("Only for pickup type required, shows item on car when picked up")]
    public GameObject pickupPlayerItem;
    [Tooltip("Only for pickup type required, activates delivered item uppon delivery")]
    public GameObject deliverItem;
    [Tooltip("For pickup and Trailer, if true pickup spot will fade out and dissapear on pickup")]
    public bool fadeOutOnPickup = true;
    [Tooltip("Only for pickup type required, if selected will cross fade on pickup")]
    public bool crossFadeOnPickup = true;

    /// <summary>
    /// Last angle computed by CheckSpot, in degrees from 0 to 180 as returned by Vector3.Angle.
    /// </summary>
    float _angle;
    [Tooltip("This is the angle we are aiming for, if we are within this range then we are parked aslong as we are within distance also")]
    public float _angleThreshold;

    [Tooltip("This is the distance we want to achieve before we can park")]
    public float _distThreshold;

    [SerializeField]
    [Tooltip("This is your current distance from the TargetSpot[S]")]
    float _distance;
    /// <summary>
    /// Splits a level into its pickup and delivery phases; CheckParking sets it after a successful
    /// pickup, and ResetChecker clears it.
    /// </summary>
    private bool pickedUp;

    /// <summary>
    /// The thresholds are assigned after base.Awake, so they replace any inspector values with 2.5
    /// units and 15 degrees.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        _distThreshold = 2.5f;
        _angleThreshold = 15;
    }

    /// <summary>
    /// Resets to the pickup phase and instantly restores the objects used by the current parking
    /// type.
    /// </summary>
    public void ResetChecker()
    {
        pickedUp = false;
        if (CurrentParkingRequired == TypeOfParking.Pickup)
        {
			// Re-resolves pickupPlayerItem by name under the current player. The field must
			// already hold an object because its name is read; if no match is found it becomes
			// null, and FadeItem then skips it.
			pickupPlayerItem = FindChild( ReferenceManager.I.player.gameObject.transform, pickupPlayerItem.name );

            // With fadeOut false, pickupItem is shown; the next two calls hide the item carried by
            // the player and the delivered item.
            FadeItem(pickupItem, false, true, crossFadeOnPickup);
            FadeItem(pickupPlayerItem, true, true, crossFadeOnPickup);
            FadeItem(deliverItem, true, true, crossFadeOnPickup);
            if (fadeOutOnPickup)
            {
                // Shows the pickup spot's "Image" child again; fadeOutOnPickup is passed as
                // alphaFade and is always true inside this block.
                FadeItem(TargetPickupSpot.I.gameObject.transform.FindChild("Image").gameObject, false, true, fadeOutOnPickup);
            }
        }
        else if (CurrentParkingRequired == TypeOfParking.Trailer)
        {
			// Undoes the hook made in CheckParking by clearing the hinge's body and reactivating
			// the limiter. Clearing colided means the trailer trigger has to fire again before a
			// new pickup counts.
			trailerHingeJoint.hingeJoint.connectedBody = null;
			trailerHingeLimiter.SetActive(true);
			
			TrailerColisionDetection.I.colided = false;
			
			if (fadeOutOnPickup)
			{
				FadeItem(TargetPickupSpot.I.gameObject.transform.FindChild("Image").gameObject, false, true, fadeOutOnPickup);
			}
        }
        else if (CurrentParkingRequired == TypeOfParking.Takeover)
        {
            //Reset to truck
            GameManager.I.DisablePlayer();

            // Vehicle 1 is stopped, silenced and loses input, then index 0 is reselected and
            // restored: the swap in CheckParking with the roles of the two indices reversed.
            VehicleSelection.I.PlayableVehicles[0].GetComponent<CarVisuals>().enabled = true;
            VehicleSelection.I.PlayableVehicles[1].GetComponent<CarVisuals>().enabled = false;

            VehicleSelection.I.PlayableVehicles[1].GetComponent<Player_Health>().ResetHealth();
            VehicleSelection.I.PlayableVehicles[1].GetComponent<CarControl>().StopCar();
            VehicleSelection.I.PlayableVehicles[1].GetComponent<CarControl>().handbrakeInput = 1f;
            VehicleSelection.I.PlayableVehicles[1].rigidbody.velocity = Vector3.zero;
            VehicleSelection.I.PlayableVehicles[1].GetComponent<CarControl>().forwardValue = 0;
            VehicleSelection.I.PlayableVehicles[1].GetComponent<CarControl>().reverseValue = 0;
            VehicleSelection.I.PlayableVehicles[1].transform.Find("Audio").gameObject.SetActive(false);
            VehicleSelection.I.PlayableVehicles[1].GetComponent<CarControl>().readUserInput = false;
            if (VehicleSelection.I.PlayableVehicles[1].transform.Find("AudioStart"))
            {
                VehicleSelection.I.PlayableVehicles[1].transform.Find("AudioStart").gameObject.SetActive(false);
            }
            VehicleSelection.I.currentVehicleIndex = 0;
            VehicleSelection.I.SelectVehicle();
            VehicleSelection.I.PlayableVehicles[0].GetComponent<Player_Health>().ResetHealth();
            VehicleSelection.I.PlayableVehicles[0].GetComponent<CarControl>().StopCar();
            VehicleSelection.I.PlayableVehicles[0].rigidbody.velocity = Vector3.zero;
            VehicleSelection.I.PlayableVehicles[0].GetComponent<CarControl>().forwardValue = 0;
            VehicleSelection.I.PlayableVehicles[0].GetComponent<CarControl>().reverseValue = 0;
            VehicleSelection.I.PlayableVehicles[0].transform.Find("Audio").gameObject.SetActive(true);
            GameManager.I.EnablePlayer();

            if (fadeOutOnPickup)
            {
                FadeItem(TargetPickupSpot.I.gameObject.transform.FindChild("Image").gameObject, false, true, fadeOutOnPickup);
            }
        }
    }

    /// <summary>
    /// Uses the same condition as CheckParking's pickup phase. A Trailer level returns
    /// TargetPickupSpot before the trailer is hooked and TargetSpot afterwards; a Normal level
    /// always returns TargetSpot.
    /// </summary>
    public GameObject getCurrentSpot()
    {
        if ((CurrentParkingRequired == TypeOfParking.Pickup || CurrentParkingRequired == TypeOfParking.Trailer || CurrentParkingRequired == TypeOfParking.Takeover) && !pickedUp)
        {
            return TargetPickupSpot.I.gameObject;
        }
        else
        {
            return TargetSpot.I.gameObject;
        }
    }

    /// <summary>
    /// At each level, the direct children are checked by name before the search descends, so a
    /// shallow match beats a deeper one inside an earlier child. Returns null when nothing matches.
    /// </summary>
    GameObject FindChild(Transform parent, string name)
    {
        var ret = parent.FindChild(name);
        if (ret)
            return ret.gameObject;
        foreach (Transform child in parent)
        {
            var retx = FindChild(child, name);
            if (retx)
                return retx;
        }
        return null;
        //Using Depth-First-Search
    }

    void Update()
    {
        if (ReferenceManager.I.carControl.enabled)
        {
            CheckParking();
        }
    }

    void CheckParking()
    {
        if (ReferenceManager.I.playerHealth.fire.activeSelf)  //dont let player park if they are on fire
        {
            return;
        }
        //check pickup spot if we havent picked it up
        if ((CurrentParkingRequired == TypeOfParking.Pickup || CurrentParkingRequired == TypeOfParking.Trailer || CurrentParkingRequired == TypeOfParking.Takeover) && !pickedUp)
        {
            // CheckSpot also records _angle and _distance for the debug output.
            if (CheckSpot(TargetPickupSpot.I.transform))
            {
                // A Trailer pickup needs both a passing spot check and the colided flag from
                // TrailerColisionDetection; otherwise the method returns and tries again next
                // frame.
                if (CurrentParkingRequired == TypeOfParking.Trailer && !TrailerColisionDetection.I.colided)
                {
                    return;
                }
                else
                {
                    if (CurrentParkingRequired == TypeOfParking.Trailer)
                    {
                        // Joins the trailer's hinge to the player's rigidbody and frees the
                        // limiter; ResetChecker reverses both.
                        trailerHingeJoint.hingeJoint.connectedBody = ReferenceManager.I.player.rigidbody;
                        trailerHingeLimiter.SetActive(false);
                    }
                    else if (CurrentParkingRequired == TypeOfParking.Takeover)
                    {
                        //swap vehicles
                        VehicleSelection.I.PlayableVehicles[0].GetComponent<CarVisuals>().enabled = false;
                        // Vehicle 0 is frozen with no input, full handbrake, zero velocity and no
                        // audio before vehicle 1 is enabled and selected.
                        VehicleSelection.I.PlayableVehicles[0].GetComponent<CarControl>().readUserInput = false;
                        VehicleSelection.I.PlayableVehicles[0].GetComponent<CarControl>().StopCar();

                        VehicleSelection.I.PlayableVehicles[0].GetComponent<CarControl>().handbrakeInput = 1f;
                        VehicleSelection.I.PlayableVehicles[0].rigidbody.velocity = Vector3.zero;
                        VehicleSelection.I.PlayableVehicles[0].GetComponent<CarControl>().forwardValue = 0;
                        VehicleSelection.I.PlayableVehicles[0].GetComponent<CarControl>().reverseValue = 0;
                        VehicleSelection.I.PlayableVehicles[0].transform.Find("Audio").gameObject.SetActive(false);
                        
                        VehicleSelection.I.PlayableVehicles[1].GetComponent<CarVisuals>().enabled = true;
                        VehicleSelection.I.PlayableVehicles[1].transform.Find("Audio").gameObject.SetActive(true);
                        if (VehicleSelection.I.PlayableVehicles[1].transform.Find("AudioStart"))
                        {
                            VehicleSelection.I.PlayableVehicles[1].transform.Find("AudioStart").gameObject.SetActive(true);
                        }

                        VehicleSelection.I.currentVehicleIndex = 1;
                        VehicleSelection.I.SelectVehicle();

                       

                        // The camera follows the vehicle now returned by SelectedVehicle.
                        CamSmoothFollow.I.SwitchTarget(VehicleSelection.I.SelectedVehicle.GetComponent<Transform>(), true);

                        // This reaches vehicle 1 only if ReferenceManager's carControl already
                        // refers to the newly selected vehicle.
                        ReferenceManager.I.carControl.readUserInput = true;
                    }
                    else
                    {
                        // Only a Pickup level reaches this branch, because Normal never enters the
                        // pickup phase; the pickup item fades out and the carried item fades in.
                        FadeItem(pickupItem, true, false, crossFadeOnPickup);
                        FadeItem(pickupPlayerItem, false, false, crossFadeOnPickup);
                    }

                    if (fadeOutOnPickup)
                    {
                        FadeItem(TargetPickupSpot.I.gameObject.transform.FindChild("Image").gameObject, true,false, fadeOutOnPickup);
                    }

                    StartCoroutine(GameManager.I.OnPickup());
                    // pickedUp is set after OnPickup starts, so the next getCurrentSpot call and
                    // the next frame's check switch to TargetSpot.
                    pickedUp = true;
                }
            }
            // Returning here keeps the pickup phase from also testing TargetSpot in the same
            // frame.
            return;
        }
        //check target spot if we picked up item
        if (CheckSpot(TargetSpot.I.transform))
        {
            // On delivery in a Pickup level, the delivered item appears and the carried item is
            // hidden.
            if (CurrentParkingRequired == TypeOfParking.Pickup)
            {
                FadeItem(deliverItem, false, false, crossFadeOnPickup);
                FadeItem(pickupPlayerItem, true, false, crossFadeOnPickup);
            }
            GameManager.I.OnPark();
        }
    }

    /// <summary>
    /// Shows the object (fadeOut false) or hides it (fadeOut true), recursing into every child
    /// first with the same arguments. BoxColliders are disabled when hiding. When alphaFade is
    /// true, a FadeScript is added where missing and does the fade, either instantly or animated.
    /// Without one the object is simply activated or deactivated. A null object is ignored.
    /// </summary>
    void FadeItem(GameObject go, bool fadeOut, bool instant, bool alphaFade)
    {
        if (go == null)
        {
            return;
        }

        if (go.GetComponent<BoxCollider>() != null)
        {
            go.GetComponent<BoxCollider>().enabled = !fadeOut;
        }
        foreach (Transform T in go.transform)
        {
            FadeItem(T.gameObject, fadeOut, instant, alphaFade);
        }
        if (alphaFade && go.GetComponent<FadeScript>() == null)
        {
            go.AddComponent<FadeScript>();
        }
        FadeScript fadeScript = go.GetComponent<FadeScript>();
        if (fadeScript != null)
        {
            // The object is activated even when fading out, so hiding is left to FadeScript rather
            // than to SetActive.
            if (!go.activeSelf)
            {
                go.SetActive(true);
            }
            if (instant)
            {
                fadeScript.FadeInstant(fadeOut);
            }
            else if (fadeOut)
            {
                fadeScript.FadeOut();                
            }
            else
            {
                fadeScript.FadeIn();
            }
        }
        else if (fadeOut)
        {
            go.SetActive(false);
        }
        else
        {
            go.SetActive(true);
        }
    }

    /// <summary>
    /// Returns true when the player is within _distThreshold of t, faces t's forward or its exact
    /// reverse within _angleThreshold, and moves slower than 1. With a threshold of 15, an angle of
    /// 170 passes because |170−180| is 10, while an angle of 30 fails. Only failed checks reach the
    /// debug log.
    /// </summary>
    bool CheckSpot(Transform t)
    {
        //Get Angle
        _angle = Vector3.Angle(t.forward, ReferenceManager.I.player.transform.forward);

        //Get Distance
        _distance = Vector3.Distance(ReferenceManager.I.player.transform.position, t.position);

        if (_distance < _distThreshold)
        {
            if (_angle < _angleThreshold || Mathf.Abs(_angle - 180) < _angleThreshold)
            {
                if (ReferenceManager.I.player.rigidbody.velocity.magnitude < 1)
                {
                    return true;
                }
            }
        }
        if (debug)
        {
            Debug.Log("Angle Is || " + _angle + " AngleThreshold Is || " + _angleThreshold + " Distance Threshold Is || " + _distThreshold);
        }
        return false;
    }
}
