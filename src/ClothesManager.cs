/*
 * Runs one dress-up round: it sizes the category scroll strip, sorts the scene's catalog items
 * into per-category lists, builds a random target outfit, and scores the outfit being worn against
 * that target. Awake must finish before Start, because Start's GetRandomCombinationOfClothes draws
 * from the lists Awake fills and writes into the static resultItems and resultCategories that
 * Awake allocates. The target is painted onto the selected character's mission figure and its
 * pause copy, and each target item and its category button get their Animator enabled.
 * CheckHowManuHits compares the static currentItems, which this class allocates and only reads,
 * against resultItems, then calls SetAppropriateAnimatorsOn to stop animating categories that
 * already match. Every frame, Update sets the scroll arrows and eases the progress bar toward the
 * static newFillAmountForProgressBar.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Most shared state is static and reassigned in Awake, so each load of the scene starts fresh and
/// other scripts can read it without a reference. The static instance field points at the live
/// component once Awake has ended.
/// </summary>
public class ClothesManager : MonoBehaviour
{
    /// <summary>
    /// Width of the scroll rect as read in Awake. SetRectScrollForRoot and
    /// SetRectScroolForInnerMenu restore this width, and Update's arrow test measures against it.
    /// </summary>
    public static float rectScrollRootSize = 0;
    /// <summary>
    /// Together with itemSize, this sets how much Awake trims from the root width to get
    /// rectScrollInnerSize. Both are ints, so the half-offset Awake computes from them uses integer
    /// division.
    /// </summary>
    public int spacing;
    public int itemSize;
    /// <summary>
    /// Awake walks this object's direct children, and each child must carry a CategoryHolder
    /// component. A child without one makes GetComponent return null, and reading isItemHolder then
    /// throws.
    /// </summary>
    public ScrollRect scrollRectObject;
    /// <summary>
    /// Local position of the scroll rect captured in Awake. Both scroll-layout methods move the
    /// rect back here.
    /// </summary>
    public static Vector3 rectScrollRootPosition;
    /// <summary>
    /// Root width minus two spacings and one item width, computed in Awake.
    /// </summary>
    public static float rectScrollInnerSize;
    /// <summary>
    /// Root position shifted right by half of the width that was trimmed for rectScrollInnerSize.
    /// </summary>
    public static Vector3 rectScrollInnerPosition;
    /// <summary>
    /// Must hold at least one sprite. With an empty array, Random.Range(0, 0) returns 0 and
    /// indexing element 0 throws.
    /// </summary>
    public Sprite[] backgroundsList;
    [HideInInspector]
    public int selectedBackground;
    /// <summary>
    /// Receives the sprite that SetRandomBackground picks.
    /// </summary>
    public SpriteRenderer backgroundObjectSprite;
    //popups
    public GameObject backToPreviousCategoryButton;
    /// <summary>
    /// Activated by GoToFinishPanel before the finish panel is shown.
    /// </summary>
    public GameObject finishButton;
    //clothes
    public List<CategoryItem> head,
                              glasses,
                              body1,
                              body2,
                              legs,
                              feet,
                              jewelry;
    //make up
    public List<CategoryItem> blush,
                              lipstick,
                              eyebrows,
                              eyelashes,
                              mascara,
                              eyes;
    //claim item
    public CategoryItem[] dailyRewardItems,
                          miniGameRewardItems;

    //characters
    public GameObject character0;
    /// <summary>
    /// character0 through character5 correspond to selectedCharacterIndex 0 through 5 in
    /// SetSelectedCharacterActive, and character0 also serves as the default for any other index.
    /// </summary>
    public GameObject character1;
    public GameObject character2;
    public GameObject character3;
    public GameObject character4;
    public GameObject character5;

    /// <summary>
    /// Indexed by GlobalVariables.selectedCharacterIndex, so it needs at least six entries. Awake
    /// destroys every entry except the selected one, and the mission outfit is painted onto the
    /// surviving figure.
    /// </summary>
    public GameObject[] missionCharacters;
    /// <summary>
    /// Awake trims this array to the selected index in the same way and moves the remaining figure
    /// to a fixed local position.
    /// </summary>
    public GameObject[] nakedMissionCharacters;
    /// <summary>
    /// Pause-screen copy of the mission figure. Every sprite written to missionCharacters is
    /// written here too, so the two always show the same target.
    /// </summary>
    public GameObject[] missionCharactersPause;
    /// <summary>
    /// Set by SetSelectedCharacterActive to whichever of character0 through character5 it
    /// activated.
    /// </summary>
    public GameObject selectedCharacter;

    //checking variables
    public static List<CategoryItem> resultItems;
    //hair, glasses, hat, body 1, body 2, dress, pants, skirt, shoes, jewel
    public static int[] resultCategories;

    /// <summary>
    /// Parallel to resultCategories: index i is the button for category i in the order hair,
    /// glasses, hat, body 1, body 2, dress, pants, skirt, shoes, jewel. Needs at least ten entries,
    /// because the loops here run over all ten flags.
    /// </summary>
    public GameObject[] categoriesGameobjects;

    //currently worn items and currently applied make up
    public static CategoryItem[] currentItems;
    /// <summary>
    /// Six makeup slots, allocated fresh in Awake.
    /// </summary>
    public static CategoryItem[] currentMakeUp;

    //icons mask use to hide icon when it's not in view
    public GameObject iconsMask;
    //camera object
    public GameObject characterCamera;
    //progress bar for tries
    public Image progressBar;
    /// <summary>
    /// Target fill amount for the progress bar. Update moves the visible fill toward it a fraction
    /// at a time instead of jumping.
    /// </summary>
    public static float newFillAmountForProgressBar;
    //arrows
    public RectTransform currentCategoryHolderRect;
    /// <summary>
    /// Update enables or disables this arrow every frame based on how far the category strip has
    /// scrolled.
    /// </summary>
    public Image leftArrow;
    public Image rightArrow;
    //default makeup
    public CategoryItem defaultEyebrows;
    public CategoryItem defaultEyelashes;
    public CategoryItem defaultEyes;
    //instance
    public static ClothesManager instance;

    //vacumes and showers
    public static bool vacumeOn = false;
    public static bool showerOn = false;
    /// <summary>
    /// Moved down to y -100 in Awake when the stored RemoveAds value is 77.
    /// </summary>
    public GameObject vacumeButton;
    public GameObject showerButton;

    //video ads
    public static CategoryItem videoRewarditem;
    public Image videoRewardImage;
    /// <summary>
    /// Must carry a MenuManager component. VideoUnavailable and GoToFinishPanel fetch it with
    /// GetComponent on each call.
    /// </summary>
    public GameObject menuManager;
    public GameObject videoRewardPopUp;
    public GameObject videoNotAvailablePopup;
    public GameObject pausePanel;
    public GameObject pauseButton;
    public GameObject levelFinishPanel;
    public GameObject categoryItemSelectPanel;
    public GameObject loadingAnimationHolder;
    /// <summary>
    /// Reset to 0 in Awake so a new round does not inherit a hit count from an earlier scene load.
    /// </summary>
    public static int lastNumberOfHits;
    public GameObject shopPopup;
    public GameObject tutorialHolder;
    public GameObject shadowObject;
    //screen shot back button
    public GameObject screenShotBackButton;
    public GameObject cameraShotBackButton;
    public GameObject switchCameraButton;

    /// <summary>
    /// Awake runs once per scene load. Because resultCategories, resultItems, currentItems and the
    /// scroll metrics are static, they would keep values from a previous round if they were not
    /// reassigned here.
    /// </summary>
    private void Awake()
    {
        // One flag per category in the order listed beside the field.
        // GetRandomCombinationOfClothes sets a flag to 1 for each category in the target, and 0
        // means the category is not part of the target.
        resultCategories = new int[10];
        rectScrollRootSize = scrollRectObject.GetComponent<RectTransform>().sizeDelta.x;
        rectScrollRootPosition = scrollRectObject.transform.localPosition;
        // Worked example: a root width of 800, spacing 20 and itemSize 100 give 800 - 40 - 100 =
        // 660.
        rectScrollInnerSize = rectScrollRootSize - 2 * spacing - itemSize;
        // (2 * spacing + itemSize) / 2 is integer arithmetic before conversion to float. With
        // spacing 20 and itemSize 105, the shift is 145 / 2 = 72, not 72.5.
        rectScrollInnerPosition = rectScrollRootPosition + new Vector3((2 * spacing + itemSize) / 2, 0, 0);

        // Both the bar and its target start at zero. If only one were reset, Update's lerp would
        // animate the bar from a stale value.
        progressBar.fillAmount = 0;
        newFillAmountForProgressBar = 0;

        lastNumberOfHits = 0;

        //deactivate rewards which are not claimed yet
        for (int i = GlobalVariables.currentDay; i < dailyRewardItems.Length; i++)
        {
            // Hides entries from index currentDay up to the end. With currentDay 3 and seven
            // items, indexes 3 to 6 are hidden and 0 to 2 stay visible. A currentDay at or above
            // the length hides nothing.
            dailyRewardItems[i].gameObject.SetActive(false);
        }
        //mini game rewards
        for (int i = GlobalVariables.currentMiniGameReward; i < miniGameRewardItems.Length; i++)
        {
            // Same rule for mini-game rewards, keyed on currentMiniGameReward. For example, a
            // value of 1 with four items hides indexes 1 to 3.
            miniGameRewardItems[i].gameObject.SetActive(false);
        }


        // Foreach over a Transform visits only direct children, in sibling order. Nested
        // grandchildren are reached only through the inner loops below.
        foreach (Transform holder in scrollRectObject.gameObject.transform)
        {
            //only for item holdres
            if (holder.gameObject.GetComponent<CategoryHolder>().isItemHolder == true)
            {
                // Holder names are matched exactly. A holder whose name matches no case is
                // skipped, so its items never enter any list and cannot be drawn for the target.
                switch (holder.gameObject.name)
                {
                    //head
                    case "Hat":
                        // The filter keeps only items active in the hierarchy with itemLockType
                        // other than 1. activeInHierarchy is also false when the holder or any
                        // ancestor is inactive, and reward items that sit under these holders and
                        // were hidden above are skipped here, which is why the hiding loops run
                        // first.
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                head.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;

                    // Hair items go into the same head list as hats. GetRandomCombinationOfClothes
                    // tells them apart by itemType: 1 paints the hat slot and 20 paints the hair
                    // slot.
                    case "Hair":
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                head.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;

                    //glasses
                    case "Glasses":
                        // The glasses list is the only source for the optional glasses category.
                        // SetAppropriateAnimatorsOn treats itemType 2 as glasses.
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                glasses.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;

                    //body 1
                    case "TShirt":
                        // TShirt, Shirt, Blouse and Dress all feed body1. The mission then
                        // branches on itemType: 8 goes to the dress slot and 3, 4 or 5 to the
                        // shirt slot.
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                body1.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;

                    case "Shirt":
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                body1.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;

                    case "Blouse":
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                body1.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;

                    // Dress items share body1 with tops, so a drawn body1 item is either a dress
                    // or a top, never both.
                    case "Dress":
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                body1.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;

                    //body 2
                    case "Vestcoat":
                        // Vestcoat and Jacket both feed body2. The animator check treats itemTypes
                        // 6 and 7 as body 2.
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                body2.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;

                    case "Jacket":
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                body2.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;

                    //pants
                    case "Pants":
                        // Pants and Skirt share the legs list. itemType 9 is painted as pants and
                        // 10 as a skirt.
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                legs.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;

                    case "Skirt":
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                legs.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;

                    //feet
                    case "Shoes":
                        // Shoes form the feet list, which is always drawn from. It must be
                        // non-empty, because the draw indexes it directly.
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                feet.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;

                    // The jewelry list needs at least three entries, because the non-premium
                    // branch of the mission reads jewelry[2] directly.
                    case "Jewelry":
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                jewelry.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;

                    //blush
                    case "Blush":
                        // The makeup lists are filled the same way. The mission built in
                        // GetRandomCombinationOfClothes draws only from the clothing lists.
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                blush.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;

                    //lipstick
                    case "Lipstick":
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                lipstick.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;

                    //eyebrows
                    case "Eyebrows":
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                eyebrows.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;

                    //eyelashes
                    case "Eyelashes":
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                eyelashes.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;

                    //mascara
                    case "Mascara":
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                mascara.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;

                    //eyes
                    case "Eyes":
                        foreach (Transform item in holder.gameObject.transform)
                        {
                            //add items only if it's not premium
                            if (item.gameObject.activeInHierarchy == true
                                && item.gameObject.GetComponent<CategoryItem>().itemLockType != 1)
                            {
                                eyes.Add(item.gameObject.GetComponent<CategoryItem>());
                            }
                        }
                        break;
                }
            }
        }

        // Fixed count of six, matching the six character fields. An index outside 0 to 5 matches
        // no iteration, so all six figures of each array are destroyed.
        for (int i = 0; i < 6; i++)
        {
            if (i != GlobalVariables.selectedCharacterIndex)
            {
                // Destroy takes effect at the end of the frame, so the array slots still hold live
                // objects until then. Afterward they compare equal to null, and only the selected
                // index stays usable.
                Destroy(missionCharacters[i]);
                Destroy(nakedMissionCharacters[i]);
                Destroy(missionCharactersPause[i]);
            }
            else
            {
                // Fixed local position for the surviving undressed figure. Unlike
                // SetSelectedCharacterActive, it does not vary with aspect ratio.
                nakedMissionCharacters[i].transform.localPosition = new Vector3(16f, 44f, 0f);
            }
        }


        // Fresh, empty target list for this round. GetRandomCombinationOfClothes only appends to
        // it, so it must be empty before the mission is built.
        resultItems = new List<CategoryItem>();

        // Eight worn-item slots. SetAppropriateAnimatorsOn reads slot 0 for hair or hat, 1 for
        // glasses, 3 for top or dress, 4 for body 2, 5 for pants or skirt, 6 for shoes and 7 for
        // jewelry. Empty slots stay null.
        currentItems = new CategoryItem[8];
        currentMakeUp = new CategoryItem[6];


        // Plays the named state on the loading holder's Animator directly, bypassing its
        // transitions.
        loadingAnimationHolder.GetComponent<Animator>().Play("LoadingGameplayDeparting");
        // PlayerPrefs.GetInt returns 0 for a missing key, so the tutorial stays until the stored
        // value is exactly 1.
        if (PlayerPrefs.GetInt("Tutorial") == 1)
        {
            Destroy(tutorialHolder);
        }

        // Only an exact stored value of 77 triggers the layout change. Any other value, including
        // a missing key read as 0, leaves the HUD where the scene placed it.
        if (PlayerPrefs.GetInt("RemoveAds") == 77)
        {
           
            // Lowers the progress bar's parent to y -100, keeping its x and z from localPosition.
            progressBar.transform.parent.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(progressBar.transform.parent.transform.localPosition.x, -100, progressBar.transform.parent.transform.localPosition.z);
            // The vacuum and shower buttons keep their anchored x and are dropped to y -100 in the
            // same way.
            vacumeButton.GetComponent<RectTransform>().anchoredPosition = new Vector3(vacumeButton.GetComponent<RectTransform>().anchoredPosition.x, -100, 0);
            showerButton.GetComponent<RectTransform>().anchoredPosition = new Vector3(showerButton.GetComponent<RectTransform>().anchoredPosition.x, -100, 0);

            pauseButton.GetComponent<RectTransform>().anchoredPosition = new Vector3(pauseButton.GetComponent<RectTransform>().anchoredPosition.x, -100, 0);
        }

        // Assigned as the last step, so other scripts should read instance from their Start
        // onward, not from their own Awake, since Unity does not order Awake calls between
        // objects.
        instance = this;
    }


    // Use this for initialization
    void Start()
    {

        // Start runs after every Awake in the scene, so the category lists are complete and
        // resultItems exists before the target outfit is drawn.
        GetNewMission();

        //scroll rect arrows
        leftArrow.enabled = false;
        // Update recomputes both arrows each frame, so disabling them here holds only until the
        // first Update.
        rightArrow.enabled = false;
    }

    public void VideoUnavailable()
    {
        // Goes through the static instance rather than this. Both refer to the same component once
        // Awake has run.
        menuManager.GetComponent<MenuManager>().ShowPopUpMenu(instance.videoNotAvailablePopup);
    }

    public void SetSelectedCharacterActive()
    {
        // Indexes 0 to 5 activate the matching character, and any other value falls through to
        // character0. Each case then applies the same aspect-based vertical offset.
        switch (GlobalVariables.selectedCharacterIndex)
        {
            case 0:
                character0.SetActive(true);
                selectedCharacter = character0;
                // Aspect is width divided by height. 768x1024 gives 0.75 and lands in this band (y
                // 108), 800x1280 gives 0.625 and lands in the next band (y 75), and 1080x1920
                // gives 0.5625 and falls to y 48.
                if (Camera.main.aspect > 0.73f && Camera.main.aspect < 0.77f)
                {
                    selectedCharacter.transform.localPosition = new Vector3(0f, 108f, 0f);
                }
                else if (Camera.main.aspect > 0.615f && Camera.main.aspect < 0.64f)
                {
                    selectedCharacter.transform.localPosition = new Vector3(0f, 75f, 0f);
                    
                }
                else
                    selectedCharacter.transform.localPosition = new Vector3(0f, 48f, 0f);

                break;

            case 1:
                character1.SetActive(true);
                selectedCharacter = character1;
                if (Camera.main.aspect > 0.73f && Camera.main.aspect < 0.77f)
                {
                    selectedCharacter.transform.localPosition = new Vector3(0f, 108f, 0f);
                }
                else if (Camera.main.aspect > 0.615f && Camera.main.aspect < 0.64f)
                {
                    selectedCharacter.transform.localPosition = new Vector3(0f, 75f, 0f);
                }
                else
                    selectedCharacter.transform.localPosition = new Vector3(0f, 48f, 0f);

                break;

            case 2:
                character2.SetActive(true);
                selectedCharacter = character2;
                if (Camera.main.aspect > 0.73f && Camera.main.aspect < 0.77f)
                {
                    selectedCharacter.transform.localPosition = new Vector3(0f, 108f, 0f);
                }
                else if (Camera.main.aspect > 0.615f && Camera.main.aspect < 0.64f)
                {
                    selectedCharacter.transform.localPosition = new Vector3(0f, 75f, 0f);
                }
                else
                    selectedCharacter.transform.localPosition = new Vector3(0f, 48f, 0f);

                break;

            case 3:
                character3.SetActive(true);
                selectedCharacter = character3;
                if (Camera.main.aspect > 0.73f && Camera.main.aspect < 0.77f)
                {
                    selectedCharacter.transform.localPosition = new Vector3(0f, 108f, 0f);
                }
                else if (Camera.main.aspect > 0.615f && Camera.main.aspect < 0.64f)
                {
                    selectedCharacter.transform.localPosition = new Vector3(0f, 75f, 0f);
                }
                else
                    selectedCharacter.transform.localPosition = new Vector3(0f, 48f, 0f);

                break;

            case 4:
                character4.SetActive(true);
                selectedCharacter = character4;
                if (Camera.main.aspect > 0.73f && Camera.main.aspect < 0.77f)
                {
                    selectedCharacter.transform.localPosition = new Vector3(0f, 108f, 0f);
                }
                else if (Camera.main.aspect > 0.615f && Camera.main.aspect < 0.64f)
                {
                    selectedCharacter.transform.localPosition = new Vector3(0f, 75f, 0f);
                }
                else
                    selectedCharacter.transform.localPosition = new Vector3(0f, 48f, 0f);

                break;

            case 5:
                character5.SetActive(true);
                selectedCharacter = character5;
                if (Camera.main.aspect > 0.73f && Camera.main.aspect < 0.77f)
                {
                    selectedCharacter.transform.localPosition = new Vector3(0f, 108f, 0f);
                }
                else if (Camera.main.aspect > 0.615f && Camera.main.aspect < 0.64f)
                {
                    selectedCharacter.transform.localPosition = new Vector3(0f, 75f, 0f);
                }
                else
                    selectedCharacter.transform.localPosition = new Vector3(0f, 48f, 0f);

                break;

            default:
                character0.SetActive(true);
                selectedCharacter = character0;
                if (Camera.main.aspect > 0.73f && Camera.main.aspect < 0.77f)
                {
                    selectedCharacter.transform.localPosition = new Vector3(0f, 108f, 0f);
                }
                else if (Camera.main.aspect > 0.615f && Camera.main.aspect < 0.64f)
                {
                    selectedCharacter.transform.localPosition = new Vector3(0f, 75f, 0f);
                }
                else
                    selectedCharacter.transform.localPosition = new Vector3(0f, 48f, 0f);

                break;
        }

        // The shadow bands end at 0.76 and start at 0.61, slightly different from the character
        // bands. An aspect outside both shadow bands leaves the shadow at its scene position,
        // because there is no else branch.
        shadowObject.SetActive(true);
        if (Camera.main.aspect > 0.73f && Camera.main.aspect < 0.76f)
        {
            shadowObject.transform.localPosition = new Vector3(27f, -270f, 0);
        }
        if (Camera.main.aspect > 0.61f && Camera.main.aspect < 0.64f)
        {
            shadowObject.transform.localPosition = new Vector3(27f, -308f, 0);
        }
    }

    //randomize background image
    public void SetRandomBackground()
    {
        // The integer overload of Random.Range excludes its upper bound, so the result is always a
        // valid index from 0 to Length - 1.
        int number = UnityEngine.Random.Range(0, backgroundsList.Length);
        selectedBackground = number;
        backgroundObjectSprite.sprite = backgroundsList[number];
    }

    //use this to set rect transform scrollable element to "root" state
    public void SetRectScrollForRoot()
    {
        // Screens with aspect strictly between 0.74 and 0.76 get a fixed 780 by 200 size. All
        // others get back the root width captured in Awake and keep their current height.
        if (Camera.main.aspect > 0.74f && Camera.main.aspect < 0.76f)
        {
            scrollRectObject.GetComponent<RectTransform>().sizeDelta = new Vector2(780f, 200f); ;
        }
        else
            scrollRectObject.GetComponent<RectTransform>().sizeDelta = new Vector2(rectScrollRootSize, scrollRectObject.GetComponent<RectTransform>().sizeDelta.y);

        // Moving the rect back to the captured root position undoes any offset applied by another
        // layout.
        scrollRectObject.transform.localPosition = rectScrollRootPosition;
        // The root layout has no parent category, so the back button is hidden.
        backToPreviousCategoryButton.SetActive(false);

        //scroll rect arrows
        leftArrow.enabled = false;
        rightArrow.enabled = false;
    }


    public void CheckCameraPermission()
    {
        // Any exception is caught and logged, including failures when the Android Java classes are
        // not available, so a failed call never interrupts the caller.
        try
        {
            // Gets the running activity through UnityPlayer.currentActivity and invokes its Java
            // method CheckCameraPermission. The using blocks release both JNI references when the
            // calls finish.
            using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    currentActivity.Call("CheckCameraPermission");
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android save image refrsh gallery!");
        }
    }

    public void SetRectScroolForInnerMenu()
    {
        // Uses the same aspect band and sizes as SetRectScrollForRoot. The two methods differ only
        // in the back-button and arrow state they leave behind.
        if (Camera.main.aspect > 0.74f && Camera.main.aspect < 0.76f)
        {
            scrollRectObject.GetComponent<RectTransform>().sizeDelta = new Vector2(780f, 200f); ;
        }
        else
            scrollRectObject.GetComponent<RectTransform>().sizeDelta = new Vector2(rectScrollRootSize, scrollRectObject.GetComponent<RectTransform>().sizeDelta.y);
        scrollRectObject.transform.localPosition = rectScrollRootPosition;
        // Inside a category the back button is shown, and the right arrow is enabled until Update
        // re-evaluates it on the next frame.
        backToPreviousCategoryButton.SetActive(true);
        rightArrow.enabled = true;
    }

    public void GetNewMission()
    {
        // Does not clear resultItems or resultCategories. A second call appends a new target onto
        // the old one, so both must be reset first, as Awake does.
        GetRandomCombinationOfClothes();
    }

    //mission
    //this is random combination of items
    public void GetRandomCombinationOfClothes()
    {
        // Becomes true when any drawn item has itemLockType 0. This decides whether the optional
        // jewelry pick is random or fixed at jewelry[2].
        bool premium = false;

        // Random.Range(0, 2) returns 0 or 1, so each optional category (head, glasses, body 2,
        // jewelry) joins the target about half the time.
        var includeOptional = UnityEngine.Random.Range(0, 2);
        int number = -1;
        if (includeOptional == 1)
        {
            // An empty head list makes Range return 0 and head[0] throw. The same applies to every
            // list drawn from here.
            number = UnityEngine.Random.Range(0, head.Count);
            // Only itemType 1 (hat) and 20 (hair) paint a slot and set a flag. A head item of any
            // other type still enters resultItems but marks no category.
            switch (head[number].itemType)
            {
                case 1:
                    // Each pick is written to both the mission figure and its pause copy.
                    // SetNativeSize then resizes each Image to the new sprite's pixel size, so
                    // differently sized sprites are not stretched.
                    missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().hat.GetComponent<Image>().sprite = head[number].spriteForObject;
                    missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().hat.GetComponent<Image>().sprite = head[number].spriteForObject;
                    missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().hat.GetComponent<Image>().SetNativeSize();
                    missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().hat.GetComponent<Image>().SetNativeSize();
                    // Flag index 2 is the hat category in resultCategories, and hair uses index 0.
                    resultCategories[2] = 1;
                    break;

                case 20:
                    missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().hair.GetComponent<Image>().sprite = head[number].spriteForObject;
                    missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().hair.GetComponent<Image>().sprite = head[number].spriteForObject;
                    missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().hair.GetComponent<Image>().SetNativeSize();
                    missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().hair.GetComponent<Image>().SetNativeSize();
                    resultCategories[0] = 1;
                    break;
            }
            // Enabling the catalog item's Animator starts its animation. SetAppropriateAnimatorsOn
            // switches it off once the item is worn in the right slot.
            head[number].gameObject.GetComponent<Animator>().enabled = true;
            resultItems.Add(head[number]);
            if (head[number].itemLockType == 0)
                premium = true;
        }

        includeOptional = UnityEngine.Random.Range(0, 2);
        if (includeOptional == 1)
        {
            number = UnityEngine.Random.Range(0, glasses.Count);
            missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().glasses.GetComponent<Image>().sprite = glasses[number].spriteForObject;
            missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().glasses.GetComponent<Image>().sprite = glasses[number].spriteForObject;
            missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().glasses.GetComponent<Image>().SetNativeSize();
            missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().glasses.GetComponent<Image>().SetNativeSize();
            resultCategories[1] = 1;
            glasses[number].gameObject.GetComponent<Animator>().enabled = true;
            resultItems.Add(glasses[number]);
            if (glasses[number].itemLockType == 0)
                premium = true;
        }

        // Body 1 is always part of the target, with no coin flip.
        number = UnityEngine.Random.Range(0, body1.Count);
        var dressChosen = false;
        // itemType 8 paints the dress slot and sets flag 5. Types 3, 4 and 5 all paint the shirt
        // slot and set flag 3. The picked item enters resultItems whatever its type.
        switch (body1[number].itemType)
        {
            case 8:
                missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().dress.GetComponent<Image>().sprite = body1[number].spriteForObject;
                missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().dress.GetComponent<Image>().sprite = body1[number].spriteForObject;
                missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().dress.GetComponent<Image>().SetNativeSize();
                missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().dress.GetComponent<Image>().SetNativeSize();
                // A dress sets dressChosen, which forces the legs pick below to be pants. This
                // way a skirt and a dress never appear together.
                dressChosen = true;
                resultCategories[5] = 1;
                break;

            case 3:
                missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().shirt.GetComponent<Image>().sprite = body1[number].spriteForObject;
                missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().shirt.GetComponent<Image>().sprite = body1[number].spriteForObject;
                missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().shirt.GetComponent<Image>().SetNativeSize();
                missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().shirt.GetComponent<Image>().SetNativeSize();
                resultCategories[3] = 1;
                break;

            case 4:
                missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().shirt.GetComponent<Image>().sprite = body1[number].spriteForObject;
                missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().shirt.GetComponent<Image>().sprite = body1[number].spriteForObject;
                missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().shirt.GetComponent<Image>().SetNativeSize();
                missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().shirt.GetComponent<Image>().SetNativeSize();
                resultCategories[3] = 1;
                break;

            case 5:
                missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().shirt.GetComponent<Image>().sprite = body1[number].spriteForObject;
                missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().shirt.GetComponent<Image>().sprite = body1[number].spriteForObject;
                missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().shirt.GetComponent<Image>().SetNativeSize();
                missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().shirt.GetComponent<Image>().SetNativeSize();
                resultCategories[3] = 1;
                break;
        }

        body1[number].gameObject.GetComponent<Animator>().enabled = true;
        resultItems.Add(body1[number]);
        if (body1[number].itemLockType == 0)
            premium = true;

        includeOptional = UnityEngine.Random.Range(0, 2);
        if (includeOptional == 1)
        {
            number = UnityEngine.Random.Range(0, body2.Count);
            missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().vestcoat.GetComponent<Image>().sprite = body2[number].spriteForObject;
            missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().vestcoat.GetComponent<Image>().sprite = body2[number].spriteForObject;
            missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().vestcoat.GetComponent<Image>().SetNativeSize();
            missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().vestcoat.GetComponent<Image>().SetNativeSize();
            resultCategories[4] = 1;
            body2[number].gameObject.GetComponent<Animator>().enabled = true;
            resultItems.Add(body2[number]);
            if (body2[number].itemLockType == 0)
                premium = true;
        }

        // Legs are always drawn. itemType 9 becomes pants (flag 6), and 10 becomes a skirt (flag
        // 7) unless a dress was picked. Any other type adds nothing to the target.
        number = UnityEngine.Random.Range(0, legs.Count);
        switch (legs[number].itemType)
        {
            case 9:
                missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().pants.GetComponent<Image>().sprite = legs[number].spriteForObject;
                missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().pants.GetComponent<Image>().sprite = legs[number].spriteForObject;
                missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().pants.GetComponent<Image>().SetNativeSize();
                missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().pants.GetComponent<Image>().SetNativeSize();
                resultCategories[6] = 1;
                legs[number].gameObject.GetComponent<Animator>().enabled = true;
                resultItems.Add(legs[number]);
                if (legs[number].itemLockType == 0)
                    premium = true;
                break;

            case 10:
                if (dressChosen == false)
                {
                    missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().skirt.GetComponent<Image>().sprite = legs[number].spriteForObject;
                    missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().skirt.GetComponent<Image>().sprite = legs[number].spriteForObject;
                    missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().skirt.GetComponent<Image>().SetNativeSize();
                    missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().skirt.GetComponent<Image>().SetNativeSize();
                    resultCategories[7] = 1;
                    legs[number].gameObject.GetComponent<Animator>().enabled = true;
                    resultItems.Add(legs[number]);
                    if (legs[number].itemLockType == 0)
                        premium = true;
                }
                else
                {
                    // Redraws until a type 9 item comes up. Example: legs = [pants A, skirt B,
                    // skirt C], the first draw gives B, and redraws continue until A. If legs
                    // holds no type 9 item, this loop never exits.
                    number = UnityEngine.Random.Range(0, legs.Count);
                    while (legs[number].itemType != 9)
                        number = UnityEngine.Random.Range(0, legs.Count);

                    missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().pants.GetComponent<Image>().sprite = legs[number].spriteForObject;
                    missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().pants.GetComponent<Image>().sprite = legs[number].spriteForObject;
                    missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().pants.GetComponent<Image>().SetNativeSize();
                    missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().pants.GetComponent<Image>().SetNativeSize();
                    resultCategories[6] = 1;
                    legs[number].gameObject.GetComponent<Animator>().enabled = true;
                    resultItems.Add(legs[number]);
                    if (legs[number].itemLockType == 0)
                        premium = true;
                }
                break;
        }

        // Shoes are always part of the target and set flag 8.
        number = UnityEngine.Random.Range(0, feet.Count);
        missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().shoes.GetComponent<Image>().sprite = feet[number].spriteForObject;
        missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().shoes.GetComponent<Image>().sprite = feet[number].spriteForObject;
        missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().shoes.GetComponent<Image>().SetNativeSize();
        missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().shoes.GetComponent<Image>().SetNativeSize();
        resultCategories[8] = 1;
        feet[number].gameObject.GetComponent<Animator>().enabled = true;
        resultItems.Add(feet[number]);
        if (feet[number].itemLockType == 0)
            premium = true;

        includeOptional = UnityEngine.Random.Range(0, 2);
        if (includeOptional == 1)
        {
            // When premium is true, any jewelry item may be drawn. Otherwise the item at index 2
            // is always used. Both branches set flag 9 and add the item to the target.
            if (premium == true)
            {
                number = UnityEngine.Random.Range(0, jewelry.Count);
                missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().jewel.GetComponent<Image>().sprite = jewelry[number].spriteForObject;
                missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().jewel.GetComponent<Image>().sprite = jewelry[number].spriteForObject;
                missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().jewel.GetComponent<Image>().SetNativeSize();
                missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().jewel.GetComponent<Image>().SetNativeSize();
                resultCategories[9] = 1;
                jewelry[number].gameObject.GetComponent<Animator>().enabled = true;
                resultItems.Add(jewelry[number]);
            }
            else
            {
                missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().jewel.GetComponent<Image>().sprite = jewelry[2].spriteForObject;
                missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().jewel.GetComponent<Image>().sprite = jewelry[2].spriteForObject;
                missionCharacters[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().jewel.GetComponent<Image>().SetNativeSize();
                missionCharactersPause[GlobalVariables.selectedCharacterIndex].GetComponent<Character>().jewel.GetComponent<Image>().SetNativeSize();
                resultCategories[9] = 1;
                jewelry[2].gameObject.GetComponent<Animator>().enabled = true;
                resultItems.Add(jewelry[2]);
            }
        }

        //animate every category that is part of the mission
        for (int i = 0; i < resultCategories.Length; i++)
        {
            // Every flagged category's button starts animating. Unflagged buttons keep whatever
            // Animator state the scene gave them.
            if (resultCategories[i] == 1)
                categoriesGameobjects[i].GetComponent<Animator>().enabled = true;
        }

    }

    //main feature
    public int CheckHowManuHits()
    {
        //result
        int numberOfHits = 0;
        // Counts worn slots whose item appears in resultItems. Example: the target holds hair A,
        // dress B, pants C and shoes D; the worn slots hold A at 0, B at 3 and E at 6, which gives
        // 2 hits. A null slot is not counted, since resultItems holds no nulls.
        for (int i = 0; i < currentItems.Length; i++)
        {
            if (resultItems.Contains(currentItems[i]))
            {
                numberOfHits++;
            }
        }

        // Called before returning, so every score check also refreshes which categories keep
        // animating. Callers cannot count hits without this side effect.
        SetAppropriateAnimatorsOn();

        return numberOfHits;
    }

    //set appropriate animators on
    //stop animating categories that are already correct
    public void SetAppropriateAnimatorsOn()
    {
        // For each flagged category, the test checks that the worn slot's item is in the target
        // and has the expected itemType. If so, the item's and button's Animators are stopped and
        // their scale reset to 1. Otherwise animation restarts on the first target item of that
        // type and on the button.
        for (int i = 0; i < resultCategories.Length; i++)
        {
            switch (i)
            {
                //hair
                case 0:
                    // The && order matters: Contains runs first, so a null slot fails there and
                    // itemType is never read from a null item.
                    if (resultCategories[i] == 1 && resultItems.Contains(currentItems[0]) && currentItems[0].itemType == 20)
                    {
                        currentItems[0].gameObject.GetComponent<Animator>().enabled = false;
                        // The scale is reset because stopping an Animator leaves the object at
                        // whatever scale its animation was showing in that frame.
                        currentItems[0].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                        categoriesGameobjects[i].GetComponent<Animator>().enabled = false;
                        categoriesGameobjects[i].transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                    else
                    {
                        if (resultCategories[i] == 1)
                        {
                            foreach (CategoryItem item in resultItems)
                            {
                                if (item.itemType == 20)
                                {
                                    item.gameObject.GetComponent<Animator>().enabled = true;
                                    categoriesGameobjects[i].GetComponent<Animator>().enabled = true;
                                    break;
                                }
                            }
                        }
                    }
                    break;

                //glasses
                case 1:
                    if (resultCategories[i] == 1 && resultItems.Contains(currentItems[1]) && currentItems[1].itemType == 2)
                    {
                        currentItems[1].gameObject.GetComponent<Animator>().enabled = false;
                        currentItems[1].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                        categoriesGameobjects[i].GetComponent<Animator>().enabled = false;
                        categoriesGameobjects[i].transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                    else
                    {
                        if (resultCategories[i] == 1)
                        {
                            foreach (CategoryItem item in resultItems)
                            {
                                if (item.itemType == 2)
                                {
                                    item.gameObject.GetComponent<Animator>().enabled = true;
                                    categoriesGameobjects[i].GetComponent<Animator>().enabled = true;
                                    break;
                                }
                            }
                        }
                    }
                    break;

                //hats
                case 2:
                    // Hat and hair both read slot 0, so which category counts as matched depends
                    // on the worn item's itemType (1 for hat, 20 for hair).
                    if (resultCategories[i] == 1 && resultItems.Contains(currentItems[0]) && currentItems[0].itemType == 1)
                    {
                        currentItems[0].gameObject.GetComponent<Animator>().enabled = false;
                        currentItems[0].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                        categoriesGameobjects[i].GetComponent<Animator>().enabled = false;
                        categoriesGameobjects[i].transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                    else
                    {
                        if (resultCategories[i] == 1)
                        {
                            foreach (CategoryItem item in resultItems)
                            {
                                if (item.itemType == 1)
                                {
                                    item.gameObject.GetComponent<Animator>().enabled = true;
                                    categoriesGameobjects[i].GetComponent<Animator>().enabled = true;
                                    break;
                                }
                            }
                        }
                    }
                    break;

                //body1
                case 3:
                    // Tops accept itemType 3, 4 or 5. If slot 3 holds a target item of another
                    // type, such as the target's dress, the inner else restarts the top animation
                    // instead.
                    if (resultCategories[i] == 1 && resultItems.Contains(currentItems[3]))
                    {
                        if (currentItems[3].itemType == 3 || currentItems[3].itemType == 4 || currentItems[3].itemType == 5)
                        {
                            currentItems[3].gameObject.GetComponent<Animator>().enabled = false;
                            currentItems[3].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                            categoriesGameobjects[i].GetComponent<Animator>().enabled = false;
                            categoriesGameobjects[i].transform.localScale = new Vector3(1f, 1f, 1f);
                        }
                        else
                        {
                            if (resultCategories[i] == 1)
                            {
                                foreach (CategoryItem item in resultItems)
                                {
                                    if (item.itemType == 4 || item.itemType == 3 || item.itemType == 5)
                                    {
                                        item.gameObject.GetComponent<Animator>().enabled = true;
                                        categoriesGameobjects[i].GetComponent<Animator>().enabled = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (resultCategories[i] == 1)
                        {
                            foreach (CategoryItem item in resultItems)
                            {
                                if (item.itemType == 4 || item.itemType == 3 || item.itemType == 5)
                                {
                                    item.gameObject.GetComponent<Animator>().enabled = true;
                                    categoriesGameobjects[i].GetComponent<Animator>().enabled = true;
                                    break;
                                }
                            }
                        }
                    }

                    break;

                //body2
                case 4:
                    // Body 2 has no itemType check: any target item found in slot 4 counts as
                    // matched.
                    if (resultCategories[i] == 1 && resultItems.Contains(currentItems[4]))
                    {
                        currentItems[4].gameObject.GetComponent<Animator>().enabled = false;
                        currentItems[4].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                        categoriesGameobjects[i].GetComponent<Animator>().enabled = false;
                        categoriesGameobjects[i].transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                    else
                    {
                        if (resultCategories[i] == 1)
                        {
                            foreach (CategoryItem item in resultItems)
                            {
                                if (item.itemType == 7 || item.itemType == 6)
                                {
                                    item.gameObject.GetComponent<Animator>().enabled = true;
                                    categoriesGameobjects[i].GetComponent<Animator>().enabled = true;
                                    break;
                                }
                            }
                        }
                    }

                    break;

                //dress
                case 5:
                    // The dress shares slot 3 with tops and is matched only by itemType 8, so a
                    // target top worn there never clears the dress flag.
                    if (resultCategories[i] == 1 && resultItems.Contains(currentItems[3]) && currentItems[3].itemType == 8)
                    {
                        currentItems[3].gameObject.GetComponent<Animator>().enabled = false;
                        currentItems[3].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                        categoriesGameobjects[i].GetComponent<Animator>().enabled = false;
                        categoriesGameobjects[i].transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                    else
                    {
                        if (resultCategories[i] == 1)
                        {
                            foreach (CategoryItem item in resultItems)
                            {
                                if (item.itemType == 8)
                                {
                                    item.gameObject.GetComponent<Animator>().enabled = true;
                                    categoriesGameobjects[i].GetComponent<Animator>().enabled = true;
                                    break;
                                }
                            }
                        }
                    }
                    break;

                //legs
                case 6:
                    // Pants and skirt share slot 5 and are told apart by itemType 9 or 10.
                    if (resultCategories[i] == 1 && resultItems.Contains(currentItems[5]) && currentItems[5].itemType == 9)
                    {
                        currentItems[5].gameObject.GetComponent<Animator>().enabled = false;
                        currentItems[5].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                        categoriesGameobjects[i].GetComponent<Animator>().enabled = false;
                        categoriesGameobjects[i].transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                    else
                    {
                        if (resultCategories[i] == 1)
                        {
                            foreach (CategoryItem item in resultItems)
                            {
                                if (item.itemType == 9)
                                {
                                    item.gameObject.GetComponent<Animator>().enabled = true;
                                    categoriesGameobjects[i].GetComponent<Animator>().enabled = true;
                                    break;
                                }
                            }
                        }
                    }

                    break;

                //skirt
                case 7:
                    if (resultCategories[i] == 1 && resultItems.Contains(currentItems[5]) && currentItems[5].itemType == 10)
                    {
                        currentItems[5].gameObject.GetComponent<Animator>().enabled = false;
                        currentItems[5].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                        categoriesGameobjects[i].GetComponent<Animator>().enabled = false;
                        categoriesGameobjects[i].transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                    else
                    {
                        if (resultCategories[i] == 1)
                        {
                            foreach (CategoryItem item in resultItems)
                            {
                                if (item.itemType == 10)
                                {
                                    item.gameObject.GetComponent<Animator>().enabled = true;
                                    categoriesGameobjects[i].GetComponent<Animator>().enabled = true;
                                    break;
                                }
                            }
                        }
                    }
                    break;

                //shoes
                case 8:
                    // Shoes are matched in slot 6 by itemType 11.
                    if (resultCategories[i] == 1 && resultItems.Contains(currentItems[6]) && currentItems[6].itemType == 11)
                    {
                        currentItems[6].gameObject.GetComponent<Animator>().enabled = false;
                        currentItems[6].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                        categoriesGameobjects[i].GetComponent<Animator>().enabled = false;
                        categoriesGameobjects[i].transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                    else
                    {
                        if (resultCategories[i] == 1)
                        {
                            foreach (CategoryItem item in resultItems)
                            {
                                if (item.itemType == 11)
                                {
                                    item.gameObject.GetComponent<Animator>().enabled = true;
                                    categoriesGameobjects[i].GetComponent<Animator>().enabled = true;
                                    break;
                                }
                            }
                        }
                    }
                    break;

                //jewel
                case 9:
                    // Jewelry is matched in slot 7 by itemType 12.
                    if (resultCategories[i] == 1 && resultItems.Contains(currentItems[7]) && currentItems[7].itemType == 12)
                    {
                        currentItems[7].gameObject.GetComponent<Animator>().enabled = false;
                        currentItems[7].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                        categoriesGameobjects[i].GetComponent<Animator>().enabled = false;
                        categoriesGameobjects[i].transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                    else
                    {
                        if (resultCategories[i] == 1)
                        {
                            foreach (CategoryItem item in resultItems)
                            {
                                if (item.itemType == 12)
                                {
                                    item.gameObject.GetComponent<Animator>().enabled = true;
                                    categoriesGameobjects[i].GetComponent<Animator>().enabled = true;
                                    break;
                                }
                            }
                        }
                    }
                    break;
            }
        }
    }


    //applied when it's game finished normally which means all categories are correct
    public void GameFinishedAllItemsCorrect()
    {
        // The coroutine runs on this component, so disabling or destroying its GameObject before
        // the wait ends stops the finish sequence.
        StartCoroutine(GoToFinishPanel());
    }

    IEnumerator GoToFinishPanel()
    {
        finishButton.SetActive(true);
        // WaitForSeconds uses scaled time, so the 1.2-second delay stretches with Time.timeScale
        // and never ends while timeScale is 0.
        yield return new WaitForSeconds(1.2f);
        // The finish button's own handler runs first, then the level finish panel is shown through
        // MenuManager.
        finishButton.GetComponent<FinishButton>().FinishButtonPressed();
        menuManager.GetComponent<MenuManager>().ShowMenu(instance.levelFinishPanel);
    }


    private void Update()
    {
        //setting arrows
        float scrollableHalfSize = (currentCategoryHolderRect.rect.width - rectScrollRootSize) / 2;
        
        // The half-width is how far the strip can scroll each way. A 1400-wide strip in an
        // 800-wide root gives 300, so the right arrow shows when x > -290 and the left arrow when
        // x < 290. At x = 0 both show, and at x = -300 only the left one does.
        if (currentCategoryHolderRect.anchoredPosition.x > -scrollableHalfSize + 10)
        {
            rightArrow.enabled = true;
        }
        else
            rightArrow.enabled = false;

        // If the strip is narrower than the root, the half-width goes negative. For example, -50
        // shows the right arrow only when x > 60 and the left only when x < -60, so at x = 0
        // neither shows.
        if (currentCategoryHolderRect.anchoredPosition.x < scrollableHalfSize - 10)
        {
            leftArrow.enabled = true;
        }
        else
            leftArrow.enabled = false;

        // Each frame moves the bar 5 * deltaTime of the remaining gap. At 60 fps that is about 8.3
        // percent per frame. Mathf.Lerp clamps t to 1, so a frame of 0.2 seconds or longer snaps
        // the bar straight to the target.
        progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, newFillAmountForProgressBar, 5 * Time.deltaTime);
    }
}
