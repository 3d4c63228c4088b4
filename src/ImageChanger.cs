using UnityEngine;

public class ImageChanger : ALRORIOSingleton<ImageChanger> {
	
	public GameObject[] targets;
    public Texture[] textures;
    public float changePeriod = 5;
 
    private float nextActionTime = 0f;
    private int current = -1;
 
    /// <summary>
    /// Advances the texture index every changePeriod seconds, wrapping to 0; an empty textures
    /// array resets it to 0 each tick.
    /// </summary>
    void Update () {
        if (Time.time > nextActionTime ) {
            // Adding the period rather than resetting to Time.time keeps the schedule fixed even
            // after a late frame.
            nextActionTime += changePeriod;
 
            if (++current >= textures.Length) {
                current = 0;
            }
 
 
        }
    }
}
