/*
 * Keeps one full-screen menu open at a time and shows pop-ups over it. ShowMenu closes the
 * previous current menu before activating the new one and marking it open. Pop-ups only switch
 * their own Menu.IsOpen and active state and leave currentMenu alone, and the exit interstitial
 * and dialog pop-ups both go through ShowPopUpMenu, so each plays the pop-up arrival sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
	public Menu currentMenu;

	public FacebookNativeAd mainNativeAd;
	public FacebookNativeAd settingsNativeAd;

	// The in-house exit interstitial of the main menu.
	public GameObject interstitialPopup;

	public GameObject dialogPopup;
	public Text dialogTitle;
	public Text dialogMessage;

	void Start()
	{
		if (currentMenu != null)
		{
			ShowMenu(currentMenu.gameObject);
		}
	}

	public void ShowMenu(GameObject menu)
	{
		// Showing the menu that is already current skips closing it, so it is not deactivated
		// first.
		if (currentMenu != null && currentMenu.gameObject != menu)
		{
			CloseMenu(currentMenu.gameObject);
		}
		menu.SetActive(true);
		currentMenu = menu.GetComponent<Menu>();
		currentMenu.IsOpen = true;
	}

	public void CloseMenu(GameObject menu)
	{
		menu.GetComponent<Menu>().IsOpen = false;
		menu.SetActive(false);
	}

	public void ShowPopUpMenu(GameObject popup)
	{
		popup.SetActive(true);
		popup.GetComponent<Menu>().IsOpen = true;
		SoundManager.Instance.Play_PopupArrive();
	}

	public void ClosePopUpMenu(GameObject popup)
	{
		popup.GetComponent<Menu>().IsOpen = false;
		popup.SetActive(false);
	}

	public void ShowExitInterstitial()
	{
		ShowPopUpMenu(interstitialPopup);
	}

	public void ShowPopUpDialogTitleText(string text)
	{
		dialogTitle.text = text;
		ShowPopUpMenu(dialogPopup);
	}

	public void ShowPopUpDialogCustomMessageText(string text)
	{
		dialogMessage.text = text;
		ShowPopUpMenu(dialogPopup);
	}
}
