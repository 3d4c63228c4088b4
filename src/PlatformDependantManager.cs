/*
 * On Start, activates every object listed in objectsToToggle. CheckPlatform ignores the running
 * platform and always enables that list. The other methods switch the same list, or the logos
 * array, on or off in a single pass.
 */
using UnityEngine;

public class PlatformDependantManager : MonoBehaviour {

    [Tooltip("This is for all the objects that are different from each platform so for example you will find something within P_HUD called GazPedal this is for mobile only so should be placed in here same with anything else that is mobile dependant, this will automaticaaly take care of all the tedious shit for you")]
    public GameObject[] objectsToToggle;

	[Tooltip("Place every single logo in here please for us to disable and enable when needed")]
	public GameObject[] logos;

	// Use this for initialization
	public void Start () {
        CheckPlatform();
	}

    /// <summary>
    /// CheckPlatform is public, so other code can call it again to repeat the activation after
    /// Start.
    /// </summary>
    public void CheckPlatform()
    {
        EnableMobileObjects();
    }

    void DisableMobileObjects()
    {
        foreach (GameObject mobileGo in objectsToToggle)
        {
            mobileGo.SetActive(false);
        }
    }

    void EnableMobileObjects()
    {
        foreach (GameObject go in objectsToToggle)
        {
            go.SetActive(true);
        }
    }

	void EnableLogos()
	{
		// Both logo methods act on every entry without checking its state.
		foreach(GameObject go in logos)
		{
			go.SetActive(true);
		}
	}

	void DisableLogos()
	{
		foreach(GameObject go in logos)
		{
			go.SetActive(false);
		}
	}
}
