/*
 * On Android only, asks Unity to run RegisterCurrentUser, which loads a Java class through the
 * Android bridge and calls its static "instance" method. Any UnityException is logged instead of
 * propagated.
 */
using UnityEngine;

public class PushNotificationManager : MonoBehaviour {

    // Use this for initialization
    void Start () 
	{
		if (Application.platform != RuntimePlatform.Android) return; //Only Android supported
		
		StartCoroutine("RegisterCurrentUser");
    }

    private void RegisterCurrentUser()
    {
        try
        {
			using (AndroidJavaClass jclass = new AndroidJavaClass("com.sam.push_notification.GcmController"))
            {
				// The returned object isn't used; the using block only disposes its wrapper.
				using (AndroidJavaObject jobj = jclass.CallStatic<AndroidJavaObject>("instance")) { }
            }
        }
        catch (UnityException x)
        {
            Debug.LogError(x);
        }
    }
		
    // Update is called once per frame
	void Update () 
	{
	}
}
