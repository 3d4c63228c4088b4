using UnityEngine;

public class ImageChanger : ALRORIOSingleton<ImageChanger> {
	
	public GameObject[] targets;
    public Texture[] textures;
    public float changePeriod = 5;
 
    private float nextActionTime = 0f;
    private int current = -1;
 
    /// <summary>
    /// Shows the next texture on every target each changePeriod seconds, wrapping to the first.
    /// </summary>
    void Update () {
        if (Time.time > nextActionTime ) {
            // Adding the period rather than resetting to Time.time keeps the schedule fixed even
            // after a late frame.
            nextActionTime += changePeriod;
 
            if (++current >= textures.Length) {
                current = 0;
            }

            foreach (GameObject target in targets) {
                target.renderer.material.mainTexture = textures[current];
            }
 
 
        }
    }
}
