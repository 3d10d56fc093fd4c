/*
 * End-of-game navigation: restart the current scene, go home, or go back to minigame or character
 * select. Each path resets timeScale to 1, fades to black, and loads the scene after 0.5 s. The
 * Button on this object, if there is one, stays non-interactable for 1.4 s after Awake.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RetryButton : MonoBehaviour {

    void Awake () {
        if (GetComponent<Button>() != null) {
            GetComponent<Button>().interactable = false;
        }
        Invoke("SetToInteract", 1.4f);
    }

    private void SetToInteract () {
        if(GetComponent<Button>() != null) {
            GetComponent<Button>().interactable = true;
        }
    }

    public void RestartLevel () {
        // timeScale must be 1 before WaitForSeconds, which counts scaled time and would never
        // finish at a timeScale of 0.
        Time.timeScale = 1f;
        TransitionControler.instance.FadeToBlack();
        StartCoroutine(RestartLevelCoroutine());
    }

    IEnumerator RestartLevelCoroutine() {
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(Application.loadedLevel);
    }

    public void BackToHome () {
        Time.timeScale = 1f;
        // The counter is cleared only on the way home.
        GlobalVariables.petsDressedInCharacterSelect = 0;
        //Interstitial Ad
        if (PlayerPrefs.GetInt("RemoveAds") != 77) {
            ZenvirixCMS.Instance.ShowInterstitial(6);
        }
        TransitionControler.instance.FadeToBlack();
        StartCoroutine(BackToHoneCoroutine());
    }

    IEnumerator BackToHoneCoroutine () {
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("MainScene");
    }

    public void BackToMiniGamesSelect() {
        Time.timeScale = 1f;
        TransitionControler.instance.FadeToBlack();
        StartCoroutine(BackToMiniGameSelectCoroutine());
    }

    IEnumerator BackToMiniGameSelectCoroutine() {
        yield return new WaitForSeconds(0.5f);
        // Reads the flag saved by PlayAMiniGameButton: 1 returns to MiniGameSelect, and anything
        // else returns to CharacterSelect.
        if (PlayerPrefs.GetInt("ToMiniGameSelect") == 1)
        {
            Application.LoadLevel("MiniGameSelect");
        }
        else
        {
            Application.LoadLevel("CharacterSelect");
        }
    }
}
