/*
 * Button callbacks: one plays the shared click sound, one quits the application only when the
 * ButtonPlay object's PlayButton has canQuit set, and one switches this object's Button component
 * off for a given number of seconds through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonSoundEvent : MonoBehaviour {

    public void PlayButtonClickSound () {
        SoundManager.Instance.Play_ButtonClick();
    }

    public void PlayButtonMainSceneExit () {
        if (GameObject.Find("ButtonPlay").GetComponent<PlayButton>().canQuit) {
            Application.Quit();
        }
    }

    public void DisableButtonForTimeDelay (float delay) {
        StartCoroutine(DisableButtonCoroutine(delay));
    }

    IEnumerator DisableButtonCoroutine (float delay) {
        // Only the Button component is disabled, so this script and its coroutine keep running and
        // re-enable it after the delay.
        this.GetComponent<Button>().enabled = false;
        yield return new WaitForSeconds(delay);
        this.GetComponent<Button>().enabled = true;
    }
}
