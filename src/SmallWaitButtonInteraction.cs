/*
 * Disables this object's Button for the given number of seconds, then re-enables it, using a
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SmallWaitButtonInteraction : MonoBehaviour {

    public void InteractionDelayed(float delay)
    {
        // Overlapping calls run separate coroutines, and each re-enables the button on its own
        // schedule.
        StartCoroutine(DisableInteractonForALittle(delay));
    }

    IEnumerator DisableInteractonForALittle(float delay)
    {
        this.GetComponent<Button>().interactable = false;
        yield return new WaitForSeconds(delay);
        this.GetComponent<Button>().interactable = true;
    }

}
