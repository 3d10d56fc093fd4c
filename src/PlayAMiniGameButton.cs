/*
 * Starts a random minigame after a half-second fade. It counts and saves a reward step, records
 * where the return trip should go, copies level progress for graphics, and loads MiniGame_2, 3 or
 * 4.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayAMiniGameButton : MonoBehaviour {

    IEnumerator PlayMiniGameCor () {
        TransitionControler.instance.FadeToBlack();
        GlobalVariables.currentMiniGameReward++;
        PlayerPrefs.SetInt("CurrentMiniGameReward", GlobalVariables.currentMiniGameReward);
        yield return new WaitForSeconds(0.5f);
        // Coming from CharacterSelect stores 0, so RetryButton.BackToMiniGamesSelect later returns
        // to CharacterSelect; any other scene stores 1 and returns to MiniGameSelect.
        if (Application.loadedLevelName == "CharacterSelect") {
            GlobalVariables.toMiniGameSelect = false;
            PlayerPrefs.SetInt("ToMiniGameSelect", 0);
        } else {
            GlobalVariables.toMiniGameSelect = true;
            PlayerPrefs.SetInt("ToMiniGameSelect", 1);
        }
        GlobalVariables.levelProgressForGraphics = GlobalVariables.currentLevelProgress;
        GlobalVariables.lastLevelPoints = 0f;
        // Integer Random.Range leaves out 5, so i is 2, 3 or 4.
        int i = Random.Range(2, 5);
        Application.LoadLevel("MiniGame_" + i.ToString());
    }

    public void PlayMiniGame () {
        StartCoroutine(PlayMiniGameCor());
    }
}
