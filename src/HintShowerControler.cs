/*
 * Drives a tutorial pointing hand that appears over whatever the player should touch next, but
 * only while the saved Tutorial value is 1. ShowAppropriateHint runs on a repeating timer. It
 * reads the scene name and which panels are active, moves this object onto a target, either by
 * local offset or by re-parenting it under a button, and restarts a click or swipe animation on
 * its first child. Opening an overlay panel, or reaching a state with no target, cancels the
 * timer. Update hides the hand on any press and restarts the timer on release or Escape, so the
 * hand returns one full delay after the player lets go.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintShowerControler : MonoBehaviour
{
    /// <summary>
    /// The panels are only tested with activeInHierarchy to choose a hint, and the buttons and
    /// thinkingCharacter serve as parents that the hand is moved under.
    /// </summary>
    public GameObject rootCanvas, takeScreenshotPanel, takeCameraShotPanel, missionPanel, dressUpPanel, levelFinishedPanel, pausePanel,
        shopPanel, videoGameRewardPanel, videoUnavailablePanel, cameraScreenShotImagePanel, miniGameRewardPanel, itemUnlockPanel, 
        thinkingCharacter, saveButton, takeScreenshotButton, takeCameraShotButton, pauseButton, finishButton;
    public ScrollRectSnapController scrollControler;
    public Image handImage;
    /// <summary>
    /// Used both as the first delay and as the repeat interval, in seconds. With a value of 3, the
    /// hint appears at 3 s and then every 3 s.
    /// </summary>
    public float invokeDelay;

    private void Awake()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so without a saved Tutorial value of 1
        // no hint timer is ever started.
        if (PlayerPrefs.GetInt("Tutorial") == 1)
        {
            InvokeRepeating("ShowAppropriateHint", invokeDelay, invokeDelay);
        }
    }

    /// <summary>
    /// Called repeatedly by the timer, so each call must fully reposition the hand and restart its
    /// animation from normalized time 0 on layer 0.
    /// </summary>
    public void ShowAppropriateHint()
    {
        if (Application.loadedLevelName == "CharacterSelect")
        {
            // The image is enabled even when the unlock or reward panels block the hint below; the
            // timer keeps running, so the hint is tried again on the next tick.
            handImage.enabled = true;
            if (!itemUnlockPanel.activeInHierarchy && !miniGameRewardPanel.activeInHierarchy)
            {
                // Only character indices 0 to 5 are handled. Any other index leaves the hand where
                // it was.
                switch (scrollControler.currentCharacter)
                {
                    case 0:
                        // Child 1 of the character object must carry a CharacterSelection. A
                        // dressed character gets the swipe hint at (90, -60), and an undressed one
                        // gets the click hint at (0, -160). Cases 1 to 5 repeat this check for
                        // their own character.
                        if (CharacterLoadManager.characterLoadManager.character0.transform.GetChild(1).GetComponent<CharacterSelection>().characterDressed)
                        {
                            transform.localPosition = new Vector3(90, -60, 0);
                            transform.GetChild(0).gameObject.SetActive(true);
                            transform.GetChild(0).GetComponent<Animator>().Play("HandSwipeHint", 0, 0);
                        }
                        else
                        {
                            transform.localPosition = new Vector3(0, -160, 0);
                            transform.GetChild(0).gameObject.SetActive(true);
                            transform.GetChild(0).GetComponent<Animator>().Play("HandClickHint", 0, 0);
                        }
                        break;
                    case 1:
                        if (CharacterLoadManager.characterLoadManager.character1.transform.GetChild(1).GetComponent<CharacterSelection>().characterDressed)
                        {
                            transform.localPosition = new Vector3(90, -60, 0);
                            transform.GetChild(0).gameObject.SetActive(true);
                            transform.GetChild(0).GetComponent<Animator>().Play("HandSwipeHint", 0, 0);
                        }
                        else
                        {
                            gameObject.transform.localPosition = new Vector3(0, -160, 0);
                            gameObject.transform.GetChild(0).gameObject.SetActive(true);
                            gameObject.transform.GetChild(0).GetComponent<Animator>().Play("HandClickHint", 0, 0);
                        }
                        break;
                    case 2:
                        if (CharacterLoadManager.characterLoadManager.character2.transform.GetChild(1).GetComponent<CharacterSelection>().characterDressed)
                        {
                            transform.localPosition = new Vector3(90, -60, 0);
                            transform.GetChild(0).gameObject.SetActive(true);
                            transform.GetChild(0).GetComponent<Animator>().Play("HandSwipeHint", 0, 0);
                        }
                        else
                        {
                            transform.localPosition = new Vector3(0, -160, 0);
                            transform.GetChild(0).gameObject.SetActive(true);
                            transform.GetChild(0).GetComponent<Animator>().Play("HandClickHint", 0, 0);
                        }
                        break;
                    case 3:
                        if (CharacterLoadManager.characterLoadManager.character3.transform.GetChild(1).GetComponent<CharacterSelection>().characterDressed)
                        {
                            transform.localPosition = new Vector3(90, -60, 0);
                            transform.GetChild(0).gameObject.SetActive(true);
                            transform.GetChild(0).GetComponent<Animator>().Play("HandSwipeHint", 0, 0);
                        }
                        else
                        {
                            transform.localPosition = new Vector3(0, -160, 0);
                            transform.GetChild(0).gameObject.SetActive(true);
                            transform.GetChild(0).GetComponent<Animator>().Play("HandClickHint", 0, 0);
                        }
                        break;
                    case 4:
                        if (CharacterLoadManager.characterLoadManager.character4.transform.GetChild(1).GetComponent<CharacterSelection>().characterDressed)
                        {
                            transform.localPosition = new Vector3(90, -60, 0);
                            transform.GetChild(0).gameObject.SetActive(true);
                            transform.GetChild(0).GetComponent<Animator>().Play("HandSwipeHint", 0, 0);
                        }
                        else
                        {
                            transform.localPosition = new Vector3(0, -160, 0);
                            transform.GetChild(0).gameObject.SetActive(true);
                            transform.GetChild(0).GetComponent<Animator>().Play("HandClickHint", 0, 0);
                        }
                        break;
                    case 5:
                        if (CharacterLoadManager.characterLoadManager.character5.transform.GetChild(1).GetComponent<CharacterSelection>().characterDressed)
                        {
                            transform.localPosition = new Vector3(90, -60, 0);
                            transform.GetChild(0).gameObject.SetActive(true);
                            transform.GetChild(0).GetComponent<Animator>().Play("HandSwipeHint", 0, 0);
                        }
                        else
                        {
                            transform.localPosition = new Vector3(0, -160, 0);
                            transform.GetChild(0).gameObject.SetActive(true);
                            transform.GetChild(0).GetComponent<Animator>().Play("HandClickHint", 0, 0);
                        }
                        break;
                }
            }
        }
        else if (Application.loadedLevelName == "Level")
        {
            if (dressUpPanel.activeInHierarchy)
            {
                // While the count from CheckHowManuHits differs from resultItems.Count, the hand
                // points at the pause button. Once they are equal, it moves to the finish button.
                if (ClothesManager.instance.CheckHowManuHits() != ClothesManager.resultItems.Count)
                {
                    // SetParent keeps the world position by default, so the local position must be
                    // zeroed afterward to snap the hand onto the button's pivot.
                    gameObject.transform.SetParent(pauseButton.transform);
                    gameObject.transform.localPosition = new Vector3(0, 0, 0);
                    gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    // If an overlay panel is open, sorting override is switched off so the hand no
                    // longer draws above it, and the timer stops. It restarts only through the
                    // input handled in Update.
                    if (pausePanel.activeInHierarchy || shopPanel.activeInHierarchy || takeCameraShotPanel.activeInHierarchy
                    || takeScreenshotPanel.activeInHierarchy || videoGameRewardPanel.activeInHierarchy || videoUnavailablePanel.activeInHierarchy)
                    {
                        ((gameObject.transform.GetChild(0)).transform.GetChild(0)).GetComponent<Canvas>().overrideSorting = false;
                        CancelInvoke("ShowAppropriateHint");
                    }
                    else
                    {
                        ((gameObject.transform.GetChild(0)).transform.GetChild(0)).GetComponent<Canvas>().overrideSorting = true;
                        ((gameObject.transform.GetChild(0)).transform.GetChild(0)).GetComponent<Canvas>().sortingOrder = 5;
                    // Before this animation plays, sorting override with order 5 is set on the
                    // hand's inner canvas so it draws above neighbouring UI.
                    gameObject.transform.GetChild(0).GetComponent<Animator>().Play("HandClickHint", 0, 0);
                    }
                }
                else
                {
                    // Same overlay handling as the pause-button case, but anchored on the finish
                    // button.
                    gameObject.transform.SetParent(finishButton.transform);
                    gameObject.transform.localPosition = new Vector3(0, 0, 0);
                    gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    if (pausePanel.activeInHierarchy || shopPanel.activeInHierarchy || takeCameraShotPanel.activeInHierarchy
                    || takeScreenshotPanel.activeInHierarchy || videoGameRewardPanel.activeInHierarchy || videoUnavailablePanel.activeInHierarchy)
                    {
                        ((gameObject.transform.GetChild(0)).transform.GetChild(0)).GetComponent<Canvas>().overrideSorting = false;
                        CancelInvoke("ShowAppropriateHint");
                    }
                    else
                    {
                        ((gameObject.transform.GetChild(0)).transform.GetChild(0)).GetComponent<Canvas>().overrideSorting = true;
                        ((gameObject.transform.GetChild(0)).transform.GetChild(0)).GetComponent<Canvas>().sortingOrder = 5;
                        gameObject.transform.GetChild(0).GetComponent<Animator>().Play("HandClickHint", 0, 0);
                    }
                }
            }
            else if (missionPanel.activeInHierarchy)
            {
                // Unlike the button targets, the hand sits 160 units below the thinkingCharacter's
                // pivot, and no sorting override or overlay check is applied.
                gameObject.transform.SetParent(thinkingCharacter.transform);
                gameObject.transform.localPosition = new Vector3(0, -160, 0);
                gameObject.transform.GetChild(0).gameObject.SetActive(true);
                gameObject.transform.GetChild(0).GetComponent<Animator>().Play("HandClickHint", 0, 0);
            }
            else if (levelFinishedPanel.activeInHierarchy)
            {
                // The save button is used as the target whenever the level finished panel is
                // active and neither the dress-up nor the mission panel is.
                gameObject.transform.SetParent(saveButton.transform);
                gameObject.transform.localPosition = new Vector3(0, 0, 0);
                gameObject.transform.GetChild(0).gameObject.SetActive(true);
                gameObject.transform.GetChild(0).GetComponent<Animator>().Play("HandClickHint", 0, 0);
            }
            else if (takeScreenshotPanel.activeInHierarchy)
            {
                // In the screenshot panel, only the captured-image panel counts as an overlay.
                // When it is showing, the hand drops its sorting override and the timer stops.
                gameObject.transform.SetParent(takeScreenshotButton.transform);
                gameObject.transform.localPosition = new Vector3(0, 0, 0);
                gameObject.transform.GetChild(0).gameObject.SetActive(true);
                if (cameraScreenShotImagePanel.activeInHierarchy)
                {
                    ((gameObject.transform.GetChild(0)).transform.GetChild(0)).GetComponent<Canvas>().overrideSorting = false;
                    CancelInvoke("ShowAppropriateHint");
                }
                else
                {
                    ((gameObject.transform.GetChild(0)).transform.GetChild(0)).GetComponent<Canvas>().overrideSorting = true;
                    ((gameObject.transform.GetChild(0)).transform.GetChild(0)).GetComponent<Canvas>().sortingOrder = 5;
                    gameObject.transform.GetChild(0).GetComponent<Animator>().Play("HandClickHint", 0, 0);
                }
            }
            else if (takeCameraShotPanel.activeInHierarchy)
            {
                // Same as the screenshot case but anchored on the camera-shot button, with the
                // same image-panel overlay test.
                gameObject.transform.SetParent(takeCameraShotButton.transform);
                gameObject.transform.localPosition = new Vector3(0, 0, 0);
                gameObject.transform.GetChild(0).gameObject.SetActive(true);
                if (cameraScreenShotImagePanel.activeInHierarchy)
                {
                    ((gameObject.transform.GetChild(0)).transform.GetChild(0)).GetComponent<Canvas>().overrideSorting = false;
                    CancelInvoke("ShowAppropriateHint");
                }
                else
                {
                    ((gameObject.transform.GetChild(0)).transform.GetChild(0)).GetComponent<Canvas>().overrideSorting = true;
                    ((gameObject.transform.GetChild(0)).transform.GetChild(0)).GetComponent<Canvas>().sortingOrder = 5;
                    gameObject.transform.GetChild(0).GetComponent<Animator>().Play("HandClickHint", 0, 0);
                }
            }
            else
            {
                // With no recognised panel active in the Level scene, the timer stops. It restarts
                // only on mouse release or Escape.
                CancelInvoke("ShowAppropriateHint");
            }
        }
    }


    /// <summary>
    /// Checks the Tutorial value every frame, so the input handling stops as soon as that saved
    /// value is no longer 1.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("Tutorial") == 1)
        {
            // Cancelling on press before rescheduling on release keeps a single repeating timer.
            // For example, with a delay of 3, a tap released at 10.2 s brings the hint back at
            // 13.2 s.
            CancelInvoke("ShowAppropriateHint");
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
        if (Input.GetMouseButtonUp(0) && PlayerPrefs.GetInt("Tutorial") == 1)
        {
            InvokeRepeating("ShowAppropriateHint", invokeDelay, invokeDelay);
        }
        if (Input.GetKeyDown(KeyCode.Escape) && PlayerPrefs.GetInt("Tutorial") == 1)
        {
            // Escape cancels before rescheduling, so the timer restarts from a full delay instead
            // of being added alongside an existing one.
            CancelInvoke("ShowAppropriateHint");
            InvokeRepeating("ShowAppropriateHint", invokeDelay, invokeDelay);
        }
    }
}
