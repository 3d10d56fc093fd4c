/*
 * Handles the main menu's play button and the back key. Awake plays menu sounds and, unless the
 * RemoveAds pref holds 77, requests a start interstitial once per session. Each Escape press
 * closes one open popup, checked in a fixed order. With none open, it sets canQuit and either
 * requests an exit interstitial or quits at once. After that, closing interstitialPopup with
 * Escape quits the app.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayButton : MonoBehaviour {

	public GameObject dailyRewardPopup;
	public GameObject interstitialPopup;
	public GameObject ratePopup;
	public GameObject removeAdsBoughtPopup;
	public GameObject allItemsBoughtPopup;
	public GameObject specialOfferBoughtPopup;
	public GameObject shopPopup;
	public GameObject settingsPopup;
	public GameObject offerwallPopup;
	public GameObject dialogPopup;

	public bool canQuit = false;

	public GameObject menuManager;

	void Awake() {
		SoundManager.Instance.Play_ButtonsArrive();
		// The static flag outlives scene reloads, so returning to this menu does not request the
		// start interstitial again.
		if(PlayerPrefs.GetInt("RemoveAds")!=77 && !GlobalVariables.startInterstitialShown){
			ZenvirixCMS.Instance.ShowStartInterstitial(2);
			GlobalVariables.startInterstitialShown = true;
		}
		// Cleared on each load, so closing interstitialPopup quits only after a popup-free Escape
		// press in this scene.
		canQuit = false;
		SoundManager.Instance.Play_MenuMusic();
	}

    public void PlayButtonClicked()
    {
        TransitionControler.instance.FadeToBlack();
        StartCoroutine(PlayLevelDelay());
    }

    /// <summary>
    /// Waits 0.5 s after FadeToBlack starts before loading CharacterSelect by name, which must be
    /// in the build's scene list.
    /// </summary>
    private IEnumerator PlayLevelDelay()
    {
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("CharacterSelect");
    }

	/// <summary>
	/// The daily reward counts as open when its first child sits below y 0, not by its active
	/// state; every other popup counts when active in the hierarchy. This order must match
	/// CloseAppropriatePopup.
	/// </summary>
	private bool PopupOpened(){
		if(dailyRewardPopup.transform.GetChild(0).transform.localPosition.y<0){
			return true;
		}
		if(interstitialPopup.activeInHierarchy){
			return true;
		}
		if(ratePopup.activeInHierarchy){
			return true;
		}
		if(removeAdsBoughtPopup.activeInHierarchy){
			return true;
		}
		if(allItemsBoughtPopup.activeInHierarchy){
			return true;
		}
		if(specialOfferBoughtPopup.activeInHierarchy){
			return true;
		}
		if(shopPopup.activeInHierarchy){
			return true;
		}
		if(settingsPopup.activeInHierarchy){
			return true;
		}
		if(offerwallPopup.activeInHierarchy){
			return true;
		}
		if(dialogPopup.activeInHierarchy){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Closes only the first open popup in the PopupOpened order, so stacked popups need one Escape
	/// each. Most branches reload the main native ad after 0.5 s, but the three Bought popups do
	/// not. The settings branch also cancels and hides its own native ad.
	/// </summary>
	private void CloseAppropriatePopup(){
		if(dailyRewardPopup.transform.GetChild(0).transform.localPosition.y<0){
			dailyRewardPopup.GetComponent<DailyReward>().CloseDailyReward();
			menuManager.GetComponent<MenuManager>().mainNativeAd.LoadAdWithDelay(0.5f);
		}
		else if(interstitialPopup.activeInHierarchy){
			if(canQuit){
				Application.Quit();
			}
			menuManager.GetComponent<MenuManager>().ClosePopUpMenu(interstitialPopup);
			menuManager.GetComponent<MenuManager>().mainNativeAd.LoadAdWithDelay(0.5f);
		}
		else if(ratePopup.activeInHierarchy){
			menuManager.GetComponent<MenuManager>().ClosePopUpMenu(ratePopup);
			menuManager.GetComponent<MenuManager>().mainNativeAd.LoadAdWithDelay(0.5f);
		}
		else if(removeAdsBoughtPopup.activeInHierarchy){
			menuManager.GetComponent<MenuManager>().ClosePopUpMenu(removeAdsBoughtPopup);
		}
		else if(allItemsBoughtPopup.activeInHierarchy){
			menuManager.GetComponent<MenuManager>().ClosePopUpMenu(allItemsBoughtPopup);
		}
		else if(specialOfferBoughtPopup.activeInHierarchy){
			menuManager.GetComponent<MenuManager>().ClosePopUpMenu(specialOfferBoughtPopup);
		}
		else if(shopPopup.activeInHierarchy){
			menuManager.GetComponent<MenuManager>().ClosePopUpMenu(shopPopup);
			menuManager.GetComponent<MenuManager>().mainNativeAd.LoadAdWithDelay(0.5f);
		}
		else if(settingsPopup.activeInHierarchy){
			menuManager.GetComponent<MenuManager>().ClosePopUpMenu(settingsPopup);
			menuManager.GetComponent<MenuManager>().settingsNativeAd.CancelLoading();
			menuManager.GetComponent<MenuManager>().settingsNativeAd.HideNativeAd();
			menuManager.GetComponent<MenuManager>().mainNativeAd.LoadAdWithDelay(0.5f);
		}
		else if(offerwallPopup.activeInHierarchy){
			menuManager.GetComponent<MenuManager>().ClosePopUpMenu(offerwallPopup);
			menuManager.GetComponent<MenuManager>().mainNativeAd.LoadAdWithDelay(0.5f);
		}
		else if(dialogPopup.activeInHierarchy){
			menuManager.GetComponent<MenuManager>().ClosePopUpMenu(dialogPopup);
			menuManager.GetComponent<MenuManager>().mainNativeAd.LoadAdWithDelay(0.5f);
		}
	}

	/// <summary>
	/// GetKeyDown is true for one frame per press, so each press closes at most one popup.
	/// </summary>
	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)){
			if(PopupOpened()){
				CloseAppropriatePopup();
			}else{
		    	canQuit = true;
				if(PlayerPrefs.GetInt("RemoveAds")!=77){
					
					ZenvirixCMS.Instance.ShowExitInterstitial(3);
				}else
					Application.Quit();
			}
		}
	}
}
