/*
 * Drives one button in a dress-up menu: the button either opens a nested category panel or puts a
 * clothing or make-up sprite on the selected character, and it also shows the item's lock state.
 * Awake sets the button's own Image and runs CheckIfAvailable, which reads the shared level, video
 * and in-app arrays in GlobalVariables to clear or label the lock overlay on children 0 to 2.
 * OnClick branches on isItem. Category buttons push the current panel for the back button and show
 * forwardHolder. Item buttons write this component into the ClothesManager.currentItems or
 * currentMakeUp slots and update the character's Image, collider and Animator. After a change,
 * SetProgressBar maps the CheckHowManuHits value against resultItems.Count to a fill fraction,
 * picks a sound and, on a full match, starts the finish flow through ClothesManager.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One menu entry, either a category button (isItem false) or a wearable item (isItem true). All
/// outfit state lives in ClothesManager's static arrays and singleton, so several of these
/// components read and overwrite the same slots. The prefab must have an Image on itself and, for
/// lock display, an Image at child 0, an Image at child 1 and a Text at child 2.
/// </summary>
public class CategoryItem : MonoBehaviour
{
	/// <summary>
	/// When not empty, Awake copies this into the GameObject's name.
	/// </summary>
	public string           categoryItemName;
	/// <summary>
	/// Sprite that Awake puts on the button's own Image.
	/// </summary>
	public Sprite           categoryItemSprite;
	/// <summary>
	/// Sprite placed on the character's matching part. The removal check also compares the part's
	/// current sprite against this exact reference.
	/// </summary>
	public Sprite 			spriteForObject;
	/// <summary>
	/// Second sprite for paired parts: right eyebrow, right eyelash, right mascara and right eye.
	/// The single-part item types ignore it.
	/// </summary>
	public Sprite 			spriteForObject2;
	/// <summary>
	/// Panel shown when a category button is clicked. When it is null, the click only runs the tag,
	/// finish-button and sound logic.
	/// </summary>
	public GameObject       forwardHolder;
	/// <summary>
	/// Selects the OnClick branch: false means navigate between categories, true means equip or
	/// unlock this item.
	/// </summary>
	public bool             isItem;
	/// <summary>
	/// Which character part the item targets: 1 to 12 are clothing and 20 to 26 are hair and
	/// make-up. The default of -1 matches no case, so a click then changes nothing on the
	/// character.
	/// </summary>
	public int 				itemType = -1;
	/// <summary>
	/// 0 is unlocked, 1 is level-locked, 2 is video-locked and 3 is in-app-locked. CheckIfAvailable
	/// can rewrite this to 0, and OnClick equips the item only while the value is 0.
	/// </summary>
	public int 				itemLockType = -1;
	/// <summary>
	/// For lock type 1 this is the level to reach. For types 2 and 3 it is the index into
	/// GlobalVariables.lockTypeVideo or lockTypeInapp, so it must be a valid index there before
	/// CheckIfAvailable or OnClick runs.
	/// </summary>
	public int 				lockIndex = -1;

	/// <summary>
	/// Refreshes the lock overlay and may promote the item to unlocked. Each case that unlocks sets
	/// itemLockType to 0, hides the Images at children 0 and 1 and empties the Text at child 2. The
	/// later OnClick checks depend on that field change, not on the visuals. Any other lock value
	/// leaves everything unchanged.
	/// </summary>
	public void CheckIfAvailable()
	{
		switch (itemLockType) 
		{
		// Already unlocked: clear the whole overlay so no lock icon or label remains.
		case 0:
			//Clear Image
			transform.GetChild (0).GetComponent<Image> ().enabled = false;
			transform.GetChild (1).GetComponent<Image> ().enabled = false;
			transform.GetChild (2).GetComponent<Text> ().text = string.Empty;
			break;
		case 1:
			// Level lock opens once the shared current level reaches lockIndex. With lockIndex 5,
			// level 5 unlocks the item, while level 4 keeps it locked and shows the label "LVL5".
			if (GlobalVariables.currentLevel >= lockIndex)
			{
				itemLockType = 0;
				//Clear Image
				transform.GetChild (0).GetComponent<Image> ().enabled = false;
				transform.GetChild (1).GetComponent<Image> ().enabled = false;
				transform.GetChild (2).GetComponent<Text> ().text = string.Empty;
			} 
			else 
			{
				// Locked by level: only the label changes, and the lock images at children 0 and 1
				// stay visible.
				transform.GetChild (2).GetComponent<Text> ().text = "LVL" + lockIndex.ToString ();
			}
			break;
		case 2:
			// Video lock opens when the shared video array entry at lockIndex equals a fixed
			// string. Otherwise the label reads "FREE" and both overlay images stay on.
			if (GlobalVariables.lockTypeVideo [lockIndex] == "80") 
			{
				itemLockType = 0;
				//Clear Image
				transform.GetChild (0).GetComponent<Image> ().enabled = false;
				transform.GetChild (1).GetComponent<Image> ().enabled = false;
				transform.GetChild (2).GetComponent<Text> ().text = string.Empty;
			} 
			else 
			{
				transform.GetChild (2).GetComponent<Text>().text = "FREE";
			}
			break;
		case 3:
			// In-app lock opens when the shared in-app array entry at lockIndex equals a fixed
			// string. While it stays locked, the image at child 1 is still hidden and the label
			// emptied, so only the image at child 0 marks the lock.
			if (GlobalVariables.lockTypeInapp[lockIndex] == "78") 
			{
				itemLockType = 0;
				//Clear Image
				transform.GetChild (0).GetComponent<Image> ().enabled = false;
				transform.GetChild (1).GetComponent<Image> ().enabled = false;
				transform.GetChild (2).GetComponent<Text> ().text = string.Empty;
			} 
			else 
			{
				//Clear Dimond Image
				transform.GetChild (1).GetComponent<Image> ().enabled = false;
				transform.GetChild (2).GetComponent<Text> ().text = string.Empty;
			}
			break;
		// Unknown lock types, including the default -1, leave the overlay as the prefab set it.
		default:
			break;
		}
	}

    /// <summary>
    /// Runs once when the object is created, so changes to GlobalVariables after that are shown
    /// only if CheckIfAvailable is called again.
    /// </summary>
    void Awake()
    {
        // The button's own Image shows categoryItemSprite. The lock overlay lives on the children,
        // not here.
        GetComponent<Image>().sprite = categoryItemSprite;

		// Lock state is resolved before the first click, so OnClick sees itemLockType already
		// promoted to 0 for items that qualify.
		CheckIfAvailable ();

        // An empty name keeps the GameObject's name from the scene.
        if (categoryItemName != string.Empty)
        {
            name = categoryItemName;
        }

    }

    /// <summary>
    /// Entry point for the button click. Category buttons navigate and switch the make-up or
    /// dress-up mode. Item buttons equip or remove a part, start a video reward, or open the shop,
    /// depending on itemLockType and on whether CheckHowManuHits already equals resultItems.Count.
    /// </summary>
    public void OnClick()
    {
        // Category branch: nothing here touches currentItems or currentMakeUp.
        if(!isItem)
        {
            // Navigation order: push the parent panel onto the back button's history, show and
            // reposition forwardHolder, hide the parent, then record forwardHolder as the current
            // holder. The back button restores from that list, so skipping the Add would leave it
            // with no panel to return to.
            if (forwardHolder != null)
            {
                // The parent of this button is the visible panel, so the panel itself goes into
                // previousCategoryHolder, not this button.
                ClothesManager.instance.backToPreviousCategoryButton.GetComponent<BackToPreviousCategory>().previousCategoryHolder.Add(transform.parent.gameObject);
                // The target panel's scroll setup runs while the panel is still inactive, just
                // before it is shown.
                forwardHolder.GetComponent<CategoryHolder>().SetScrollRect();
                forwardHolder.SetActive(true);
                // Hiding the parent also hides this button, so any code after this line that
                // relies on this object being active would not see it.
                transform.parent.gameObject.SetActive(false);
                ClothesManager.instance.SetRectScroolForInnerMenu();
                // Resets the target panel to its stored start position, so it does not keep the
                // scroll offset from its last visit.
                forwardHolder.transform.localPosition = forwardHolder.GetComponent<CategoryHolder>().holderStartPosition;
                // Both the back button and ClothesManager are told the new current panel. Changing
                // only one would leave them pointing at different holders.
                ClothesManager.instance.backToPreviousCategoryButton.GetComponent<BackToPreviousCategory>().currentCategoryHolder = forwardHolder;
                ClothesManager.instance.currentCategoryHolderRect = forwardHolder.GetComponent<RectTransform>();
            }

            // The GameObject tag selects the mode. Tags other than MakeUp and DressUp skip the
            // animation, button swap and collider changes.
            if (gameObject.tag == "MakeUp")
            {
                // The MakeUp trigger fires only when the character's parent has an x scale of 1.1
                // or less. At a larger scale, the mode still switches but the animation trigger is
                // not set.
                if (ClothesManager.instance.selectedCharacter.transform.parent.transform.localScale.x <= 1.1f)
                {
                    ClothesManager.instance.selectedCharacter.transform.parent.GetComponent<Animator>().SetTrigger("MakeUp");
                }
                // In make-up mode the shower button is shown and the vacuum button hidden. DressUp
                // reverses the pair.
                ClothesManager.instance.showerButton.SetActive(true);
                ClothesManager.instance.vacumeButton.SetActive(false);
                // A hat or glasses counts as worn when its sprite differs from the shared
                // transparent sprite. Its collider is then turned off in make-up mode and back on
                // in dress-up mode, and empty slots are left as they are.
                if (ClothesManager.instance.selectedCharacter.GetComponent<Character>().hat.GetComponent<Image>().sprite != GlobalVariables.globalVariables.transparentSprite)
                {
                    ClothesManager.instance.selectedCharacter.GetComponent<Character>().hatCollider.GetComponent<Collider2D>().enabled = false;
                }
                if (ClothesManager.instance.selectedCharacter.GetComponent<Character>().glasses.GetComponent<Image>().sprite != GlobalVariables.globalVariables.transparentSprite)
                {
                    ClothesManager.instance.selectedCharacter.GetComponent<Character>().glassesCollider.GetComponent<Collider2D>().enabled = false;
                }
            }
            else if (gameObject.tag == "DressUp")
            {
                // The DressUp trigger fires only when the parent's x scale is above 1.7, the
                // opposite threshold to make-up mode.
                if (ClothesManager.instance.selectedCharacter.transform.parent.transform.localScale.x > 1.7f)
                {
                    ClothesManager.instance.selectedCharacter.transform.parent.GetComponent<Animator>().SetTrigger("DressUp");
                }
                ClothesManager.instance.showerButton.SetActive(false);
                ClothesManager.instance.vacumeButton.SetActive(true);
                if (ClothesManager.instance.selectedCharacter.GetComponent<Character>().hat.GetComponent<Image>().sprite != GlobalVariables.globalVariables.transparentSprite)
                {
                    ClothesManager.instance.selectedCharacter.GetComponent<Character>().hatCollider.GetComponent<Collider2D>().enabled = true;
                }
                if (ClothesManager.instance.selectedCharacter.GetComponent<Character>().glasses.GetComponent<Image>().sprite != GlobalVariables.globalVariables.transparentSprite)
                {
                    ClothesManager.instance.selectedCharacter.GetComponent<Character>().glassesCollider.GetComponent<Collider2D>().enabled = true;
                }
            }

            // Keeps the finish button in step with the match count. It is hidden when shown while
            // CheckHowManuHits differs from resultItems.Count, and shown when they are equal. When
            // it is already hidden and the counts differ, nothing changes.
            if(ClothesManager.instance.finishButton.activeInHierarchy && ClothesManager.instance.CheckHowManuHits() != ClothesManager.resultItems.Count)
            {
                ClothesManager.instance.finishButton.SetActive(false);
            }
            else if (ClothesManager.instance.CheckHowManuHits() == ClothesManager.resultItems.Count)
            {
                ClothesManager.instance.finishButton.SetActive(true);
            }

			// Category clicks always play the item-click sound here. Item clicks get their sound
			// from SetProgressBar instead.
			SoundManager.Instance.Play_ItemClicked ();
        }
        else
        {
			// Equip path: the item must be unlocked and the outfit must not yet match
			// resultItems.Count. Level-locked items (type 1) fall through every branch below, so
			// clicking them does nothing.
			if (itemLockType == 0 && ClothesManager.instance.CheckHowManuHits () != ClothesManager.resultItems.Count) 
			{
				// Snapshot taken before the outfit changes. SetProgressBar compares the new count
				// against it to choose between the plain click sound and the correct-item sound.
				ClothesManager.lastNumberOfHits = ClothesManager.instance.CheckHowManuHits ();

				// Each case acts as a toggle. If the target part already shows spriteForObject,
				// the part is cleared; otherwise this sprite is applied, resized, animated and
				// recorded in a slot. Parts that cannot be worn together clear each other on
				// equip: hat and hair, shirt and dress, pants and skirt.
				switch (itemType) {
				//Hat
				case 1:
					// Hat, slot 0. Slot 0 is shared with hair (type 20), so equipping either one
					// overwrites the other's entry.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hat.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hat.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hatCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentItems [0] = null;
					} else {
						// The sprite is assigned before SetNativeSize, so the Image resizes to the
						// new sprite's dimensions, not the old one's.
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hat.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hat.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hatCollider.GetComponent<BoxCollider2D> ().enabled = true;
						// Putting on a hat blanks the hair sprite. This branch does not change the
						// hair collider.
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hair.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
						// Restarts the ClothesOn state from time 0 on layer 0, so tapping another
						// hat replays the animation from the beginning.
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hat.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						// The slot holds this component, not the sprite, and the resultItems check
						// below tests the same reference.
						ClothesManager.currentItems [0] = this;
						// Child 0 of the part lights up only when this exact item is in
						// ClothesManager.resultItems. Otherwise it is switched off, so a marker
						// from a previous item does not stay visible.
						if (ClothesManager.resultItems.Contains (ClothesManager.currentItems [0])) {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hat.transform.GetChild (0).gameObject.SetActive (true);
						} else {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hat.transform.GetChild (0).gameObject.SetActive (false);
						};
					}
					break;
				//Glasses
				case 2:
					// Glasses, slot 1. Unlike hat or shirt, putting them on clears no other part.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().glasses.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().glasses.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().glassesCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentItems [1] = null;
					} else {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().glasses.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().glasses.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().glassesCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().glasses.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentItems [1] = this;
						if (ClothesManager.resultItems.Contains (ClothesManager.currentItems [1])) {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().glasses.transform.GetChild (0).gameObject.SetActive (true);
						} else {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().glasses.transform.GetChild (0).gameObject.SetActive (false);
						}
					}
					break;
				//Shirt
				case 3:
					// Shirt, slot 3. Types 3, 4 and 5 run identical code, and dress (type 8) also
					// writes slot 3, so only one upper-body garment is recorded at a time.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirtCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentItems [3] = null;
					} else {
						// A shirt replaces a dress: the dress sprite and collider are cleared
						// before the shirt is applied.
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().dress.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().dressCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirtCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentItems [3] = this;
						if (ClothesManager.resultItems.Contains (ClothesManager.currentItems [3])) {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.transform.GetChild (0).gameObject.SetActive (true);
						} else {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.transform.GetChild (0).gameObject.SetActive (false);
						};
					}
					break;

				//Shirt SingleEffect
				case 4:
					// Same behaviour as type 3. The items differ only in which sprite and list
					// entries reference them.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirtCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentItems [3] = null;
					} else {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().dress.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().dressCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirtCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentItems [3] = this;
						if (ClothesManager.resultItems.Contains (ClothesManager.currentItems [3])) {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.transform.GetChild (0).gameObject.SetActive (true);
						} else {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.transform.GetChild (0).gameObject.SetActive (false);
						};
					}
					break;
				//Shirt BigSingleEffect
				case 5:
					// Same behaviour as types 3 and 4, also stored in slot 3.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirtCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentItems [3] = null;
					} else {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().dress.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().dressCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirtCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentItems [3] = this;
						if (ClothesManager.resultItems.Contains (ClothesManager.currentItems [3])) {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.transform.GetChild (0).gameObject.SetActive (true);
						} else {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.transform.GetChild (0).gameObject.SetActive (false);
						};
					}
					break;
				//Shirt VestCoat
				case 6:
					// Vestcoat, slot 4, layered independently of shirt and dress. Types 6 and 7
					// share this code.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().vestcoat.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().vestcoat.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().vestcoatCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentItems [4] = null;
					} else {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().vestcoat.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().vestcoat.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().vestcoatCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().vestcoat.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentItems [4] = this;
						if (ClothesManager.resultItems.Contains (ClothesManager.currentItems [4])) {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().vestcoat.transform.GetChild (0).gameObject.SetActive (true);
						} else {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().vestcoat.transform.GetChild (0).gameObject.SetActive (false);
						};
					}
					break;
				//Shirt VestCoatSingleEffect
				case 7:
					// Same toggle as type 6, also stored in slot 4.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().vestcoat.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().vestcoat.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().vestcoatCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentItems [4] = null;
					} else {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().vestcoat.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().vestcoat.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().vestcoatCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().vestcoat.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentItems [4] = this;
						if (ClothesManager.resultItems.Contains (ClothesManager.currentItems [4])) {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().vestcoat.transform.GetChild (0).gameObject.SetActive (true);
						} else {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().vestcoat.transform.GetChild (0).gameObject.SetActive (false);
						};
					}
					break;
				//Dress
				case 8:
					// Dress, slot 3, the same slot as the shirt types, so a dress overwrites any
					// shirt entry.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().dress.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().dress.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().dressCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentItems [3] = null;
					} else {
						// The shirt sprite and collider are cleared first, mirroring how a shirt
						// clears the dress.
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirt.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shirtCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().dress.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().dress.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().dressCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().dress.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentItems [3] = this;
						if (ClothesManager.resultItems.Contains (ClothesManager.currentItems [3])) {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().dress.transform.GetChild (0).gameObject.SetActive (true);
						} else {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().dress.transform.GetChild (0).gameObject.SetActive (false);
						};
					}
					break;
				//Pants
				case 9:
					// Pants, slot 5, shared with skirt. Equipping pants clears the skirt first.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().pants.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().pants.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().pantsCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentItems [5] = null;
					} else {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().skirt.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().skirtCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().pants.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().pants.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().pantsCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().pants.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentItems [5] = this;
						if (ClothesManager.resultItems.Contains (ClothesManager.currentItems [5])) {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().pants.transform.GetChild (0).gameObject.SetActive (true);
						} else {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().pants.transform.GetChild (0).gameObject.SetActive (false);
						};
					}
					break;
				//Skirt
				case 10:
					// Skirt, slot 5. Here the pants are cleared after the skirt is applied, not
					// before, but the end state is the same.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().skirt.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().skirt.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().skirtCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentItems [5] = null;
					} else {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().skirt.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().skirt.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().skirtCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().pants.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().pantsCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().skirt.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentItems [5] = this;
						if (ClothesManager.resultItems.Contains (ClothesManager.currentItems [5])) {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().skirt.transform.GetChild (0).gameObject.SetActive (true);
						} else {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().skirt.transform.GetChild (0).gameObject.SetActive (false);
						};
					}
					break;
				//Shoes
				case 11:
					// Shoes, slot 6, with no exclusions against other parts.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shoes.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shoes.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shoesCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentItems [6] = null;
					} else {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shoes.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shoes.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shoesCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shoes.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentItems [6] = this;
						if (ClothesManager.resultItems.Contains (ClothesManager.currentItems [6])) {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shoes.transform.GetChild (0).gameObject.SetActive (true);
						} else {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().shoes.transform.GetChild (0).gameObject.SetActive (false);
						}
					}
					break;
				//Jewel
				case 12:
					// Jewel, slot 7, with no exclusions against other parts.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().jewel.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().jewel.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().jewelCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentItems [7] = null;
					} else {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().jewel.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().jewel.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().jewelCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().jewel.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentItems [7] = this;
						if (ClothesManager.resultItems.Contains (ClothesManager.currentItems [7])) {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().jewel.transform.GetChild (0).gameObject.SetActive (true);
						} else {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().jewel.transform.GetChild (0).gameObject.SetActive (false);
						};
					}
					break;

				//Free Hairs
				case 20:
					// Hair shares slot 0 with the hat. Removing hair nulls that slot even if the
					// entry was written by a hat item.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hair.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hair.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hairCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentItems [0] = null;
					} else {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hair.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hair.GetComponent<Image> ().SetNativeSize ();
						// Putting on hair blanks the hat sprite. This branch does not change the
						// hat collider.
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hat.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hairCollider.GetComponent<BoxCollider2D> ().enabled = true;
						// The hair Animator is enabled before Play, so the ClothesOn state can run
						// even when the Animator was turned off.
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hair.GetComponent<Animator> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hair.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentItems [0] = this;
						if (ClothesManager.resultItems.Contains (ClothesManager.currentItems [0])) {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hair.transform.GetChild (0).gameObject.SetActive (true);
						} else {
							ClothesManager.instance.selectedCharacter.GetComponent<Character> ().hair.transform.GetChild (0).gameObject.SetActive (false);
						};
					}
					break;

				//Blush
				case 21:
					// Blush, make-up slot 0. Make-up toggles do not show the child-0 marker that
					// clothing uses.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().blush.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().blush.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().blushCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentMakeUp [0] = null;
					} else {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().blush.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().blush.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().blushCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().blush.GetComponent<Animator> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().blush.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentMakeUp [0] = this;
					}
					break;
				//Lipstick
				case 22:
					// Lipstick, make-up slot 1. It has no collider or animation, only the sprite
					// changes.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().lipstick.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().lipstick.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.currentMakeUp [1] = null;
					} else {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().lipstick.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().lipstick.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.currentMakeUp [1] = this;
					}
					break;
				//Eyebrow
				case 23:
					// Eyebrows, make-up slot 2, checked only on the left sprite. Removing them
					// does not blank the parts but restores defaultEyebrows' left and right
					// sprites, and stores that default item in the slot instead of null.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowLeft.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowLeft.GetComponent<Image> ().sprite = ClothesManager.instance.defaultEyebrows.spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowRight.GetComponent<Image> ().sprite = ClothesManager.instance.defaultEyebrows.spriteForObject2;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowLeftCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentMakeUp [2] = ClothesManager.instance.defaultEyebrows;
					} else {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowLeft.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowRight.GetComponent<Image> ().sprite = spriteForObject2;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowLeft.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowRight.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowLeftCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowLeft.GetComponent<Animator> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowRight.GetComponent<Animator> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowLeft.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowRight.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentMakeUp [2] = this;
					}
					break;
				//Eyelash
				case 24:
					// Eyelashes, make-up slot 3. Like eyebrows, removal restores defaultEyelashes
					// and records the default item instead of null. Only the left eyelash collider
					// is toggled.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashLeft.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashLeft.GetComponent<Image> ().sprite = ClothesManager.instance.defaultEyelashes.spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashRight.GetComponent<Image> ().sprite = ClothesManager.instance.defaultEyelashes.spriteForObject2;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashLeftCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentMakeUp [3] = ClothesManager.instance.defaultEyelashes;
					} else {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashLeft.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashRight.GetComponent<Image> ().sprite = spriteForObject2;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashLeft.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashRight.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashLeftCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashLeft.GetComponent<Animator> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashRight.GetComponent<Animator> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashLeft.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashRight.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentMakeUp [3] = this;
					}
					break;
				//Mascara
				case 25:
					// Mascara, make-up slot 4. Removal blanks both sides to the transparent sprite
					// and nulls the slot. The left side uses spriteForObject and the right side
					// uses spriteForObject2.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().mascaraLeft.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().mascaraLeft.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().mascaraRight.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.currentMakeUp [4] = null;
					} else {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().mascaraLeft.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().mascaraRight.GetComponent<Image> ().sprite = spriteForObject2;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().mascaraLeft.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().mascaraRight.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.currentMakeUp [4] = this;
					}
					break;
				//Eyes
				case 26:
					// Eyes, make-up slot 5. Removal reverts both eyes to defaultEyes and stores
					// that default item, so this slot is not left null.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().leftEye.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().leftEye.GetComponent<Image> ().sprite = ClothesManager.instance.defaultEyes.spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().rightEye.GetComponent<Image> ().sprite = ClothesManager.instance.defaultEyes.spriteForObject2;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().leftEyeCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentMakeUp [5] = ClothesManager.instance.defaultEyes;
					} else {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().leftEye.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().rightEye.GetComponent<Image> ().sprite = spriteForObject2;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().leftEye.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().rightEye.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().leftEyeCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().leftEye.GetComponent<Animator> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().rightEye.GetComponent<Animator> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().leftEye.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().rightEye.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentMakeUp [5] = this;
					}
					break;
				// Types outside the listed cases change nothing, but SetProgressBar below still
				// runs and plays a sound.
				default:
					break;
				}
				// Runs after every unlocked item click on this path, including removals, so the
				// progress fill can drop as well as rise.
				SetProgressBar ();
			} 
			else if (itemLockType == 0 && ClothesManager.instance.CheckHowManuHits () == ClothesManager.resultItems.Count) 
			{
				// Once CheckHowManuHits equals resultItems.Count, only the make-up types 21 to 26
				// can still change. Clothing clicks do nothing here, and SetProgressBar is not
				// called, so no sound plays and the fill stays as it was.
				switch (itemType) 
				{
				//Blush
				case 21:
					// Same blush toggle as the equip path, kept so make-up can still be adjusted
					// after the outfit is complete.
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().blush.GetComponent<Image> ().sprite == spriteForObject) 
					{
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().blush.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().blushCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentMakeUp [0] = null;
					} 
					else 
					{
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().blush.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().blush.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().blushCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().blush.GetComponent<Animator> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().blush.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentMakeUp [0] = this;
					}
					break;
				//Lipstick
				case 22:
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().lipstick.GetComponent<Image> ().sprite == spriteForObject) 
					{
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().lipstick.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.currentMakeUp [1] = null;
					} 
					else 
					{
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().lipstick.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().lipstick.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.currentMakeUp [1] = this;
					}
					break;
				//Eyebrow
				case 23:
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowLeft.GetComponent<Image> ().sprite == spriteForObject) 
					{
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowLeft.GetComponent<Image> ().sprite = ClothesManager.instance.defaultEyebrows.spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowRight.GetComponent<Image> ().sprite = ClothesManager.instance.defaultEyebrows.spriteForObject2;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowLeftCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentMakeUp [2] = ClothesManager.instance.defaultEyebrows;
					} 
					else 
					{
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowLeft.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowRight.GetComponent<Image> ().sprite = spriteForObject2;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowLeft.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowRight.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowLeftCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowLeft.GetComponent<Animator> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowRight.GetComponent<Animator> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowLeft.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyebrowRight.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentMakeUp [2] = this;
					}
					break;
				//Eyelash
				case 24:
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashLeft.GetComponent<Image> ().sprite == spriteForObject) 
					{
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashLeft.GetComponent<Image> ().sprite = ClothesManager.instance.defaultEyelashes.spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashRight.GetComponent<Image> ().sprite = ClothesManager.instance.defaultEyelashes.spriteForObject2;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashLeftCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentMakeUp [3] = ClothesManager.instance.defaultEyelashes;
					} 
					else 
					{
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashLeft.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashRight.GetComponent<Image> ().sprite = spriteForObject2;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashLeft.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashRight.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashLeftCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashLeft.GetComponent<Animator> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashRight.GetComponent<Animator> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashLeft.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().eyeLashRight.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentMakeUp [3] = this;
					}
					break;
				//Mascara
				case 25:
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().mascaraLeft.GetComponent<Image> ().sprite == spriteForObject) 
					{
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().mascaraLeft.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().mascaraRight.GetComponent<Image> ().sprite = GlobalVariables.globalVariables.transparentSprite;
						ClothesManager.currentMakeUp [4] = null;
					} 
					else 
					{
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().mascaraLeft.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().mascaraRight.GetComponent<Image> ().sprite = spriteForObject2;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().mascaraLeft.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().mascaraRight.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.currentMakeUp [4] = this;
					}
					break;
				//Eyes
				case 26:
					if (ClothesManager.instance.selectedCharacter.GetComponent<Character> ().leftEye.GetComponent<Image> ().sprite == spriteForObject) {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().leftEye.GetComponent<Image> ().sprite = ClothesManager.instance.defaultEyes.spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().rightEye.GetComponent<Image> ().sprite = ClothesManager.instance.defaultEyes.spriteForObject2;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().leftEyeCollider.GetComponent<BoxCollider2D> ().enabled = false;
						ClothesManager.currentMakeUp [5] = ClothesManager.instance.defaultEyes;
					} else {
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().leftEye.GetComponent<Image> ().sprite = spriteForObject;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().rightEye.GetComponent<Image> ().sprite = spriteForObject2;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().leftEye.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().rightEye.GetComponent<Image> ().SetNativeSize ();
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().leftEyeCollider.GetComponent<BoxCollider2D> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().leftEye.GetComponent<Animator> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().rightEye.GetComponent<Animator> ().enabled = true;
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().leftEye.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.instance.selectedCharacter.GetComponent<Character> ().rightEye.GetComponent<Animator> ().Play ("ClothesOn", 0, 0);
						ClothesManager.currentMakeUp [5] = this;
					}
					break;
				default:
					break;
				}
			} 
			else if (itemLockType == 2) 
			{
				// Video-locked item: this component is stored as the pending reward target in a
				// static field, then availability is requested with argument 5. Whatever later
				// unlocks the item reads ClothesManager.videoRewarditem, so a second locked click
				// before the reward replaces the target.
				ClothesManager.videoRewarditem = this;
				// Availability is only queried here. Playing the video goes through
				// WatchVideoButtonClick.
				ZenvirixCMS.Instance.IsVideoRewardAvailable (5);
			}
			else if (itemLockType == 3) 
			{
				// In-app-locked item: opens the shop popup through the MenuManager, then refreshes
				// the shop prices.
				ClothesManager.instance.menuManager.GetComponent<MenuManager> ().ShowPopUpMenu (ClothesManager.instance.shopPopup);
				ShopManager.Instance.SetPricesInShop ();
			}
        }   
    }

	/// <summary>
	/// Asks for the rewarded video with the same argument 5 used in the availability check in
	/// OnClick.
	/// </summary>
	public void WatchVideoButtonClick()
	{
		ZenvirixCMS.Instance.ShowVideoReward (5);
	}

	/// <summary>
	/// Only forwards to WatchVideoButtonClick. The pending reward item must already have been set
	/// by OnClick.
	/// </summary>
	public void SetVideoRewardAndPlay()
	{
		WatchVideoButtonClick ();
	}

	/// <summary>
	/// Called by name through Invoke in SetProgressBar, so renaming it breaks the delayed call
	/// without any compile error.
	/// </summary>
	public void PlayProgressBarFullAnimation()
	{
		// Looks the bar up by GameObject name on every call. It needs an active object named
		// ProgressBar with an Animator, and restarts ProgressBarFull from time 0 on layer 0.
		GameObject.Find ("ProgressBar").GetComponent<Animator> ().Play ("ProgressBarFull", 0, 0);
	}

	/// <summary>
	/// Picks a feedback sound, then sets ClothesManager.newFillAmountForProgressBar to the fraction
	/// CheckHowManuHits / resultItems.Count, rounded to two decimals (for example 2 of 3 gives 0.66
	/// and 5 of 6 gives 0.82). When the two are equal, the full-bar animation and the finish call
	/// run instead. This code sets the target value and does not draw the bar.
	/// </summary>
	public void SetProgressBar()
	{
		// No click sound while either the vacuum or the shower flag is on.
		if(!ClothesManager.vacumeOn && !ClothesManager.showerOn)
		{
			// A count that did not rise past the snapshot taken in OnClick gives the plain click
			// sound. For example, a snapshot of 2 and a new count of 3 plays the correct-item
			// sound, while removing a correct item (3 to 2) plays the plain one.
			if(ClothesManager.lastNumberOfHits >= ClothesManager.instance.CheckHowManuHits())	
			{
				SoundManager.Instance.Play_ItemClicked ();
			}
			else
			{
				SoundManager.Instance.Play_CorrectElementSelected ();
			}
		}

		// The outer switch is the current count and the inner switch is resultItems.Count. Only
		// result counts from 2 to 7 and hit counts from 0 to 7 are handled. Any other pair hits a
		// default and leaves the fill value unchanged.
		switch (ClothesManager.instance.CheckHowManuHits())
        {
            // No matches always empties the bar, whatever the result count.
            case 0:
                ClothesManager.newFillAmountForProgressBar = 0.0f;
                break;
            case 1:
                // A single match out of N gives roughly 1/N. A result count of 1 is not listed, so
                // 1 of 1 changes nothing and does not trigger the finish.
                switch (ClothesManager.resultItems.Count)
                {
                    case 2:
                        ClothesManager.newFillAmountForProgressBar = 0.5f;
                        break;
                    case 3:
                        ClothesManager.newFillAmountForProgressBar = 0.33f;
                        break;
                    case 4:
                        ClothesManager.newFillAmountForProgressBar = 0.25f;
                        break;
                    case 5:
                        ClothesManager.newFillAmountForProgressBar = 0.2f;
                        break;
                    case 6:
                        ClothesManager.newFillAmountForProgressBar = 0.17f;
                        break;
                    case 7:
                        ClothesManager.newFillAmountForProgressBar = 0.14f;
                        break;
                    // Result counts outside 2 to 7 keep the previous fill.
                    default:
                        break;
                }
                break;
            case 2:
                switch (ClothesManager.resultItems.Count)
                {
                    case 2:
					// The full animation is scheduled only when the previous fill is below 0.97,
					// so clicking make-up after completion does not replay it. The 0.2 second
					// delay comes from Invoke.
					if(ClothesManager.newFillAmountForProgressBar < 0.97f)
					{
						Invoke ("PlayProgressBarFullAnimation",0.2f);
					}
                        // The fill is set to 1.0 after the check above, so the comparison sees the
                        // value from before this click.
                        ClothesManager.newFillAmountForProgressBar = 1.0f;
						// Reaching resultItems.Count hands control to ClothesManager's finish
						// routine. After that, OnClick's complete-outfit branch stops clothing
						// changes.
						ClothesManager.instance.GameFinishedAllItemsCorrect ();
                        break;
                    case 3:
                        ClothesManager.newFillAmountForProgressBar = 0.66f;
                        break;
                    case 4:
                        ClothesManager.newFillAmountForProgressBar = 0.5f;
                        break;
                    case 5:
                        ClothesManager.newFillAmountForProgressBar = 0.4f;
                        break;
                    case 6:
                        ClothesManager.newFillAmountForProgressBar = 0.34f;
                        break;
                    case 7:
                        ClothesManager.newFillAmountForProgressBar = 0.28f;
                        break;
                    default:
                        break;
                }
                break;
            // Three matches: 3 of 3 completes, 3 of 4 gives 0.75 and 3 of 7 gives 0.42.
            case 3:
                switch (ClothesManager.resultItems.Count)
                {
                    case 3:
					if(ClothesManager.newFillAmountForProgressBar < 0.97f)
					{
						Invoke ("PlayProgressBarFullAnimation",0.2f);
					}
                        ClothesManager.newFillAmountForProgressBar = 1.0f;
						ClothesManager.instance.GameFinishedAllItemsCorrect ();
                        break;
                    case 4:
                        ClothesManager.newFillAmountForProgressBar = 0.75f;
                        break;
                    case 5:
                        ClothesManager.newFillAmountForProgressBar = 0.6f;
                        break;
                    case 6:
                        ClothesManager.newFillAmountForProgressBar = 0.5f;
                        break;
                    case 7:
                        ClothesManager.newFillAmountForProgressBar = 0.42f;
                        break;
                    default:
                        break;
                }
                break;
            // Four matches: 4 of 4 completes, otherwise 0.8, 0.66 or 0.56 for 5, 6 or 7 results.
            case 4:
                switch (ClothesManager.resultItems.Count)
                {
                    case 4:
					if(ClothesManager.newFillAmountForProgressBar < 0.97f)
					{
						Invoke ("PlayProgressBarFullAnimation",0.2f);
					}
                        ClothesManager.newFillAmountForProgressBar = 1.0f;
						ClothesManager.instance.GameFinishedAllItemsCorrect ();
                        break;
                    case 5:
                        ClothesManager.newFillAmountForProgressBar = 0.8f;
                        break;
                    case 6:
                        ClothesManager.newFillAmountForProgressBar = 0.66f;
                        break;
                    case 7:
                        ClothesManager.newFillAmountForProgressBar = 0.56f;
                        break;
                    default:
                        break;
                }
                break;
            // Five matches: 5 of 5 completes, 5 of 6 gives 0.82 and 5 of 7 gives 0.7.
            case 5:
                switch (ClothesManager.resultItems.Count)
                {
                    case 5:
					if(ClothesManager.newFillAmountForProgressBar < 0.97f)
					{
						Invoke ("PlayProgressBarFullAnimation",0.2f);
					}
                        ClothesManager.newFillAmountForProgressBar = 1.0f;
						ClothesManager.instance.GameFinishedAllItemsCorrect ();
                        break;
                    case 6:
                        ClothesManager.newFillAmountForProgressBar = 0.82f;
                        break;
                    case 7:
                        ClothesManager.newFillAmountForProgressBar = 0.7f;
                        break;
                    default:
                        break;
                }
                break;
            // Six matches: 6 of 6 completes and 6 of 7 gives 0.85.
            case 6:
                switch (ClothesManager.resultItems.Count)
                {
                    case 6:
					if(ClothesManager.newFillAmountForProgressBar < 0.97f)
					{
						Invoke ("PlayProgressBarFullAnimation",0.2f);
					}
                        ClothesManager.newFillAmountForProgressBar = 1.0f;
						ClothesManager.instance.GameFinishedAllItemsCorrect ();
                        break;
                    case 7:
                        ClothesManager.newFillAmountForProgressBar = 0.85f;
                        break;
                    default:
                        break;
                }
                break;
            // Seven matches can only complete a result list of 7. Any other result count leaves
            // the fill unchanged.
            case 7:
                switch (ClothesManager.resultItems.Count)
                {
                    case 7:
					if(ClothesManager.newFillAmountForProgressBar < 0.97f)
					{
						Invoke ("PlayProgressBarFullAnimation",0.2f);
					}
                        ClothesManager.newFillAmountForProgressBar = 1.0f;
						ClothesManager.instance.GameFinishedAllItemsCorrect ();
                        break;
                    default:
                        break;
                }
                break;
            // Counts above 7 are not handled, and the fill keeps its last value.
            default:
                break;
        }
	}
}
