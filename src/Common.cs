/*
 * Small Unity components wired to buttons and the Escape key. They share state through singletons
 * and statics such as ClothesManager.instance, GlobalVariables and PlayerPrefs. Several handlers
 * open or close popups through MenuManager, and use GameObject.Find, which only returns active
 * objects, to decide which popup an Escape press belongs to. Scene changes follow one pattern:
 * show the loading animation, play a sound, then load a scene after a 1.4 second coroutine delay.
 * SaveButton stores each character's outfit in PlayerPrefs as a comma-separated string,
 * CharacterSelection parses it in Awake, and SaveButton.CheckProgress turns the progress bar fill
 * into level points.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Escape handler for two small popups. The if/else-if lets a single key press close at most one
/// popup, and PictureSaved wins when both are open.
/// </summary>
public class ClosePictureSavedVideoUnavailable : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // All three conditions must hold. Find returns null for an inactive or missing
        // PictureSaved, so the press falls through to the VideoUnavailable check.
        if (Input.GetKeyDown(KeyCode.Escape) && GameObject.Find("PictureSaved") != null && this.gameObject.activeInHierarchy)
        {
            // Find is called a second time to get the object that is handed to ClosePopUpMenu.
            ClothesManager.instance.menuManager.GetComponent<MenuManager>().ClosePopUpMenu(GameObject.Find("PictureSaved"));
        }

        else if (Input.GetKeyDown(KeyCode.Escape) && GameObject.Find("VideoUnavailable") != null && this.gameObject.activeInHierarchy)
        {
            ClothesManager.instance.menuManager.GetComponent<MenuManager>().ClosePopUpMenu(GameObject.Find("VideoUnavailable"));
        }
    }
}
/// <summary>
/// Escape handler for the screenshot popup. It acts only while this object is active in the
/// hierarchy.
/// </summary>
public class CloseSavePicture : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Only when the saved-picture popup is absent, so the key press that closes that popup
        // does not also close the screenshot popup.
        if (Input.GetKeyDown(KeyCode.Escape) && GameObject.Find("PictureSaved") == null && this.gameObject.activeInHierarchy)
        {
            ClothesManager.instance.menuManager.GetComponent<MenuManager>().ClosePopUpMenu(GameObject.Find("CameraScreenShotPopup"));
        }
    }
}
/// <summary>
/// Escape handler for the dress-up screen. It first walks back through the category history, and
/// opens the pause menu only when there is no history to pop.
/// </summary>
public class PauseBackButton : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // While previousCategoryHolder holds entries, each Escape press pops one level through the
        // same OnCLick that the on-screen back button uses. The pause menu is never reached in
        // that state.
        if (Input.GetKeyDown(KeyCode.Escape) && ClothesManager.instance.backToPreviousCategoryButton.GetComponent<BackToPreviousCategory>().previousCategoryHolder.Count > 0)
        {
            ClothesManager.instance.backToPreviousCategoryButton.GetComponent<BackToPreviousCategory>().OnCLick();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && !ClothesManager.instance.pausePanel.activeInHierarchy && !ClothesManager.instance.videoNotAvailablePopup.activeInHierarchy && ClothesManager.instance.CheckHowManuHits() != ClothesManager.resultItems.Count && !ClothesManager.vacumeOn && !ShopManager.Instance.dialogPopup.activeInHierarchy && PlayerPrefs.GetInt("Tutorial") == 1)
        {
            // Once the panel is shown, its sound settings are initialised and the main native ad
            // is asked to load after a 0.5 second delay.
            ClothesManager.instance.menuManager.GetComponent<MenuManager>().ShowPopUpMenu(ClothesManager.instance.pausePanel);
            ClothesManager.instance.pausePanel.GetComponent<SoundSettings>().InitialiseSoundSettings();
            ClothesManager.instance.menuManager.GetComponent<MenuManager>().mainNativeAd.LoadAdWithDelay(0.5f);
        }
    }
}
/// <summary>
/// Closes WatchVideoPopUp on Escape, but only while this component's object is active in the
/// hierarchy.
/// </summary>
public class VideoRewardEscape : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && this.gameObject.activeInHierarchy)
        {
            ClothesManager.instance.menuManager.GetComponent<MenuManager>().ClosePopUpMenu(GameObject.Find("WatchVideoPopUp"));
        }
    }
}
/// <summary>
/// Leaves the dress-up scene for CharacterSelect without saving. OnClick is reached by a button or
/// by Escape.
/// </summary>
public class BackToChangeCharacter : MonoBehaviour
{
    /// <summary>
    /// Requests interstitial 6 unless the stored RemoveAds value equals 77. It then resets the
    /// round's globals, plays the loading animation and the won sound, and loads the scene after
    /// the delay.
    /// </summary>
    public void OnClick()
    {
        if (PlayerPrefs.GetInt("RemoveAds") != 77)
        {
            ZenvirixCMS.Instance.ShowInterstitial(6);
        }

        // Zeroed so that every CharacterSelection.Awake in the next scene counts dressed
        // characters from zero.
        GlobalVariables.petsDressedInCharacterSelect = 0;
        // Keeps the graphics progress equal to the stored progress and clears lastLevelPoints, so
        // this exit adds no points. CheckProgress, by contrast, adds points when a save happens.
        GlobalVariables.levelProgressForGraphics = GlobalVariables.currentLevelProgress;
        GlobalVariables.lastLevelPoints = 0;

        ClothesManager.instance.loadingAnimationHolder.SetActive(true);
        ClothesManager.instance.loadingAnimationHolder.GetComponent<Animator>().Play("LoadingGameplayArriving");

        SoundManager.Instance.Play_WonSound();

        StartCoroutine(BackToCharacterSelect());
    }

    IEnumerator BackToCharacterSelect()
    {
        // The wait lets the loading animation started in OnClick play before the scene load
        // replaces everything.
        yield return new WaitForSeconds(1.4f);
        Application.LoadLevel("CharacterSelect");
    }

    // Update is called once per frame
    void Update()
    {
        // Escape is ignored while LoseProgressPopUp is active, so the key press does not leave the
        // scene behind that popup.
        if (Input.GetKeyDown(KeyCode.Escape) && this.gameObject.activeInHierarchy && GameObject.Find("LoseProgressPopUp") == null)
        {
            OnClick();
        }
    }
}
/// <summary>
/// Cycles the scene background through ClothesManager.backgroundsList in both directions, wrapping
/// at each end.
/// </summary>
public class BackgroundChange : MonoBehaviour
{
    public void LeftBackgroundChange()
    {
        StartCoroutine(LeftBackgroundChangeIE());
    }

    /// <summary>
    /// The white fade starts first, and the sprite is swapped 0.25 s later, while the fade
    /// animation is still running.
    /// </summary>
    IEnumerator LeftBackgroundChangeIE()
    {
        TransitionControler.instance.whiteTransitionImage.SetActive(true);
        TransitionControler.instance.whiteTransitionImage.GetComponent<Animator>().Play("FadeToWhiteAndBack");
        yield return new WaitForSeconds(0.25f);

        // Decrements with wrap-around. With 4 backgrounds, index 2 becomes 1, and index 0 becomes
        // 3, the last index.
        if (ClothesManager.instance.selectedBackground > 0)
        {
            ClothesManager.instance.selectedBackground--;
            ClothesManager.instance.backgroundObjectSprite.sprite = ClothesManager.instance.backgroundsList[ClothesManager.instance.selectedBackground];
        }
        else
        {
            ClothesManager.instance.selectedBackground = ClothesManager.instance.backgroundsList.Length - 1;
            ClothesManager.instance.backgroundObjectSprite.sprite = ClothesManager.instance.backgroundsList[ClothesManager.instance.selectedBackground];
        }
    }

    public void RightBackgroundChange()
    {
        StartCoroutine(RightBackgroundChangeIE());
    }

    IEnumerator RightBackgroundChangeIE()
    {
        TransitionControler.instance.whiteTransitionImage.SetActive(true);
        TransitionControler.instance.whiteTransitionImage.GetComponent<Animator>().Play("FadeToWhiteAndBack");
        yield return new WaitForSeconds(0.25f);

        // Increments with wrap-around. With 4 backgrounds, index 1 becomes 2, and index 3 becomes
        // 0. An empty list would make the array access fail in either direction.
        if (ClothesManager.instance.selectedBackground < ClothesManager.instance.backgroundsList.Length - 1)
        {
            ClothesManager.instance.selectedBackground++;
            ClothesManager.instance.backgroundObjectSprite.sprite = ClothesManager.instance.backgroundsList[ClothesManager.instance.selectedBackground];
        }
        else
        {
            ClothesManager.instance.selectedBackground = 0;
            ClothesManager.instance.backgroundObjectSprite.sprite = ClothesManager.instance.backgroundsList[ClothesManager.instance.selectedBackground];
        }
    }
}
/// <summary>
/// One per selectable character. On load it reads that character's saved outfit to mark whether it
/// is already dressed, and only undressed characters can be picked.
/// </summary>
public class CharacterSelection : MonoBehaviour
{
    /// <summary>
    /// Chooses which PlayerPrefs key, Character0 to Character5, is read in Awake. Any other value
    /// leaves characterDressed at its Inspector value.
    /// </summary>
    public int characterIndex;
    public bool characterDressed;
    /// <summary>
    /// Set in Awake to this object's parent; FadeDressedCharacter is called on its
    /// AllCharacterSprites.
    /// </summary>
    public GameObject character;

    void Awake()
    { 
        character = transform.parent.gameObject;

        switch (characterIndex)
        {
            case 0:
                // The string is the one SaveButton.SaveGame writes: comma-separated entries of the
                // form type-spriteName, with "0-none" for an empty slot.
                string[] tempArray = PlayerPrefs.GetString("Character0").Split(',');

                characterDressed = false;
                // Only entries before the final six are checked. With seven or fewer entries the
                // loop never runs, and the character stays undressed.
                for (int i = 0; i < tempArray.Length - 6; i++)
                {
                    // An entry counts as worn when the text before its first '-' is not "0". For
                    // example, "0-none" splits to "0" and is skipped. The first worn entry marks
                    // the character, bumps the global dressed count once and fades it, and break
                    // stops further counting.
                    if (tempArray[i].Split('-')[0] != "0")
                    {
                        characterDressed = true;
                        GlobalVariables.petsDressedInCharacterSelect++;
                        character.GetComponent<AllCharacterSprites>().FadeDressedCharacter();
                        break;
                    }
                }
                break;

            case 1:
                tempArray = PlayerPrefs.GetString("Character1").Split(',');

                characterDressed = false;
                for (int i = 0; i < tempArray.Length - 6; i++)
                {
                    if (tempArray[i].Split('-')[0] != "0")
                    {
                        characterDressed = true;
                        GlobalVariables.petsDressedInCharacterSelect++;
                        character.GetComponent<AllCharacterSprites>().FadeDressedCharacter();
                        break;
                    }
                }
                break;

            case 2:
                tempArray = PlayerPrefs.GetString("Character2").Split(',');

                characterDressed = false;
                for (int i = 0; i < tempArray.Length - 6; i++)
                {
                    if (tempArray[i].Split('-')[0] != "0")
                    {
                        characterDressed = true;
                        GlobalVariables.petsDressedInCharacterSelect++;
                        character.GetComponent<AllCharacterSprites>().FadeDressedCharacter();
                        break;
                    }
                }
                break;

            case 3:
                tempArray = PlayerPrefs.GetString("Character3").Split(',');

                characterDressed = false;
                for (int i = 0; i < tempArray.Length - 6; i++)
                {
                    if (tempArray[i].Split('-')[0] != "0")
                    {
                        characterDressed = true;
                        GlobalVariables.petsDressedInCharacterSelect++;
                        character.GetComponent<AllCharacterSprites>().FadeDressedCharacter();
                        break;
                    }
                }
                break;

            case 4:
                tempArray = PlayerPrefs.GetString("Character4").Split(',');

                characterDressed = false;
                for (int i = 0; i < tempArray.Length - 6; i++)
                {
                    if (tempArray[i].Split('-')[0] != "0")
                    {
                        characterDressed = true;
                        GlobalVariables.petsDressedInCharacterSelect++;
                        character.GetComponent<AllCharacterSprites>().FadeDressedCharacter();
                        break;
                    }
                }
                break;

            case 5:
                tempArray = PlayerPrefs.GetString("Character5").Split(',');

                characterDressed = false;
                for (int i = 0; i < tempArray.Length - 6; i++)
                {
                    if (tempArray[i].Split('-')[0] != "0")
                    {
                        characterDressed = true;
                        GlobalVariables.petsDressedInCharacterSelect++;
                        character.GetComponent<AllCharacterSprites>().FadeDressedCharacter();
                        break;
                    }
                }
                break;

            default:
                break;

        }
    }

    IEnumerator LoadLevelCoroutine()
    {
        yield return new WaitForSeconds(1.4f);
        // Loads LoadingScene rather than the dress-up scene directly. The 1.4 s delay matches the
        // one used by the other scene exits.
        Application.LoadLevel("LoadingScene");
    }

    /// <summary>
    /// Does nothing for a dressed character. Otherwise it records the selection in
    /// GlobalVariables.selectedCharacterIndex, resets the dressed count, plays the loading
    /// animation, cancels the pending native ad load and starts the delayed scene load.
    /// </summary>
    public void CharacterSelectClicked()
    {
        if (characterDressed == false)
        {
            GlobalVariables.selectedCharacterIndex = characterIndex;
            GlobalVariables.petsDressedInCharacterSelect = 0;

            CharacterLoadManager.characterLoadManager.loadingAnimationHolder.SetActive(true);
            CharacterLoadManager.characterLoadManager.loadingAnimationHolder.GetComponent<Animator>().Play("LoadingGameplayArriving");

            StartCoroutine(LoadLevelCoroutine());

            CharacterLoadManager.characterLoadManager.menuManager.GetComponent<MenuManager>().mainNativeAd.CancelLoading();

            SoundManager.Instance.Play_WonSound();
        }

    }
}
/// <summary>
/// Ends the dressing step. It swaps the shower button for the vacuum button, pops one category
/// level, resets the progress bar scale, and may lock the back button and trigger the character's
/// DressUp animation.
/// </summary>
public class FinishButton : MonoBehaviour
{
    public GameObject backFromFinishButton;

    public void FinishButtonPressed()
    {
        SoundManager.Instance.Play_ButtonClick2();
        ClothesManager.instance.showerButton.SetActive(false);
        ClothesManager.instance.vacumeButton.SetActive(true);

        // Calls the same handler as the on-screen back button, leaving the current category by one
        // level.
        ClothesManager.instance.backToPreviousCategoryButton.GetComponent<BackToPreviousCategory>().OnCLick();

        ClothesManager.instance.progressBar.gameObject.transform.localScale = new Vector3(1, 1, 1);

        // When CheckHowManuHits equals the resultItems count, the back-from-finish button stops
        // taking clicks and is drawn at 40% alpha.
        if (ClothesManager.instance.CheckHowManuHits() == ClothesManager.resultItems.Count)
        {
            backFromFinishButton.GetComponent<Button>().enabled = false;

            Color c = backFromFinishButton.GetComponent<Image>().color;
            c.a = 0.4f;
            backFromFinishButton.GetComponent<Image>().color = c;
        }

        // The DressUp trigger fires only when the character's parent is scaled above 1.1 on x; at
        // 1.1 or below, no trigger is set.
        if (ClothesManager.instance.selectedCharacter.transform.parent.transform.localScale.x > 1.1f)
        {
            ClothesManager.instance.selectedCharacter.transform.parent.GetComponent<Animator>().SetTrigger("DressUp");
        }


    }
}
/// <summary>
/// Switches from dressing to the camera-shot menu and sets up the view for it.
/// </summary>
public class GoToCameraShotPanel : MonoBehaviour
{
    public MenuManager menuManager;
    public GameObject menu;
    public CameraRender cameraRender;

    /// <summary>
    /// In ScreenSpaceCamera mode the UI canvas is drawn by Camera.main, not as an overlay.
    /// </summary>
    void SetCanvasToCameraSpace()
    {
        menuManager.gameObject.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        menuManager.gameObject.GetComponent<Canvas>().worldCamera = Camera.main;
    }

    public void GoToCameraShotClick()
    {
        menuManager.ShowMenu(menu);
        menuManager.CloseMenu(transform.parent.gameObject);

        SetCanvasToCameraSpace();

        // shootingScene and PinchToZoom are both switched back off by GoToDressUpFromScreenShot.
        ClothesManager.instance.selectedCharacter.GetComponent<CharacterDrag>().shootingScene = true;

        ClothesManager.instance.characterCamera.GetComponent<PinchToZoom>().enabled = true;

        cameraRender.SetCamera();
        // In Unity, a camera with higher depth renders after lower ones, so the character camera
        // draws over cameras with depth below 1.
        ClothesManager.instance.characterCamera.GetComponent<Camera>().depth = 1;

    }
}
/// <summary>
/// Returns from the screenshot view to dressing. It undoes drag and zoom, restores the character's
/// scale and position, stops the webcam texture and shows the shadow again.
/// </summary>
public class GoToDressUpFromScreenShot : MonoBehaviour
{
    public MenuManager menuManager;
    public GameObject menu;
    public CameraRender cameraRender;

    public void GoToDressupClick()
    {
        menuManager.ShowMenu(menu);
        menuManager.CloseMenu(transform.parent.gameObject);

        ClothesManager.instance.selectedCharacter.GetComponent<CharacterDrag>().shootingScene = false;

        ClothesManager.instance.characterCamera.GetComponent<PinchToZoom>().enabled = false;

        // Pinch-to-zoom may have changed the scale, so it is reset to a fixed 0.5.
        ClothesManager.instance.selectedCharacter.transform.localScale = new Vector3(0.5f, 0.5f, 1);

        // The vertical position depends on the main camera's aspect ratio. For 0.75 (3:4) it is
        // 108. For 0.625 (10:16) it is 75. Anything else, such as 0.5625 (9:16), gets 48. The band
        // limits are exclusive.
        if (Camera.main.aspect > 0.73f && Camera.main.aspect < 0.77f)
        {
            ClothesManager.instance.selectedCharacter.transform.localPosition = new Vector3(0, 108f, 0);
        }
        else if (Camera.main.aspect > 0.615f && Camera.main.aspect < 0.64f)
        {
            ClothesManager.instance.selectedCharacter.transform.localPosition = new Vector3(0, 75f, 0);
        }
        else
        {
            ClothesManager.instance.selectedCharacter.transform.localPosition = new Vector3(0, 48f, 0);
        }


        // With no CameraRender assigned the webcam step is skipped, and the menu switch still
        // happens.
        if (cameraRender != null)
        {
            TurnOffCamera();
        }

        if (!ClothesManager.instance.shadowObject.activeInHierarchy)
        {
            ClothesManager.instance.shadowObject.SetActive(true);
        }

    }

    public void TurnOffCamera()
    {
        // Stops the WebCamTexture held by cameraRender; it assumes webcamTexture is set.
        cameraRender.webcamTexture.Stop();
    }

    void Awake()
    {
        // Only the object named BackToDressing moves, and only when RemoveAds equals 77. It keeps
        // its x and gets a y of -110.
        if (this.name == "BackToDressing" && PlayerPrefs.GetInt("RemoveAds") == 77)
            GetComponent<RectTransform>().anchoredPosition = new Vector3(GetComponent<RectTransform>().anchoredPosition.x, -110, 0);
    }
}
/// <summary>
/// Opens the screenshot menu from the level-finished panel. It also sends Escape on that panel back
/// to category selection while CheckHowManuHits differs from the resultItems count.
/// </summary>
public class GoToTakeScreenShot : MonoBehaviour
{
    public MenuManager menuManager;
    public GameObject menu;
    public GameObject levelFinishedPanel;
    public GameObject categoryItemSelectPanel;

    public void GoToTakeScreenShotClick()
    {
        menuManager.ShowMenu(menu);
        menuManager.CloseMenu(transform.parent.gameObject);

        // This path enables drag and pinch zoom but, unlike GoToCameraShotPanel, leaves the canvas
        // mode and camera depth as they are.
        ClothesManager.instance.selectedCharacter.GetComponent<CharacterDrag>().shootingScene = true;

        ClothesManager.instance.characterCamera.GetComponent<PinchToZoom>().enabled = true;
    }

    void Update()
    {
        // Requires levelFinishedPanel to be active and CheckHowManuHits to differ from the
        // resultItems count. This is the same count comparison FinishButton uses to lock its back
        // button.
        if (Input.GetKeyDown(KeyCode.Escape) && levelFinishedPanel.activeInHierarchy && ClothesManager.instance.CheckHowManuHits() != ClothesManager.resultItems.Count)
        {
            menuManager.GetComponent<MenuManager>().ShowMenu(categoryItemSelectPanel);
        }

    }

}
/// <summary>
/// Shows and hides the pause-screen copy of the selected character, chosen from
/// missionCharactersPause by GlobalVariables.selectedCharacterIndex.
/// </summary>
public class HomeButton : MonoBehaviour
{
    public GameObject missionCharacter;

    void Awake()
    {
        // The index must be within the missionCharactersPause array, and ClothesManager.instance
        // must already exist when this Awake runs.
        missionCharacter = ClothesManager.instance.missionCharactersPause[GlobalVariables.selectedCharacterIndex];
    }

    /// <summary>
    /// Activation waits one second. CharacterDissapear does not stop a pending coroutine, so the
    /// character can still appear when that delay ends.
    /// </summary>
    IEnumerator CharacterAppearCoroutine()
    {
        yield return new WaitForSeconds(1.0f);
        missionCharacter.SetActive(true);
    }

    public void CharacterAppear()
    {
        StartCoroutine(CharacterAppearCoroutine());
    }

    public void CharacterDissapear()
    {
        missionCharacter.SetActive(false);
    }
}
/// <summary>
/// Moves from the mission screen into dressing behind a white fade.
/// </summary>
public class PlayMission : MonoBehaviour
{
    public GameObject dressUpMenu;

    public void PlayMissionClicked()
    {
        StartCoroutine(GoToDressUp());

    }
    IEnumerator GoToDressUp()
    {
        TransitionControler.instance.whiteTransitionImage.SetActive(true);
        TransitionControler.instance.whiteTransitionImage.GetComponent<Animator>().Play("FadeToWhiteAndBack");
        yield return new WaitForSeconds(0.25f);

        // After 0.25 s into the fade, this activates the selected character and sets x of the
        // character camera to 200, keeping y and z. It then picks a random background and shows
        // the dress-up menu.
        ClothesManager.instance.SetSelectedCharacterActive();

        ClothesManager.instance.characterCamera.transform.position = new Vector3(200, ClothesManager.instance.characterCamera.transform.position.y, ClothesManager.instance.characterCamera.transform.position.z);
        ClothesManager.instance.SetRandomBackground();

        ClothesManager.instance.menuManager.GetComponent<MenuManager>().ShowMenu(dressUpMenu);
    }
    
    void PopUpCreation()
    {
    }
}
/// <summary>
/// Strips the selected character back to its starting look and clears the tracked clothing, makeup
/// and progress.
/// </summary>
public class ResetClothes : MonoBehaviour
{
    public void OnClick()
    {
        ClothesManager.instance.selectedCharacter.GetComponent<Character>().RestartClothes();

        // Every clothing and makeup slot is nulled. SaveGame then writes these slots as "0-none",
        // and CharacterSelection reads that as undressed.
        for (int i = 0; i < ClothesManager.currentItems.Length; i++)
        {
            ClothesManager.currentItems[i] = null;
        }
        for (int i = 0; i < ClothesManager.currentMakeUp.Length; i++)
        {
            ClothesManager.currentMakeUp[i] = null;
        }

        // Makeup slots 2, 3 and 5 are refilled with defaults right after clearing, so
        // currentMakeUp needs at least six slots.
        ClothesManager.currentMakeUp[2] = ClothesManager.instance.defaultEyebrows;
        ClothesManager.currentMakeUp[3] = ClothesManager.instance.defaultEyelashes;
        ClothesManager.currentMakeUp[5] = ClothesManager.instance.defaultEyes;
        // Both the visible fill and the pending fill target go to 0. A save right after a reset
        // therefore earns 0 points in CheckProgress.
        ClothesManager.instance.progressBar.fillAmount = 0;
        ClothesManager.newFillAmountForProgressBar = 0;

    }
}
/// <summary>
/// Saves the outfit of the selected character, then updates level progress, possibly shows an
/// interstitial, and loads LoadingScene after the loading animation.
/// </summary>
public class SaveButton : MonoBehaviour
{
    public void SaveGame()
    {
        // For slots item A, empty and makeup empty, B, the result is
        // "typeA-spriteA,0-none,0-none,typeB-spriteB". Every item entry ends with a comma, so the
        // makeup entries follow directly, and the last entry has none.
        string tempString = string.Empty;

        // Cases 0 to 5 build the same string and differ only in which GlobalVariables field and
        // which CharacterN key receive it. Any other index saves nothing, but the progress update
        // and scene change still run.
        switch (GlobalVariables.selectedCharacterIndex)
        {
            case 0:

                for (int i = 0; i < ClothesManager.currentItems.Length; i++)
                {
                    if (ClothesManager.currentItems[i] != null)
                    {
                        // The sprite name goes into the save. CharacterSelection only checks the
                        // part before the first '-', so a sprite name containing '-' does not
                        // change that check.
                        tempString += ClothesManager.currentItems[i].itemType.ToString() + "-" + ClothesManager.currentItems[i].spriteForObject.name;
                    }
                    else
                    {
                        tempString += "0-none";
                    }

                    tempString += ",";
                }

                for (int i = 0; i < ClothesManager.currentMakeUp.Length; i++)
                {
                    if (ClothesManager.currentMakeUp[i] != null)
                    {
                        tempString += ClothesManager.currentMakeUp[i].itemType.ToString() + "-" + ClothesManager.currentMakeUp[i].spriteForObject.name;
                    }
                    else
                    {
                        tempString += "0-none";
                    }

                    if (i != ClothesManager.currentMakeUp.Length - 1)
                        tempString += ",";
                }

                GlobalVariables.levelCharacter0 = tempString;
                PlayerPrefs.SetString("Character0", tempString);
                break;

            case 1:

                for (int i = 0; i < ClothesManager.currentItems.Length; i++)
                {
                    if (ClothesManager.currentItems[i] != null)
                    {
                        tempString += ClothesManager.currentItems[i].itemType.ToString() + "-" + ClothesManager.currentItems[i].spriteForObject.name;
                    }
                    else
                    {
                        tempString += "0-none";
                    }

                    tempString += ",";
                }

                for (int i = 0; i < ClothesManager.currentMakeUp.Length; i++)
                {
                    if (ClothesManager.currentMakeUp[i] != null)
                    {
                        tempString += ClothesManager.currentMakeUp[i].itemType.ToString() + "-" + ClothesManager.currentMakeUp[i].spriteForObject.name;
                    }
                    else
                    {
                        tempString += "0-none";
                    }

                    if (i != ClothesManager.currentMakeUp.Length - 1)
                        tempString += ",";
                }

                GlobalVariables.levelCharacter1 = tempString;
                PlayerPrefs.SetString("Character1", tempString);
                break;

            case 2:

                for (int i = 0; i < ClothesManager.currentItems.Length; i++)
                {
                    if (ClothesManager.currentItems[i] != null)
                    {
                        tempString += ClothesManager.currentItems[i].itemType.ToString() + "-" + ClothesManager.currentItems[i].spriteForObject.name;
                    }
                    else
                    {
                        tempString += "0-none";
                    }

                    tempString += ",";
                }

                for (int i = 0; i < ClothesManager.currentMakeUp.Length; i++)
                {
                    if (ClothesManager.currentMakeUp[i] != null)
                    {
                        tempString += ClothesManager.currentMakeUp[i].itemType.ToString() + "-" + ClothesManager.currentMakeUp[i].spriteForObject.name;
                    }
                    else
                    {
                        tempString += "0-none";
                    }

                    if (i != ClothesManager.currentMakeUp.Length - 1)
                        tempString += ",";
                }

                GlobalVariables.levelCharacter2 = tempString;
                PlayerPrefs.SetString("Character2", tempString);
                break;

            case 3:

                for (int i = 0; i < ClothesManager.currentItems.Length; i++)
                {
                    if (ClothesManager.currentItems[i] != null)
                    {
                        tempString += ClothesManager.currentItems[i].itemType.ToString() + "-" + ClothesManager.currentItems[i].spriteForObject.name;
                    }
                    else
                    {
                        tempString += "0-none";
                    }

                    tempString += ",";
                }

                for (int i = 0; i < ClothesManager.currentMakeUp.Length; i++)
                {
                    if (ClothesManager.currentMakeUp[i] != null)
                    {
                        tempString += ClothesManager.currentMakeUp[i].itemType.ToString() + "-" + ClothesManager.currentMakeUp[i].spriteForObject.name;
                    }
                    else
                    {
                        tempString += "0-none";
                    }

                    if (i != ClothesManager.currentMakeUp.Length - 1)
                        tempString += ",";
                }

                GlobalVariables.levelCharacter3 = tempString;
                PlayerPrefs.SetString("Character3", tempString);
                break;

            case 4:

                for (int i = 0; i < ClothesManager.currentItems.Length; i++)
                {
                    if (ClothesManager.currentItems[i] != null)
                    {
                        tempString += ClothesManager.currentItems[i].itemType.ToString() + "-" + ClothesManager.currentItems[i].spriteForObject.name;
                    }
                    else
                    {
                        tempString += "0-none";
                    }

                    tempString += ",";
                }

                for (int i = 0; i < ClothesManager.currentMakeUp.Length; i++)
                {
                    if (ClothesManager.currentMakeUp[i] != null)
                    {
                        tempString += ClothesManager.currentMakeUp[i].itemType.ToString() + "-" + ClothesManager.currentMakeUp[i].spriteForObject.name;
                    }
                    else
                    {
                        tempString += "0-none";
                    }

                    if (i != ClothesManager.currentMakeUp.Length - 1)
                        tempString += ",";
                }

                GlobalVariables.levelCharacter4 = tempString;
                PlayerPrefs.SetString("Character4", tempString);
                break;

            case 5:

                for (int i = 0; i < ClothesManager.currentItems.Length; i++)
                {
                    if (ClothesManager.currentItems[i] != null)
                    {
                        tempString += ClothesManager.currentItems[i].itemType.ToString() + "-" + ClothesManager.currentItems[i].spriteForObject.name;
                    }
                    else
                    {
                        tempString += "0-none";
                    }

                    tempString += ",";
                }

                for (int i = 0; i < ClothesManager.currentMakeUp.Length; i++)
                {
                    if (ClothesManager.currentMakeUp[i] != null)
                    {
                        tempString += ClothesManager.currentMakeUp[i].itemType.ToString() + "-" + ClothesManager.currentMakeUp[i].spriteForObject.name;
                    }
                    else
                    {
                        tempString += "0-none";
                    }

                    if (i != ClothesManager.currentMakeUp.Length - 1)
                        tempString += ",";
                }

                GlobalVariables.levelCharacter5 = tempString;
                PlayerPrefs.SetString("Character5", tempString);
                break;

            default:
                break;
        }



        // This runs after the outfit is stored and before the delayed scene load. It therefore
        // reads the progress bar fill of the round being saved.
        CheckProgress();


        // Interstitial 8 is requested unless RemoveAds equals 77, the same check
        // BackToChangeCharacter makes before requesting 6.
        if (PlayerPrefs.GetInt("RemoveAds") != 77)
        {
            ZenvirixCMS.Instance.ShowInterstitial(8);
        }


        ClothesManager.instance.loadingAnimationHolder.SetActive(true);
        ClothesManager.instance.loadingAnimationHolder.GetComponent<Animator>().Play("LoadingGameplayArriving");

        SoundManager.Instance.Play_WonSound();

        StartCoroutine(ToCharacterSelectCoroutine());
    }

    IEnumerator ToCharacterSelectCoroutine()
    {
        yield return new WaitForSeconds(1.4f);
        Application.LoadLevel("LoadingScene");
    }

    /// <summary>
    /// Turns the bar fill into level points. The fill is rounded to two decimals and then divided
    /// by 1, 2, 3, 4 or 5 by level band. Progress over 1 rolls into the next level, and both values
    /// are saved.
    /// </summary>
    public void CheckProgress()
    {
        if (GlobalVariables.currentLevel < 2)
        {
            // Levels 0 and 1 use the fill as it is: a fill of 0.756 becomes 76 / 100 = 0.76
            // points.
            GlobalVariables.lastLevelPoints = Mathf.Round(ClothesManager.instance.progressBar.fillAmount * 100) / 100;
        }
        else if (GlobalVariables.currentLevel < 6)
        {
            // Level 3 with a fill of 0.756 gives 76 / 200 = 0.38. If progress was 0.8, it becomes
            // 1.18; levelProgressForGraphics keeps 1.18, stored progress wraps to 0.18, and the
            // level becomes 4.
            GlobalVariables.lastLevelPoints = Mathf.Round(ClothesManager.instance.progressBar.fillAmount * 100) / 200;
        }
        else if (GlobalVariables.currentLevel < 12)
        {
            GlobalVariables.lastLevelPoints = Mathf.Round(ClothesManager.instance.progressBar.fillAmount * 100) / 300;
        }
        else if (GlobalVariables.currentLevel < 20)
        {
            GlobalVariables.lastLevelPoints = Mathf.Round(ClothesManager.instance.progressBar.fillAmount * 100) / 400;
        }
        else
        {
            GlobalVariables.lastLevelPoints = Mathf.Round(ClothesManager.instance.progressBar.fillAmount * 100) / 500;
        }

        GlobalVariables.currentLevelProgress += GlobalVariables.lastLevelPoints;

        // Copied before the wrap below, so the graphics value can be 1 or more when a level was
        // just gained.
        GlobalVariables.levelProgressForGraphics = GlobalVariables.currentLevelProgress;
        // A single subtraction is enough here. Stored progress is below 1 before the add, and
        // points are at most 1, so the sum stays below 2.
        if (GlobalVariables.currentLevelProgress >= 1)
        {
            GlobalVariables.currentLevelProgress -= 1;
            GlobalVariables.currentLevel += 1;
        }

        // Written at once, so the new level and remainder are already stored when the delayed
        // scene load runs.
        PlayerPrefs.SetInt("CurrentLevel", GlobalVariables.currentLevel);
        PlayerPrefs.SetFloat("CurrentLevelProgress", GlobalVariables.currentLevelProgress);

    }
}
