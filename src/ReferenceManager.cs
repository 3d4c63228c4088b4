/*
 * Keeps references to the CarControl, Player_Health, Player and ScoreSystem components of
 * VehicleSelection.I.SelectedVehicle, and forwards gas, brake and handbrake presses to that
 * CarControl. The references are read at Start and again one second later; after that they change
 * only when RefreshRefrences is called. Until then, calls keep going to whichever vehicle was read
 * last.
 */
using UnityEngine;
using System.Collections;

public class ReferenceManager : ALRORIOSingleton<ReferenceManager> {

    [Tooltip("These are the references to the current vehicle as each vehicle has its own scripts")]
    public CarControl carControl;

    [Tooltip("These are the references to the current vehicle as each vehicle has its own scripts")]
    public Player_Health playerHealth;

    [Tooltip("These are the references to the current vehicle as each vehicle has its own scripts")]
    public Player player;

    [Tooltip("These are the references to the current vehicle as each vehicle has its own scripts")]
    public ScoreSystem scoreSystem;

	// Use this for initialization
	public void Start () 
    {
        // The delayed second read covers a SelectedVehicle that is assigned later in startup than
        // this Start runs.
        StartCoroutine(WaitToGetReferences());
        RefreshRefrences();
	}

    IEnumerator WaitToGetReferences()
    {
        yield return new WaitForSeconds(1f);
        RefreshRefrences();
    }

    public void RefreshRefrences()
    {
        // All four references come from the same object; any component it lacks leaves its field
        // null.
        carControl = VehicleSelection.I.SelectedVehicle.GetComponent<CarControl>();
        playerHealth = VehicleSelection.I.SelectedVehicle.GetComponent<Player_Health>();
        player = VehicleSelection.I.SelectedVehicle.GetComponent<Player>();
        scoreSystem = VehicleSelection.I.SelectedVehicle.GetComponent<ScoreSystem>();
    }

    //gas and brake, these are for player control

    #region Gas

    public void PressedGas()
    {
        carControl.PressedGas();
    }

    public void ReleaseGas()
    {
        carControl.ReleasedGas();
    }

    #endregion

    #region Brake

    public void PressedBrake()
    {
        carControl.PressedBrake();
    }

    public void ReleasedBrake()
    {
        carControl.ReleasedBrake();
    }

    #endregion

    #region Handbrake
    public void PressedHandBrake()
    {
        // The handbrake sets handbrakeInput to 1 and also presses the normal brake; releasing it
        // sets 0 and releases that brake.
        carControl.handbrakeInput = 1f;
        carControl.PressedBrake();
    }

    public void ReleasedHandBrake()
    {
        carControl.handbrakeInput = 0f;
        carControl.ReleasedBrake();
    }
    #endregion


}
