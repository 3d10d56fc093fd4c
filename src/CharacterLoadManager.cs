/*
 * Drives a scene that shows six dressed characters and a level progress bar. On Awake it rebuilds
 * each character's outfit from the comma-separated "category-name" strings kept in
 * GlobalVariables. It also sets the level label and the bar from level progress, then starts a
 * coroutine that animates the bar, plays the level-up effects and schedules the reward popup when
 * the bar fills. Once petsDressedInCharacterSelect is 6, a delayed coroutine wipes all six outfits
 * in PlayerPrefs, in GlobalVariables and on screen, then opens the mini game popup or unlocks the
 * menu. The current menu's CanvasGroup is made non-interactable while these steps run and is
 * re-enabled by Invoke timers or by closing popups, so the order of those timed calls matters.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Every method treats character slots 0 to 5 the same way and dereferences all six, so each must
/// be assigned in the scene.
/// </summary>
public class CharacterLoadManager : MonoBehaviour
{
    /// <summary>
    /// Each character also needs a child named CharacterSelectionButton with a CharacterSelection
    /// component, and an AllCharacterSprites component on itself, for the clear step.
    /// </summary>
    public Character character0;
    public Character character1;
    public Character character2;
    public Character character3;
    public Character character4;
    public Character character5;

    public Image progressBar;
    public Text currentLevel;
    /// <summary>
    /// The target the coroutine raises progressBar.fillAmount to. SetProgress sets it to the new
    /// progress, or to 1 when a level boundary is crossed, and it is replaced by restFillAmount
    /// after the bar wraps.
    /// </summary>
    public float progresBarNewFillAmount;

    /// <summary>
    /// Must carry a MenuManager component. Its currentMenu's CanvasGroup is toggled to lock and
    /// unlock input, and its ShowPopUpMenu and ClosePopUpMenu open and close the two panels below.
    /// </summary>
    public GameObject menuManager;
    public GameObject miniGamePanel;
    public GameObject levelUnlockedItemPanel;

    public Image miniGameRewardImage;
    /// <summary>
    /// Indexed by GlobalVariables.currentMiniGameReward. Every use first checks Length - 1 &gt;=
    /// that index, so an index past the end means no reward sprite is set and no mini game popup is
    /// shown.
    /// </summary>
    public Sprite[] miniGameRewardSprites;

    public Image levelUnlockImage;
    /// <summary>
    /// Read at fixed indices 0 through 10 by CheckLevelAndShowLevelRewardMenu, one per unlock
    /// level, so it needs at least 11 entries.
    /// </summary>
    public Sprite[] levelUnlockSprites;

    /// <summary>
    /// True when SetProgress saw progress at or above 1 during this load. Awake resets it first and
    /// then uses it to delay or skip the clear step.
    /// </summary>
    public bool leveledUp;

    public GameObject loadingAnimationHolder;
    public GameObject tutorialHolder;

    /// <summary>
    /// The part of progress past a full bar, e.g. 0.3 for progress 1.3. It becomes the new target
    /// after the bar wraps to 0.
    /// </summary>
    public float restFillAmount;

    /// <summary>
    /// Static reference to the most recent instance, assigned near the end of Awake.
    /// </summary>
    public static CharacterLoadManager characterLoadManager;



    /// <summary>
    /// Expects one item as "category-name", e.g. "1-redHat". The part before '-' picks a sprite
    /// array and a character slot, and the part after is compared with Sprite.name in that array.
    /// The first match is assigned and the Image is resized to the sprite's native size. Category
    /// "0" is the empty marker written by the clear step and is skipped. Codes with no case and
    /// names with no match leave the slot unchanged.
    /// </summary>
    public void SetClothesForCaracter(string characterCothes, Character character)
    {
        if(characterCothes.Split('-')[0] != "0")
        {
            // Codes 3, 4 and 5 all fill the shirt slot, and 6 and 7 both fill the vestcoat slot,
            // so within one character's list the last such item wins that slot.
            switch (characterCothes.Split('-')[0])
            {
                case "1":
                    for (int i = 0; i < GlobalVariables.globalVariables.hat.Length; i++)
                    {
                        // Once a case is reached the item must contain a '-', because the name is
                        // read from index 1 of the split.
                        if (GlobalVariables.globalVariables.hat[i].name == characterCothes.Split('-')[1])
                        {
                            character.hat.GetComponent<Image>().sprite = GlobalVariables.globalVariables.hat[i];
                            character.hat.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
                case "2":
                    for (int i = 0; i < GlobalVariables.globalVariables.glasses.Length; i++)
                    {
                        if (GlobalVariables.globalVariables.glasses[i].name == characterCothes.Split('-')[1])
                        {
                            character.glasses.GetComponent<Image>().sprite = GlobalVariables.globalVariables.glasses[i];
                            character.glasses.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
                case "3":
                    for (int i = 0; i < GlobalVariables.globalVariables.tShirt.Length; i++)
                    {
                        if (GlobalVariables.globalVariables.tShirt[i].name == characterCothes.Split('-')[1])
                        {
                            character.shirt.GetComponent<Image>().sprite = GlobalVariables.globalVariables.tShirt[i];
                            character.shirt.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
                case "4":
                    for (int i = 0; i < GlobalVariables.globalVariables.shirt.Length; i++)
                    {
                        if (GlobalVariables.globalVariables.shirt[i].name == characterCothes.Split('-')[1])
                        {
                            character.shirt.GetComponent<Image>().sprite = GlobalVariables.globalVariables.shirt[i];
                            character.shirt.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
                case "5":
                    for (int i = 0; i < GlobalVariables.globalVariables.blouse.Length; i++)
                    {
                        if (GlobalVariables.globalVariables.blouse[i].name == characterCothes.Split('-')[1])
                        {
                            character.shirt.GetComponent<Image>().sprite = GlobalVariables.globalVariables.blouse[i];
                            character.shirt.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
                case "6":
                    for (int i = 0; i < GlobalVariables.globalVariables.vestcoat.Length; i++)
                    {
                        if (GlobalVariables.globalVariables.vestcoat[i].name == characterCothes.Split('-')[1])
                        {
                            character.vestcoat.GetComponent<Image>().sprite = GlobalVariables.globalVariables.vestcoat[i];
                            character.vestcoat.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
                case "7":
                    for (int i = 0; i < GlobalVariables.globalVariables.jacket.Length; i++)
                    {
                        if (GlobalVariables.globalVariables.jacket[i].name == characterCothes.Split('-')[1])
                        {
                            character.vestcoat.GetComponent<Image>().sprite = GlobalVariables.globalVariables.jacket[i];
                            character.vestcoat.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
                case "8":
                    for (int i = 0; i < GlobalVariables.globalVariables.dress.Length; i++)
                    {
                        if (GlobalVariables.globalVariables.dress[i].name == characterCothes.Split('-')[1])
                        {
                            character.dress.GetComponent<Image>().sprite = GlobalVariables.globalVariables.dress[i];
                            character.dress.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
                case "9":
                    for (int i = 0; i < GlobalVariables.globalVariables.pants.Length; i++)
                    {
                        if (GlobalVariables.globalVariables.pants[i].name == characterCothes.Split('-')[1])
                        {
                            character.pants.GetComponent<Image>().sprite = GlobalVariables.globalVariables.pants[i];
                            character.pants.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
                case "10":
                    for (int i = 0; i < GlobalVariables.globalVariables.skirt.Length; i++)
                    {
                        if (GlobalVariables.globalVariables.skirt[i].name == characterCothes.Split('-')[1])
                        {
                            character.skirt.GetComponent<Image>().sprite = GlobalVariables.globalVariables.skirt[i];
                            character.skirt.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
                case "11":
                    for (int i = 0; i < GlobalVariables.globalVariables.shoes.Length; i++)
                    {
                        if (GlobalVariables.globalVariables.shoes[i].name == characterCothes.Split('-')[1])
                        {
                            character.shoes.GetComponent<Image>().sprite = GlobalVariables.globalVariables.shoes[i];
                            character.shoes.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
                case "12":
                    for (int i = 0; i < GlobalVariables.globalVariables.jewels.Length; i++)
                    {
                        if (GlobalVariables.globalVariables.jewels[i].name == characterCothes.Split('-')[1])
                        {
                            character.jewel.GetComponent<Image>().sprite = GlobalVariables.globalVariables.jewels[i];
                            character.jewel.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
                // Codes 13 to 19 have no case here, so items with those codes change nothing.
                case "20":
                    for (int i = 0; i < GlobalVariables.globalVariables.hair.Length; i++)
                    {
                        if (GlobalVariables.globalVariables.hair[i].name == characterCothes.Split('-')[1])
                        {
                            character.hair.GetComponent<Image>().sprite = GlobalVariables.globalVariables.hair[i];
                            character.hair.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
                case "21":
                    for (int i = 0; i < GlobalVariables.globalVariables.blush.Length; i++)
                    {
                        if (GlobalVariables.globalVariables.blush[i].name == characterCothes.Split('-')[1])
                        {
                            character.blush.GetComponent<Image>().sprite = GlobalVariables.globalVariables.blush[i];
                            character.blush.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
                case "22":
                    for (int i = 0; i < GlobalVariables.globalVariables.lipstick.Length; i++)
                    {
                        if (GlobalVariables.globalVariables.lipstick[i].name == characterCothes.Split('-')[1])
                        {
                            character.lipstick.GetComponent<Image>().sprite = GlobalVariables.globalVariables.lipstick[i];
                            character.lipstick.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
                case "23":
                    // Paired features are stored as adjacent sprites: the item names the left
                    // sprite at index i and the right side takes i + 1, so a match at index 4
                    // gives sprites 4 and 5. Eyelashes, mascara and eyes use the same layout, and
                    // SetCharactersNaked uses pair 0 and 1.
                    for (int i = 0; i < GlobalVariables.globalVariables.eyebrows.Length; i++)
                    {
                        if (GlobalVariables.globalVariables.eyebrows[i].name == characterCothes.Split('-')[1])
                        {
                            character.eyebrowLeft.GetComponent<Image>().sprite = GlobalVariables.globalVariables.eyebrows[i];
                            character.eyebrowRight.GetComponent<Image>().sprite = GlobalVariables.globalVariables.eyebrows[i + 1];
                            character.eyebrowLeft.GetComponent<Image>().SetNativeSize();
                            character.eyebrowRight.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
                case "24":
                    for (int i = 0; i < GlobalVariables.globalVariables.eyelashes.Length; i++)
                    {
                        if (GlobalVariables.globalVariables.eyelashes[i].name == characterCothes.Split('-')[1])
                        {
                            character.eyeLashLeft.GetComponent<Image>().sprite = GlobalVariables.globalVariables.eyelashes[i];
                            character.eyeLashRight.GetComponent<Image>().sprite = GlobalVariables.globalVariables.eyelashes[i + 1];
                            character.eyeLashLeft.GetComponent<Image>().SetNativeSize();
                            character.eyeLashRight.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
                case "25":
                    for (int i = 0; i < GlobalVariables.globalVariables.mascara.Length; i++)
                    {
                        if (GlobalVariables.globalVariables.mascara[i].name == characterCothes.Split('-')[1])
                        {
                            character.mascaraLeft.GetComponent<Image>().sprite = GlobalVariables.globalVariables.mascara[i];
                            character.mascaraRight.GetComponent<Image>().sprite = GlobalVariables.globalVariables.mascara[i + 1];
                            character.mascaraLeft.GetComponent<Image>().SetNativeSize();
                            character.mascaraRight.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
                case "26":
                    for (int i = 0; i < GlobalVariables.globalVariables.eyes.Length; i++)
                    {
                        if (GlobalVariables.globalVariables.eyes[i].name == characterCothes.Split('-')[1])
                        {
                            character.leftEye.GetComponent<Image>().sprite = GlobalVariables.globalVariables.eyes[i];
                            character.rightEye.GetComponent<Image>().sprite = GlobalVariables.globalVariables.eyes[i + 1];
                            character.leftEye.GetComponent<Image>().SetNativeSize();
                            character.rightEye.GetComponent<Image>().SetNativeSize();
                            break;
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Resets one character's visuals. Fourteen clothing and makeup slots get the shared
    /// transparent sprite, while eyelashes, eyebrows and eyes go back to the first pair of their
    /// arrays. Image sizes are left as they were.
    /// </summary>
    public void SetCharactersNaked(Character c)
    {
        c.hat.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        c.blush.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        c.hair.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        c.shoes.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        c.skirt.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        c.pants.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        c.dress.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        c.vestcoat.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        c.shirt.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        c.glasses.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        c.jewel.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        c.lipstick.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        c.mascaraLeft.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        c.mascaraRight.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;

        // These features get a visible default rather than transparency, so the first two sprites
        // of each array act as the base look.
        c.eyeLashLeft.GetComponent<Image>().sprite = GlobalVariables.globalVariables.eyelashes[0];
        c.eyeLashRight.GetComponent<Image>().sprite = GlobalVariables.globalVariables.eyelashes[1];

        c.eyebrowLeft.GetComponent<Image>().sprite = GlobalVariables.globalVariables.eyebrows[0];
        c.eyebrowRight.GetComponent<Image>().sprite = GlobalVariables.globalVariables.eyebrows[1];

        c.leftEye.GetComponent<Image>().sprite = GlobalVariables.globalVariables.eyes[0];
        c.rightEye.GetComponent<Image>().sprite = GlobalVariables.globalVariables.eyes[1];
    }
    /// <summary>
    /// Turns GlobalVariables.levelProgressForGraphics into the bar's start and target. The start is
    /// progress minus lastLevelPoints: 0.6 and 0.2 give a start of 0.4, a target of 0.6 and the
    /// label "LVL" plus currentLevel. With 1.3 and 0.5 the bar starts at 0.8, the label shows
    /// currentLevel - 1, the target is 1 and restFillAmount is 0.3, so the coroutine can show the
    /// wrap into the new level.
    /// </summary>
    public void SetProgress()
    {
        progressBar.fillAmount = (GlobalVariables.levelProgressForGraphics - GlobalVariables.lastLevelPoints);

        // Progress of 1 or more means a level was gained in this update. Awake and
        // UpdateProgressBar read leveledUp afterwards.
        if(GlobalVariables.levelProgressForGraphics >= 1)
        {
            leveledUp = true;
            currentLevel.text = "LVL " + (GlobalVariables.currentLevel - 1).ToString();
            progresBarNewFillAmount = 1;
            restFillAmount = (GlobalVariables.levelProgressForGraphics - 1);
        }
        else
        {
            currentLevel.text = "LVL " + GlobalVariables.currentLevel.ToString();
            progresBarNewFillAmount = GlobalVariables.levelProgressForGraphics;
        }
    }

    /// <summary>
    /// Resets all six outfits after a one-second pause. Each character gets fourteen "0-none"
    /// items, the form SetClothesForCaracter skips. These are written both to PlayerPrefs keys
    /// Character0 to Character5 and to the matching GlobalVariables strings, so the saved and
    /// in-memory copies agree.
    /// </summary>
    public IEnumerator ClearAllCharacterClothesAndPlayGraphics()
    {
        yield return new WaitForSeconds(1f);
            
        PlayerPrefs.SetString("Character0", "0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none");
        GlobalVariables.levelCharacter0 = "0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none";
        PlayerPrefs.SetString("Character1", "0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none");
        GlobalVariables.levelCharacter1 = "0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none";
        PlayerPrefs.SetString("Character2", "0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none");
        GlobalVariables.levelCharacter2 = "0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none";
        PlayerPrefs.SetString("Character3", "0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none");
        GlobalVariables.levelCharacter3 = "0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none";
        PlayerPrefs.SetString("Character4", "0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none");
        GlobalVariables.levelCharacter4 = "0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none";
        PlayerPrefs.SetString("Character5", "0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none");
        GlobalVariables.levelCharacter5 = "0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none";

        // The on-screen reset follows the stored one: sprites are cleared, each selection button
        // is marked undressed, and colours are restored through AllCharacterSprites.
        SetCharactersNaked(character0);
        SetCharactersNaked(character1);
        SetCharactersNaked(character2);
        SetCharactersNaked(character3);
        SetCharactersNaked(character4);
        SetCharactersNaked(character5);

        character0.transform.Find("CharacterSelectionButton").GetComponent<CharacterSelection>().characterDressed = false;
        character1.transform.Find("CharacterSelectionButton").GetComponent<CharacterSelection>().characterDressed = false;
        character2.transform.Find("CharacterSelectionButton").GetComponent<CharacterSelection>().characterDressed = false;
        character3.transform.Find("CharacterSelectionButton").GetComponent<CharacterSelection>().characterDressed = false;
        character4.transform.Find("CharacterSelectionButton").GetComponent<CharacterSelection>().characterDressed = false;
        character5.transform.Find("CharacterSelectionButton").GetComponent<CharacterSelection>().characterDressed = false;

        character0.GetComponent<AllCharacterSprites>().ReturnCharactersColoursToNormal();
        character1.GetComponent<AllCharacterSprites>().ReturnCharactersColoursToNormal();
        character2.GetComponent<AllCharacterSprites>().ReturnCharactersColoursToNormal();
        character3.GetComponent<AllCharacterSprites>().ReturnCharactersColoursToNormal();
        character4.GetComponent<AllCharacterSprites>().ReturnCharactersColoursToNormal();
        character5.GetComponent<AllCharacterSprites>().ReturnCharactersColoursToNormal();

        // Zeroing the counter stops Awake, AwakeInvoker, CheckLevelAndShowLevelRewardMenu and
        // CloseLevelUnlockRewardMenu from starting this coroutine again. It also lets Update's
        // Escape handling go back home.
        GlobalVariables.petsDressedInCharacterSelect = 0;

        // The mini game popup opens only when a reward sprite exists for currentMiniGameReward;
        // otherwise input is restored at once. While the popup is open the menu stays locked, and
        // closing it with Escape through CloseAppropriatePopup unlocks it.
        if (miniGameRewardSprites.Length - 1 >= GlobalVariables.currentMiniGameReward)
        {
            menuManager.GetComponent<MenuManager>().ShowPopUpMenu(miniGamePanel);
        }
        else
        {
            SetCurrentMenuToBeInteractable();
        }

    }

    /// <summary>
    /// Rebuilds every character by passing each comma-separated item of
    /// GlobalVariables.levelCharacter0 to levelCharacter5 to SetClothesForCaracter. The loop runs
    /// over character0's item count and uses the same index for the other five, so every string
    /// needs at least that many items. The clear step writes fourteen to each.
    /// </summary>
    public void DressCharactersAcordingToPrefs()
    {
        string[] character0Items = GlobalVariables.levelCharacter0.Split(',');
        string[] character1Items = GlobalVariables.levelCharacter1.Split(',');
        string[] character2Items = GlobalVariables.levelCharacter2.Split(',');
        string[] character3Items = GlobalVariables.levelCharacter3.Split(',');
        string[] character4Items = GlobalVariables.levelCharacter4.Split(',');
        string[] character5Items = GlobalVariables.levelCharacter5.Split(',');

        for (int i = 0; i < character0Items.Length; i++)
        {
            SetClothesForCaracter(character0Items[i], character0);
            SetClothesForCaracter(character1Items[i], character1);
            SetClothesForCaracter(character2Items[i], character2);
            SetClothesForCaracter(character3Items[i], character3);
            SetClothesForCaracter(character4Items[i], character4);
            SetClothesForCaracter(character5Items[i], character5);
        }
    }

    /// <summary>
    /// Runs by Invoke three seconds after the bar wraps. Levels 1 to 5, 7, 9, 11, 14, 17 and 20
    /// each log a "LevelUp" event with the level as text, play the unlock sound and open the unlock
    /// popup. They use sprites 0 through 10 in that order, so level 9 shows levelUnlockSprites[6].
    /// On those levels the clear step waits until the popup is closed.
    /// </summary>
    public void CheckLevelAndShowLevelRewardMenu()
    {
        switch (GlobalVariables.currentLevel)
        {

            case 1:
                ZenvirixCMS.Instance.FlurryEvent("LevelUp", "Level", "1");
                SoundManager.Instance.Play_UnlockSound();
                levelUnlockImage.sprite = levelUnlockSprites[0];
                menuManager.GetComponent<MenuManager>().ShowPopUpMenu(levelUnlockedItemPanel);
            break;
            case 2:
                ZenvirixCMS.Instance.FlurryEvent("LevelUp", "Level", "2");
                SoundManager.Instance.Play_UnlockSound();
                levelUnlockImage.sprite = levelUnlockSprites[1];
                menuManager.GetComponent<MenuManager>().ShowPopUpMenu(levelUnlockedItemPanel);
            break;
            case 3:
                ZenvirixCMS.Instance.FlurryEvent("LevelUp", "Level", "3");
                SoundManager.Instance.Play_UnlockSound();
                levelUnlockImage.sprite = levelUnlockSprites[2];
                menuManager.GetComponent<MenuManager>().ShowPopUpMenu(levelUnlockedItemPanel);
            break;
            case 4:
                ZenvirixCMS.Instance.FlurryEvent("LevelUp", "Level", "4");
                SoundManager.Instance.Play_UnlockSound();
                levelUnlockImage.sprite = levelUnlockSprites[3];
                menuManager.GetComponent<MenuManager>().ShowPopUpMenu(levelUnlockedItemPanel);
            break;
            case 5:
                ZenvirixCMS.Instance.FlurryEvent("LevelUp", "Level", "5");
                SoundManager.Instance.Play_UnlockSound();
                levelUnlockImage.sprite = levelUnlockSprites[4];
                menuManager.GetComponent<MenuManager>().ShowPopUpMenu(levelUnlockedItemPanel);
            break;
            case 7:
                ZenvirixCMS.Instance.FlurryEvent("LevelUp", "Level", "7");
                SoundManager.Instance.Play_UnlockSound();
                levelUnlockImage.sprite = levelUnlockSprites[5];
                menuManager.GetComponent<MenuManager>().ShowPopUpMenu(levelUnlockedItemPanel);
            break;
            case 9:
                ZenvirixCMS.Instance.FlurryEvent("LevelUp", "Level", "9");
                SoundManager.Instance.Play_UnlockSound();
                levelUnlockImage.sprite = levelUnlockSprites[6];
                menuManager.GetComponent<MenuManager>().ShowPopUpMenu(levelUnlockedItemPanel);
            break;
            case 11:
                ZenvirixCMS.Instance.FlurryEvent("LevelUp", "Level", "11");
                SoundManager.Instance.Play_UnlockSound();
                levelUnlockImage.sprite = levelUnlockSprites[7];
                menuManager.GetComponent<MenuManager>().ShowPopUpMenu(levelUnlockedItemPanel);
            break;
            case 14:
                ZenvirixCMS.Instance.FlurryEvent("LevelUp", "Level", "14");
                SoundManager.Instance.Play_UnlockSound();
                levelUnlockImage.sprite = levelUnlockSprites[8];
                menuManager.GetComponent<MenuManager>().ShowPopUpMenu(levelUnlockedItemPanel);
            break;
            case 17:
                ZenvirixCMS.Instance.FlurryEvent("LevelUp", "Level", "17");
                SoundManager.Instance.Play_UnlockSound();
                levelUnlockImage.sprite = levelUnlockSprites[9];
                menuManager.GetComponent<MenuManager>().ShowPopUpMenu(levelUnlockedItemPanel);
            break;
            case 20:
                ZenvirixCMS.Instance.FlurryEvent("LevelUp", "Level", "20");
                SoundManager.Instance.Play_UnlockSound();
                levelUnlockImage.sprite = levelUnlockSprites[10];
                menuManager.GetComponent<MenuManager>().ShowPopUpMenu(levelUnlockedItemPanel);
            break;
            // Any other level shows no unlock popup, so the reward image and the clear step are
            // handled here.
            default :
                // Sets the reward image now so it is ready if the clear step opens the mini game
                // popup.
                if(miniGameRewardSprites.Length-1 >= GlobalVariables.currentMiniGameReward)
                {
                    miniGameRewardImage.sprite = miniGameRewardSprites[GlobalVariables.currentMiniGameReward];
                }
                // The menu is locked, and the SetCurrentMenuToBeInteractable call queued for 3.1 s
                // (0.1 s after this one) is cancelled. Input then stays off until the clear
                // coroutine restores it or opens the mini game popup.
                if (GlobalVariables.petsDressedInCharacterSelect == 6)
                {
                    menuManager.GetComponent<MenuManager>().currentMenu.GetComponent<CanvasGroup>().interactable = false;
                    CancelInvoke("SetCurrentMenuToBeInteractable");
                    StartCoroutine(ClearAllCharacterClothesAndPlayGraphics());
                }
            break;
        }
    }

    /// <summary>
    /// Runs after the unlock popup closes and starts the clear step only when the counter is 6.
    /// </summary>
    public void CloseLevelUnlockRewardMenu()
    {
        if (GlobalVariables.petsDressedInCharacterSelect == 6)
        {
            StartCoroutine(ClearAllCharacterClothesAndPlayGraphics());
        }
    }

    /// <summary>
    /// Delayed form of Awake's first branch, scheduled by Invoke after 0.5 s, or after 4 s
    /// following a level-up. It always refreshes the reward image. It starts the clear step only if
    /// no level was gained, because a level-up reaches the clear step through
    /// CheckLevelAndShowLevelRewardMenu or by closing the unlock popup.
    /// </summary>
    public void AwakeInvoker()
    {
        if (miniGameRewardSprites.Length - 1 >= GlobalVariables.currentMiniGameReward)
        {
            miniGameRewardImage.sprite = miniGameRewardSprites[GlobalVariables.currentMiniGameReward];
        }
        if (GlobalVariables.petsDressedInCharacterSelect == 6 && !leveledUp)
        {
            StartCoroutine(ClearAllCharacterClothesAndPlayGraphics());
        }
    }

    /// <summary>
    /// Order matters here. leveledUp is reset before SetProgress may set it, outfits are rebuilt
    /// before anything can clear them, and the bar coroutine starts with the targets SetProgress
    /// just stored.
    /// </summary>
    void Awake()
    {
        leveledUp = false;
        DressCharactersAcordingToPrefs();
        SetProgress();
        StartCoroutine(UpdateProgressBarCoroutine());

        // When lastLoadedLevel is not 4, the reward image and clear step are handled right away.
        // The clear step is skipped after a level-up, which takes the reward-menu path instead.
        if (GlobalVariables.lastLoadedLevel != 4)
        {
            if (miniGameRewardSprites.Length - 1 >= GlobalVariables.currentMiniGameReward)
            {
                miniGameRewardImage.sprite = miniGameRewardSprites[GlobalVariables.currentMiniGameReward];
            }
            if (GlobalVariables.petsDressedInCharacterSelect == 6 && !leveledUp)
            {
                menuManager.GetComponent<MenuManager>().currentMenu.GetComponent<CanvasGroup>().interactable = false;
                StartCoroutine(ClearAllCharacterClothesAndPlayGraphics());
            }
        }
        else
        {
            // When lastLoadedLevel is 4, the same work is delayed through AwakeInvoker: 0.5 s
            // normally, or 4 s after a level-up with the menu locked during the wait.
            if (!leveledUp)
            {
                Invoke("AwakeInvoker", 0.5f);
            }
            else if(leveledUp)
            {
                menuManager.GetComponent<MenuManager>().currentMenu.GetComponent<CanvasGroup>().interactable = false;
                Invoke("AwakeInvoker", 4f);
            }
        }

        // The same case also shows the loading animation holder and plays its
        // LoadingGameplayDeparting state.
        if(GlobalVariables.lastLoadedLevel == 4)
        {
            loadingAnimationHolder.SetActive(true);
            loadingAnimationHolder.GetComponent<Animator>().Play("LoadingGameplayDeparting");       
        }

        // A stored Tutorial value of 1 removes the tutorial object from this scene.
        if (PlayerPrefs.GetInt("Tutorial") == 1)
        {
            Destroy(tutorialHolder);
        }

        characterLoadManager = this;

        // When the stored RemoveAds value is 77, the progress bar's parent is moved to anchored
        // position (0, -100).
        if (PlayerPrefs.GetInt("RemoveAds") == 77)
        {
            progressBar.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -100, 0);
        }
    }

    /// <summary>
    /// Re-enables input on MenuManager's current menu. It is called directly and also by name
    /// through Invoke and CancelInvoke, so renaming it breaks those string calls.
    /// </summary>
    public void SetCurrentMenuToBeInteractable()
    {
        menuManager.GetComponent<MenuManager>().currentMenu.GetComponent<CanvasGroup>().interactable = true;
    }

    /// <summary>
    /// Raises the bar by 0.012 every 0.02 s until it reaches progresBarNewFillAmount; going from
    /// 0.4 to 0.6 takes 17 steps and ends at 0.604. When the bar reaches full (Image clamps
    /// fillAmount to 1), it wraps to 0, targets restFillAmount, shows the new level, plays the
    /// level-up sound and animation, and schedules the reward check at 3 s and the input unlock at
    /// 3.1 s. The loop then continues toward the remainder, or ends at once if the remainder is 0.
    /// </summary>
    IEnumerator UpdateProgressBarCoroutine()
    {
        while (progressBar.fillAmount < progresBarNewFillAmount)
        {
            progressBar.fillAmount += 0.012f;
            yield return new WaitForSeconds(0.02f);

            if (progressBar.fillAmount >= 1)
            {
                progressBar.fillAmount = 0;
                progresBarNewFillAmount = restFillAmount;
                currentLevel.text = "LVL " + GlobalVariables.currentLevel.ToString();
                SoundManager.Instance.Play_LevelUp();
                currentLevel.gameObject.transform.parent.GetComponent<Animator>().Play("LevelUp", 0, 0f);
                Invoke("SetCurrentMenuToBeInteractable", 3.1f);
                Invoke("CheckLevelAndShowLevelRewardMenu", 3f);
            }
        }
    }

    /// <summary>
    /// Frame-based easing toward the target: it uses Lerp with a factor of 5 × deltaTime and snaps
    /// to the target once within 0.06 of it. A wrap happens when the bar is within 0.07 of full and
    /// leveledUp is set, with the same effects and timers as the coroutine.
    /// </summary>
    void UpdateProgressBar()
    {
        if (progressBar.fillAmount < progresBarNewFillAmount - 0.06f)
        {
            progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, progresBarNewFillAmount, 5 * Time.deltaTime);

            if (progressBar.fillAmount + 0.07f >= 1 && leveledUp)
            {
                progressBar.fillAmount = 0;
                progresBarNewFillAmount = restFillAmount;
                currentLevel.text = "LVL " + GlobalVariables.currentLevel.ToString();
                SoundManager.Instance.Play_LevelUp();
                currentLevel.gameObject.transform.parent.GetComponent<Animator>().Play("LevelUp", 0, 0f);
                Invoke("SetCurrentMenuToBeInteractable", 3.1f);
                Invoke("CheckLevelAndShowLevelRewardMenu", 3f);
            }
        }
        else
        {
            progressBar.fillAmount = progresBarNewFillAmount;
        }
    }

    /// <summary>
    /// True while either popup is showing. Update uses it so that Escape closes a popup before
    /// doing anything else.
    /// </summary>
    bool PopupOpened()
    {
        if (miniGamePanel.activeInHierarchy) {
            return true;
        }
        if (levelUnlockedItemPanel.activeInHierarchy)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Closes one popup per call, checking the mini game popup first. Closing that popup restores
    /// input directly. Closing the unlock popup goes through CloseLevelUnlockRewardMenu instead,
    /// which may start the clear step.
    /// </summary>
    void CloseAppropriatePopup()
        {
            if (miniGamePanel.activeInHierarchy)
            {
                menuManager.GetComponent<MenuManager>().ClosePopUpMenu(miniGamePanel);
                SetCurrentMenuToBeInteractable();
                return;
            }
            if (levelUnlockedItemPanel.activeInHierarchy)
            {
                menuManager.GetComponent<MenuManager>().ClosePopUpMenu(levelUnlockedItemPanel);
                CloseLevelUnlockRewardMenu();
                return;
            }
        }

	// Update is called once per frame
	void Update ()
    {
        // Escape closes an open popup first; only with no popup open does it go on to the
        // back-home check.
        if (Input.GetKeyDown(KeyCode.Escape) && PopupOpened())
        {
            CloseAppropriatePopup();
        }
        else if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Going back home is blocked while the LevelUp state plays on the level label's parent
            // Animator, or while the counter is still 6 and the clear step is pending. It finds an
            // object named BackButton and calls BackToHome on its RetryButton component.
            if (!currentLevel.gameObject.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("LevelUp") && GlobalVariables.petsDressedInCharacterSelect != 6)
            {
                GameObject.Find("BackButton").GetComponent<RetryButton>().BackToHome();
            }
        }
    }
}
