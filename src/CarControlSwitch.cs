/*
 * Each late frame, shows or hides this object's children to match readUserInput on the CarControl
 * found on this object or its parents. When input is on and a delayer is set, a coroutine shows
 * the delayer first and then the other children after `delay` seconds.
 */
using UnityEngine;
using System.Collections;

public class CarControlSwitch : MonoBehaviour
{
    public GameObject delayer;

    public float delay = 0.5f;

    void LateUpdate()
    {
        bool switchState = transform.GetComponentInParent<CarControl>().readUserInput;

        if (switchState && delayer)
        {
            StartCoroutine(Delay());
        }
        else
        {
            // When input is off or no delayer is assigned, every child follows the flag at once,
            // including the delayer.
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(switchState);
            }
        }
    }

    IEnumerator Delay()
    {
        delayer.SetActive(true);

        if (delayer.GetComponent<AudioSource>())
        {
        }

        yield return new WaitForSeconds(delay);
        foreach (Transform child in transform)
        {
            // The delayer is skipped because it was already activated before the wait.
            if (delayer != child.gameObject)
            {
                child.gameObject.SetActive(true);
            }
        }
    }
}
