/*
 * Waits Delay seconds after the object starts, then loads the scene named SceneToLoad.
 */
using System.Collections;
using UnityEngine;

public class SplashLoading : MonoBehaviour
{
    public float Delay;
    public GUIStyle Style;
    public Rect Rect;
    public string SceneToLoad;

    private void Start()
    {
        StartCoroutine(Loading());
    }

    private void OnGUI()
    {
    }

    IEnumerator Loading()
    {
        // Scaled time, so a Time.timeScale of zero keeps this waiting.
        yield return new WaitForSeconds(Delay);
        Application.LoadLevel(SceneToLoad);
    }
}
