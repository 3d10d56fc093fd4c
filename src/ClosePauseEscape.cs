/*
 * Escape handling for the pause popup. If a LoseProgressPopUp is open, Escape closes it and
 * reloads the main native ad after 0.3 s. Otherwise, while this object is active, Escape cancels
 * and hides the ad and then closes PausePopup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClosePauseEscape : MonoBehaviour {

    void Update () {
        if(Input.GetKeyDown(KeyCode.Escape) && GameObject.Find("LoseProgressPopUp") != null && GameObject.Find("LoseProgressPopUp").activeInHierarchy) {
            ClothesManager.instance.menuManager.GetComponent<MenuManager>().ClosePopUpMenu(GameObject.Find("LoseProgressPopUp"));
            ClothesManager.instance.menuManager.GetComponent<MenuManager>().mainNativeAd.LoadAdWithDelay(0.3f);
        } else if(Input.GetKeyDown(KeyCode.Escape) && this.gameObject.activeInHierarchy) {
            // Acts only once the parent's x scale has passed 0.95, so Escape is ignored while the
            // parent is still smaller.
            if (this.transform.parent.localScale.x > 0.95f) {
                ClothesManager.instance.menuManager.GetComponent<MenuManager>().mainNativeAd.CancelLoading();
                ClothesManager.instance.menuManager.GetComponent<MenuManager>().mainNativeAd.HideNativeAd();
                ClothesManager.instance.menuManager.GetComponent<MenuManager>().ClosePopUpMenu(GameObject.Find("PausePopup"));
            }
        }
    }
}
