using UnityEngine;

/// <summary>
/// The flag is set by any trigger entry and never cleared here. ParkingChecker.ResetChecker clears
/// it.
/// </summary>
public class TrailerColisionDetection : ALRORIOSingleton<TrailerColisionDetection> {

    public bool colided;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider collision)
    {
        colided = true;
    }
}
