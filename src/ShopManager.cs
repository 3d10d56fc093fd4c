/*
 * Runs the in-app shop screen. It labels three purchase buttons (remove ads, unlock all items,
 * special offer), passes buy requests to ZenvirixAndroidInApps, and applies each purchase by
 * updating PlayerPrefs, GlobalVariables flags and button visuals. Two markers record ownership and
 * are read throughout: PlayerPrefs "RemoveAds" equal to 77, and the first entry of
 * GlobalVariables.lockTypeInapp equal to "78". Their unbought values are 0 and "0". A button
 * counts as owned when its child 0 price label is empty and its child 1 is active, and
 * AttemptToBuyInapp tests exactly that label. The special offer runs RemoveAds and then
 * UnlockAllItems under the specialOffer flag, and RestorePurchases repeats the same grants from
 * the GlobalVariables ownership flags.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {

	/// <summary>
	/// Each of the three purchase buttons needs a Text on child 0, which holds the price or is
	/// empty once owned, and a child 1 object that is switched on to show the item is owned.
	/// </summary>
	public GameObject removeAdsButton;
	public GameObject allItemsButton;
	public GameObject specialOfferButton;
	/// <summary>
	/// Must carry a MenuManager component. Every popup this class opens through its own fields goes
	/// through this object, while store dialogs go through the MenuManager found on "Canvas".
	/// </summary>
	public GameObject menuManager;
	/// <summary>
	/// The three "bought" popups are shown after a grant and closed by Escape in Update. The
	/// special offer popup replaces the all-items popup while specialOffer is true.
	/// </summary>
	public GameObject removeAdsBoughtPopup;
	public GameObject allItemsBoughtPopup;
	public GameObject specialOfferBoughtPopup;
	public GameObject dialogPopup;
	public GameObject shopPopup;

	/// <summary>
	/// Set to true only by ShowSpecialOfferBoughtPopup. While it is true, RemoveAds and
	/// UnlockAllItems skip their own analytics events, and UnlockAllItems also skips its popup, so
	/// a special offer reports as one purchase.
	/// </summary>
	public bool specialOffer;

	private int cheatCounter;

	/// <summary>
	/// Static access point assigned in Awake. If several ShopManagers awaken, the last one to do so
	/// is the one stored here.
	/// </summary>
	public static ShopManager Instance;
	
	void Awake()
	{
		// Resets the flag at scene load so that ordinary purchases report their own analytics
		// events and popups.
		specialOffer = false;
		// Runs before Instance is assigned, so code reached from SetPricesInShop that reads
		// ShopManager.Instance sees the previous value. GlobalVariables prices and lockTypeInapp
		// must already be filled, or the indexing at [0] fails.
		SetPricesInShop();
		Instance = this;
	}


	/// <summary>
	/// Refreshes all three button labels from the saved ownership markers and the price strings in
	/// GlobalVariables. An owned item gets an empty label plus its child 1 marker. An unowned item
	/// shows its price, or "Unavailable" when the price string is empty.
	/// </summary>
	public void SetPricesInShop()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install takes the price
		// branch.
		if(PlayerPrefs.GetInt("RemoveAds") == 77)
		{
			removeAdsButton.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
			// Nothing here deactivates child 1, so the marker only ever turns on. It relies on the
			// prefab starting with child 1 inactive.
			removeAdsButton.transform.GetChild(1).gameObject.SetActive(true);
		}
		else
		{
			if(GlobalVariables.removeAdsPrice.Length > 0){removeAdsButton.transform.GetChild(0).GetComponent<Text>().text = GlobalVariables.removeAdsPrice; }
			else{removeAdsButton.transform.GetChild(0).GetComponent<Text>().text = "Unavailable";}
		}
		
		// Requires lockTypeInapp to have at least one element, since index 0 is read directly.
		if(GlobalVariables.lockTypeInapp[0] == "78")
		{
			allItemsButton.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
			allItemsButton.transform.GetChild(1).gameObject.SetActive(true);
		}
		else
		{
			if(GlobalVariables.unlockAllItemsPrice.Length > 0){allItemsButton.transform.GetChild(0).GetComponent<Text>().text = GlobalVariables.unlockAllItemsPrice;}
			else{allItemsButton.transform.GetChild(0).GetComponent<Text>().text = "Unavailable";}
		}


		// The special offer is shown as owned only when both parts are owned. For example,
		// RemoveAds 77 with lockTypeInapp[0] "0" still shows the special offer price.
		if(PlayerPrefs.GetInt("RemoveAds") == 77 && GlobalVariables.lockTypeInapp[0] == "78")
		{
			specialOfferButton.gameObject.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
			specialOfferButton.transform.GetChild(1).gameObject.SetActive(true);
		}
		else
		{
			if(GlobalVariables.specialOfferPrice.Length > 0){specialOfferButton.transform.GetChild(0).GetComponent<Text>().text = GlobalVariables.specialOfferPrice;}
			else{specialOfferButton.transform.GetChild(0).GetComponent<Text>().text = "Unavailable";}
		}
	}



	/// <summary>
	/// Sends a store purchase for one of three known ids, unless that button's label is already
	/// empty, meaning owned. A label reading "Unavailable" is not empty, so the request is still
	/// sent in that case. Any other id opens the store dialog with an error message.
	/// </summary>
	public void AttemptToBuyInapp(string inAppId)
	{
		switch (inAppId) 
		{
			case "remove_ads":
			// An empty label is the owned marker written by SetPricesInShop and the grant methods,
			// so an owned item is silently not bought again.
			if(removeAdsButton.transform.GetChild(0).GetComponent<Text>().text != string.Empty)
			{
				ZenvirixAndroidInApps.Instance.BuyInApp(inAppId);
			}
				
			break;
			case "unlock_all_items":
			if(allItemsButton.transform.GetChild(0).GetComponent<Text>().text != string.Empty)
			{
				ZenvirixAndroidInApps.Instance.BuyInApp(inAppId);
			}
			break;
			case "special_offer":
			if(specialOfferButton.transform.GetChild(0).GetComponent<Text>().text != string.Empty)
			{
				ZenvirixAndroidInApps.Instance.BuyInApp(inAppId);
			}
			break;

			default:
			// The dialog text and popup belong to ZenvirixAndroidInApps, and they are opened
			// through the MenuManager on the object named "Canvas", not through the menuManager
			// field.
			ZenvirixAndroidInApps.Instance.dialogMessage.text = "Service unavailable, please try again later!";
			GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(ZenvirixAndroidInApps.Instance.dialogPopup);
			break;
		}
	}
	
	/// <summary>
	/// Grants ad removal. It runs only when the marker is still 0: it saves 77, sets the global
	/// flag, hides banner and sticky ads, marks the button, and shows the bought popup. Any other
	/// stored value, including 77, makes it do nothing, even the sound.
	/// </summary>
	public void RemoveAds()
	{
		if(PlayerPrefs.GetInt("RemoveAds") == 0)
		{
			// Saved before any UI work, so ownership survives even if a later line in this method
			// throws.
			PlayerPrefs.SetInt("RemoveAds", 77);
			GlobalVariables.RemoveAdsOwned = true;
			ZenvirixCMS.Instance.HideBanner();
			ZenvirixCMS.Instance.HideStickeeAds(4);
			removeAdsButton.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
			removeAdsButton.transform.GetChild(1).gameObject.SetActive(true);	
			// Expects an object named "ZenvirixBanner" in the scene. Find returns null otherwise
			// and this line throws, which skips the native ad cleanup below.
			GameObject.Find("ZenvirixBanner").GetComponent<ZenvirixBanner>().HideZenvirixBanner();
			menuManager.GetComponent<MenuManager>().ShowPopUpMenu(removeAdsBoughtPopup);

			// Ad removal completes the special offer only if all items were already owned,
			// mirroring the combined check in SetPricesInShop.
			if(GlobalVariables.lockTypeInapp[0] == "78")
			{
				specialOfferButton.gameObject.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
				specialOfferButton.transform.GetChild(1).gameObject.SetActive(true);
			}

			// Every object tagged "NativeAd" must carry a FacebookNativeAd component, or
			// GetComponent returns null and the loop throws partway through.
			GameObject[] nativeAds = GameObject.FindGameObjectsWithTag("NativeAd");
			for (int i = 0; i < nativeAds.Length; i++) 
			{
				nativeAds[i].GetComponent<FacebookNativeAd>().RemoveAdCompletly();
			}

			SoundManager.Instance.Play_ItemsUnlocked();
			// During the special offer this event is skipped and ShowSpecialOfferBoughtPopup sends
			// a single special-offer event instead. The remove-ads popup shown above is not
			// suppressed.
			if(!specialOffer)
			{
				ZenvirixCMS.Instance.FlurryEvent("RemoveAdsBought","RemoveAds","1");
			}
		}
	}

	/// <summary>
	/// Grants all items. The work depends on the loaded scene: "MainScene" only updates the marker,
	/// flag and buttons, "Level" also unlocks the visible clothing items, and any other scene does
	/// nothing but play the sound. Both branches act only while lockTypeInapp[0] is still "0".
	/// </summary>
	public void UnlockAllItems()
	{
		if(Application.loadedLevelName == "MainScene")
		{
			if(GlobalVariables.lockTypeInapp[0] == "0")
			{
				// Stores the unlocked list and then reads it back through Split, so the in-memory
				// array matches PlayerPrefs and its first entry becomes "78", the value every
				// ownership check compares against.
				PlayerPrefs.SetString("LockTypeInapp","78,15,13,54,69,71");
				GlobalVariables.lockTypeInapp = PlayerPrefs.GetString("LockTypeInapp").Split(',');
				GlobalVariables.AllItemsOwned = true;
				allItemsButton.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
				allItemsButton.transform.GetChild(1).gameObject.SetActive(true);
				// Skipped under the special offer, because ShowSpecialOfferBoughtPopup shows its
				// own popup after this call returns.
				if(!specialOffer)
				{
					menuManager.GetComponent<MenuManager>().ShowPopUpMenu(allItemsBoughtPopup);
				}

				// If ad removal is already owned, this purchase completes the pair, so the special
				// offer button is marked owned too.
				if(PlayerPrefs.GetInt("RemoveAds") == 77)
				{
					specialOfferButton.gameObject.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
					specialOfferButton.transform.GetChild(1).gameObject.SetActive(true);
				}
				if(!specialOffer)
				{
					ZenvirixCMS.Instance.FlurryEvent("AllItemsBought","AllItems","1");
				}
			}
		}
		else if(Application.loadedLevelName == "Level")
		{
			// The same unlock as the MainScene branch, with an extra pass over each ClothesManager
			// category list. The same block appears again in RestorePurchases, so a change to the
			// unlock rule has to be made in all three places.
			if(GlobalVariables.lockTypeInapp[0] == "0")
			{
				PlayerPrefs.SetString("LockTypeInapp","78,15,13,54,69,71");
				GlobalVariables.lockTypeInapp = PlayerPrefs.GetString("LockTypeInapp").Split(',');

				// Only items with itemLockType 3 are touched; any other lock type is left as it
				// is. Each unlocked item gets type 0, its child 0 and 1 images hidden and its
				// child 2 text cleared, so every item prefab needs that child layout.
				for(int i = 0; i < ClothesManager.instance.head.Count; i++)
				{
					if(ClothesManager.instance.head[i].itemLockType == 3)
					{
						ClothesManager.instance.head[i].itemLockType = 0;
						ClothesManager.instance.head[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.head[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.head[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.glasses.Count; i++)
				{
					if(ClothesManager.instance.glasses[i].itemLockType == 3)
					{
						ClothesManager.instance.glasses[i].itemLockType = 0;
						ClothesManager.instance.glasses[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.glasses[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.glasses[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.body1.Count; i++)
				{
					if(ClothesManager.instance.body1[i].itemLockType == 3)
					{
						ClothesManager.instance.body1[i].itemLockType = 0;
						ClothesManager.instance.body1[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.body1[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.body1[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.body2.Count; i++)
				{
					if(ClothesManager.instance.body2[i].itemLockType == 3)
					{
						ClothesManager.instance.body2[i].itemLockType = 0;
						ClothesManager.instance.body2[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.body2[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.body2[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.legs.Count; i++)
				{
					if(ClothesManager.instance.legs[i].itemLockType == 3)
					{
						ClothesManager.instance.legs[i].itemLockType = 0;
						ClothesManager.instance.legs[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.legs[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.legs[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.feet.Count; i++)
				{
					if(ClothesManager.instance.feet[i].itemLockType == 3)
					{
						ClothesManager.instance.feet[i].itemLockType = 0;
						ClothesManager.instance.feet[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.feet[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.feet[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.jewelry.Count; i++)
				{
					if(ClothesManager.instance.jewelry[i].itemLockType == 3)
					{
						ClothesManager.instance.jewelry[i].itemLockType = 0;
						ClothesManager.instance.jewelry[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.jewelry[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.jewelry[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.blush.Count; i++)
				{
					if(ClothesManager.instance.blush[i].itemLockType == 3)
					{
						ClothesManager.instance.blush[i].itemLockType = 0;
						ClothesManager.instance.blush[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.blush[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.blush[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.eyebrows.Count; i++)
				{
					if(ClothesManager.instance.eyebrows[i].itemLockType == 3)
					{
						ClothesManager.instance.eyebrows[i].itemLockType = 0;
						ClothesManager.instance.eyebrows[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.eyebrows[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.eyebrows[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.eyelashes.Count; i++)
				{
					if(ClothesManager.instance.eyelashes[i].itemLockType == 3)
					{
						ClothesManager.instance.eyelashes[i].itemLockType = 0;
						ClothesManager.instance.eyelashes[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.eyelashes[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.eyelashes[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.eyes.Count; i++)
				{
					if(ClothesManager.instance.eyes[i].itemLockType == 3)
					{
						ClothesManager.instance.eyes[i].itemLockType = 0;
						ClothesManager.instance.eyes[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.eyes[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.eyes[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				
				
				// The flag is set after the item loops, so an exception inside a loop leaves the
				// PlayerPrefs marker written but the flag and the button unchanged.
				GlobalVariables.AllItemsOwned = true;
				allItemsButton.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
				allItemsButton.transform.GetChild(1).gameObject.SetActive(true);
				if(!specialOffer)
				{
					menuManager.GetComponent<MenuManager>().ShowPopUpMenu(allItemsBoughtPopup);
				}
				if(PlayerPrefs.GetInt("RemoveAds") == 77)
				{
					specialOfferButton.gameObject.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
					specialOfferButton.transform.GetChild(1).gameObject.SetActive(true);
				}
				if(!specialOffer)
				{
					ZenvirixCMS.Instance.FlurryEvent("AllItemsBought","AllItems","1");
				}
			}
		}
		// Plays in every case, including when nothing was unlocked or the scene matched neither
		// branch. A special offer purchase can therefore play this sound up to three times: once
		// here, once in RemoveAds and once in ShowSpecialOfferBoughtPopup.
		SoundManager.Instance.Play_ItemsUnlocked();
		
	}


	/// <summary>
	/// Grants the special offer when at least one of its two parts is not yet owned. If both are
	/// owned, nothing happens, including the popup and the sound.
	/// </summary>
	public void ShowSpecialOfferBoughtPopup()
	{
		if(PlayerPrefs.GetInt("RemoveAds") == 0 || GlobalVariables.lockTypeInapp[0] == "0")
		{
			// Must be set before the two grant calls so they skip their own analytics events and
			// the all-items popup. No method here sets it back to false, so it stays true for the
			// rest of this instance's life.
			specialOffer = true;
			// RemoveAds and UnlockAllItems each check their own marker, so a part that is already
			// owned is skipped. For example, with RemoveAds already at 77 only UnlockAllItems does
			// any work.
			RemoveAds();
			UnlockAllItems();
			// specialOffer was set to true a few lines above and neither grant call clears it, so
			// this event is sent whenever this block runs.
			if(specialOffer)
			{
				ZenvirixCMS.Instance.FlurryEvent("SpecialOfferBought","SpecialOffer","1");
			}
			GlobalVariables.SpecialOfferOwned = true;
			// Opened last, so it is the newest popup after any remove-ads popup that RemoveAds
			// opened.
			menuManager.GetComponent<MenuManager>().ShowPopUpMenu(specialOfferBoughtPopup);
			SoundManager.Instance.Play_ItemsUnlocked();
		}
	}

	/// <summary>
	/// Reapplies purchases that the GlobalVariables ownership flags report but the saved markers do
	/// not. It checks remove ads, then all items, then the special offer, and finally shows one
	/// dialog that reports the outcome.
	/// </summary>
	public void RestorePurchases()
	{
		// Set by any of the three blocks. It picks the "restored" dialog over the other two
		// messages.
		bool restored = false;

		// Restores ad removal only when the marker is missing but the flag says it is owned.
		// Unlike RemoveAds, it does not hide the ZenvirixBanner, remove native ads, show a popup
		// or send analytics.
		if(PlayerPrefs.GetInt("RemoveAds") == 0 && GlobalVariables.RemoveAdsOwned == true)
		{
			PlayerPrefs.SetInt("RemoveAds", 77);
			restored = true;
			GlobalVariables.RemoveAdsOwned = true;
			ZenvirixCMS.Instance.HideBanner();
			ZenvirixCMS.Instance.HideStickeeAds(4);
			removeAdsButton.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
			removeAdsButton.transform.GetChild(1).gameObject.SetActive(true);

			if(GlobalVariables.lockTypeInapp[0] == "78")
			{
				specialOfferButton.gameObject.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
				specialOfferButton.transform.GetChild(1).gameObject.SetActive(true);
			}
		}

		// All-items restore. The clothing loops run only in the "Level" scene; in any other scene
		// only the marker, the flag and the buttons change.
		if(GlobalVariables.lockTypeInapp[0] == "0" && GlobalVariables.AllItemsOwned == true)
		{
			PlayerPrefs.SetString("LockTypeInapp","78,15,13,54,69,71");
			GlobalVariables.lockTypeInapp = PlayerPrefs.GetString("LockTypeInapp").Split(',');

			if(Application.loadedLevelName == "Level")
			{
				for(int i = 0; i < ClothesManager.instance.head.Count; i++)
				{
					if(ClothesManager.instance.head[i].itemLockType == 3)
					{
						ClothesManager.instance.head[i].itemLockType = 0;
						ClothesManager.instance.head[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.head[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.head[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.glasses.Count; i++)
				{
					if(ClothesManager.instance.glasses[i].itemLockType == 3)
					{
						ClothesManager.instance.glasses[i].itemLockType = 0;
						ClothesManager.instance.glasses[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.glasses[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.glasses[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.body1.Count; i++)
				{
					if(ClothesManager.instance.body1[i].itemLockType == 3)
					{
						ClothesManager.instance.body1[i].itemLockType = 0;
						ClothesManager.instance.body1[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.body1[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.body1[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.body2.Count; i++)
				{
					if(ClothesManager.instance.body2[i].itemLockType == 3)
					{
						ClothesManager.instance.body2[i].itemLockType = 0;
						ClothesManager.instance.body2[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.body2[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.body2[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.legs.Count; i++)
				{
					if(ClothesManager.instance.legs[i].itemLockType == 3)
					{
						ClothesManager.instance.legs[i].itemLockType = 0;
						ClothesManager.instance.legs[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.legs[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.legs[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.feet.Count; i++)
				{
					if(ClothesManager.instance.feet[i].itemLockType == 3)
					{
						ClothesManager.instance.feet[i].itemLockType = 0;
						ClothesManager.instance.feet[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.feet[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.feet[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.jewelry.Count; i++)
				{
					if(ClothesManager.instance.jewelry[i].itemLockType == 3)
					{
						ClothesManager.instance.jewelry[i].itemLockType = 0;
						ClothesManager.instance.jewelry[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.jewelry[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.jewelry[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.blush.Count; i++)
				{
					if(ClothesManager.instance.blush[i].itemLockType == 3)
					{
						ClothesManager.instance.blush[i].itemLockType = 0;
						ClothesManager.instance.blush[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.blush[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.blush[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.eyebrows.Count; i++)
				{
					if(ClothesManager.instance.eyebrows[i].itemLockType == 3)
					{
						ClothesManager.instance.eyebrows[i].itemLockType = 0;
						ClothesManager.instance.eyebrows[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.eyebrows[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.eyebrows[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.eyelashes.Count; i++)
				{
					if(ClothesManager.instance.eyelashes[i].itemLockType == 3)
					{
						ClothesManager.instance.eyelashes[i].itemLockType = 0;
						ClothesManager.instance.eyelashes[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.eyelashes[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.eyelashes[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
				for(int i = 0; i < ClothesManager.instance.eyes.Count; i++)
				{
					if(ClothesManager.instance.eyes[i].itemLockType == 3)
					{
						ClothesManager.instance.eyes[i].itemLockType = 0;
						ClothesManager.instance.eyes[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
						ClothesManager.instance.eyes[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
						ClothesManager.instance.eyes[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
					}
				}
			}
			
			GlobalVariables.AllItemsOwned = true;
			allItemsButton.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
			allItemsButton.transform.GetChild(1).gameObject.SetActive(true);
			// If the remove-ads block above already ran, the marker is now 77, so restoring both
			// parts also marks the special offer button.
			if(PlayerPrefs.GetInt("RemoveAds") == 77)
			{
				specialOfferButton.gameObject.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
				specialOfferButton.transform.GetChild(1).gameObject.SetActive(true);
			}
			restored = true;
		}

		// Covers a special offer bought as a bundle, where the separate part flags may not be set.
		// It grants whichever part is missing and then always marks the special offer button.
		if(GlobalVariables.SpecialOfferOwned == true)
		{
			// If both markers already show ownership, this block is skipped and restored stays as
			// the earlier blocks left it.
			if(PlayerPrefs.GetInt("RemoveAds") == 0 || GlobalVariables.lockTypeInapp[0] == "0")
			{
				if(PlayerPrefs.GetInt("RemoveAds") == 0)
				{
					PlayerPrefs.SetInt("RemoveAds", 77);
					GlobalVariables.RemoveAdsOwned = true;
					ZenvirixCMS.Instance.HideBanner();
					ZenvirixCMS.Instance.HideStickeeAds(4);
					removeAdsButton.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
					removeAdsButton.transform.GetChild(1).gameObject.SetActive(true);	
				}

				if(GlobalVariables.lockTypeInapp[0] == "0")
				{
					PlayerPrefs.SetString("LockTypeInapp","78,15,13,54,69,71");
					GlobalVariables.lockTypeInapp = PlayerPrefs.GetString("LockTypeInapp").Split(',');
					if(Application.loadedLevelName == "Level")
					{
						for(int i = 0; i < ClothesManager.instance.head.Count; i++)
						{
							if(ClothesManager.instance.head[i].itemLockType == 3)
							{
								ClothesManager.instance.head[i].itemLockType = 0;
								ClothesManager.instance.head[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
								ClothesManager.instance.head[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
								ClothesManager.instance.head[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
							}
						}
						for(int i = 0; i < ClothesManager.instance.glasses.Count; i++)
						{
							if(ClothesManager.instance.glasses[i].itemLockType == 3)
							{
								ClothesManager.instance.glasses[i].itemLockType = 0;
								ClothesManager.instance.glasses[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
								ClothesManager.instance.glasses[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
								ClothesManager.instance.glasses[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
							}
						}
						for(int i = 0; i < ClothesManager.instance.body1.Count; i++)
						{
							if(ClothesManager.instance.body1[i].itemLockType == 3)
							{
								ClothesManager.instance.body1[i].itemLockType = 0;
								ClothesManager.instance.body1[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
								ClothesManager.instance.body1[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
								ClothesManager.instance.body1[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
							}
						}
						for(int i = 0; i < ClothesManager.instance.body2.Count; i++)
						{
							if(ClothesManager.instance.body2[i].itemLockType == 3)
							{
								ClothesManager.instance.body2[i].itemLockType = 0;
								ClothesManager.instance.body2[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
								ClothesManager.instance.body2[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
								ClothesManager.instance.body2[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
							}
						}
						for(int i = 0; i < ClothesManager.instance.legs.Count; i++)
						{
							if(ClothesManager.instance.legs[i].itemLockType == 3)
							{
								ClothesManager.instance.legs[i].itemLockType = 0;
								ClothesManager.instance.legs[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
								ClothesManager.instance.legs[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
								ClothesManager.instance.legs[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
							}
						}
						for(int i = 0; i < ClothesManager.instance.feet.Count; i++)
						{
							if(ClothesManager.instance.feet[i].itemLockType == 3)
							{
								ClothesManager.instance.feet[i].itemLockType = 0;
								ClothesManager.instance.feet[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
								ClothesManager.instance.feet[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
								ClothesManager.instance.feet[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
							}
						}
						for(int i = 0; i < ClothesManager.instance.jewelry.Count; i++)
						{
							if(ClothesManager.instance.jewelry[i].itemLockType == 3)
							{
								ClothesManager.instance.jewelry[i].itemLockType = 0;
								ClothesManager.instance.jewelry[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
								ClothesManager.instance.jewelry[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
								ClothesManager.instance.jewelry[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
							}
						}
						for(int i = 0; i < ClothesManager.instance.blush.Count; i++)
						{
							if(ClothesManager.instance.blush[i].itemLockType == 3)
							{
								ClothesManager.instance.blush[i].itemLockType = 0;
								ClothesManager.instance.blush[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
								ClothesManager.instance.blush[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
								ClothesManager.instance.blush[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
							}
						}
						for(int i = 0; i < ClothesManager.instance.eyebrows.Count; i++)
						{
							if(ClothesManager.instance.eyebrows[i].itemLockType == 3)
							{
								ClothesManager.instance.eyebrows[i].itemLockType = 0;
								ClothesManager.instance.eyebrows[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
								ClothesManager.instance.eyebrows[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
								ClothesManager.instance.eyebrows[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
							}
						}
						for(int i = 0; i < ClothesManager.instance.eyelashes.Count; i++)
						{
							if(ClothesManager.instance.eyelashes[i].itemLockType == 3)
							{
								ClothesManager.instance.eyelashes[i].itemLockType = 0;
								ClothesManager.instance.eyelashes[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
								ClothesManager.instance.eyelashes[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
								ClothesManager.instance.eyelashes[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
							}
						}
						for(int i = 0; i < ClothesManager.instance.eyes.Count; i++)
						{
							if(ClothesManager.instance.eyes[i].itemLockType == 3)
							{
								ClothesManager.instance.eyes[i].itemLockType = 0;
								ClothesManager.instance.eyes[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
								ClothesManager.instance.eyes[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
								ClothesManager.instance.eyes[i].transform.GetChild(2).GetComponent<Text>().text = string.Empty;
							}
						}
					}
					
					GlobalVariables.AllItemsOwned = true;
					allItemsButton.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
					allItemsButton.transform.GetChild(1).gameObject.SetActive(true);
				}
				// Marked owned here even when only one part was missing, because both parts are
				// owned once the branches above have run.
				specialOfferButton.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
				specialOfferButton.transform.GetChild(1).gameObject.SetActive(true);
				restored = true;
			}
		}

		// Example: RemoveAds stored as 0 with RemoveAdsOwned true, and all-items and special offer
		// flags false. The first block sets restored, so this branch shows "Purchases restored!"
		// and plays the sound.
		if(restored)
		{
			ZenvirixAndroidInApps.Instance.dialogMessage.text = "Purchases restored!";
			GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(ZenvirixAndroidInApps.Instance.dialogPopup);
			SoundManager.Instance.Play_ItemsUnlocked();
		}
		else if(PlayerPrefs.GetInt("RemoveAds") == 77 && GlobalVariables.lockTypeInapp[0] == "78")
		{
			// Reached when nothing needed restoring but both markers already show ownership.
			ZenvirixAndroidInApps.Instance.dialogMessage.text = "You already bought averything! Congratulations!";
			GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(ZenvirixAndroidInApps.Instance.dialogPopup);
		}
		else
		{
			// Reached when nothing was restored and at least one part is still unowned, such as a
			// fresh install where no GlobalVariables ownership flag is set.
			ZenvirixAndroidInApps.Instance.dialogMessage.text = "Service unavailable, please try again later!";
			GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(ZenvirixAndroidInApps.Instance.dialogPopup);
		}
	}

	/// <summary>
	/// Handles the Escape key, which is the Android back button in Unity, by closing one open shop
	/// popup per press.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			
			// Only the "Level" scene handles Escape here; in other scenes this key does nothing in
			// this class.
			if(Application.loadedLevelName == "Level")
			{
				// Checked in a fixed order, so the dialog closes first, then the bought popups,
				// and the shop last. The shop popup closes only after every popup above it in this
				// list is gone.
				if(dialogPopup.activeInHierarchy)
				{
					menuManager.GetComponent<MenuManager>().ClosePopUpMenu(dialogPopup);
				}
				else if(removeAdsBoughtPopup.activeInHierarchy)
				{
					menuManager.GetComponent<MenuManager>().ClosePopUpMenu(removeAdsBoughtPopup);
				}
				else if(allItemsBoughtPopup.activeInHierarchy)
				{
					menuManager.GetComponent<MenuManager>().ClosePopUpMenu(allItemsBoughtPopup);
				}
				else if(specialOfferBoughtPopup.activeInHierarchy)
				{
					menuManager.GetComponent<MenuManager>().ClosePopUpMenu(specialOfferBoughtPopup);
				}
				else if(shopPopup.activeInHierarchy)
				{
					menuManager.GetComponent<MenuManager>().ClosePopUpMenu(shopPopup);
				}
			}
		}
	}
}
