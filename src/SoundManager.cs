/*
 * Awake stores the instance in Instance; PlayClick plays the assigned click AudioSource.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    [Tooltip("Played on every menu button click")]
    public AudioSource click;

    void Awake()
    {
        Instance = this;
    }

    public void PlayClick()
    {
        click.Play();
    }
}
