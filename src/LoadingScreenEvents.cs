/*
 * Small handlers for the loading screen: hide this object, play the popup depart sound, and, on
 * Awake in LoadingScene, set the Canvas scaler's width/height match from the last loaded level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreenEvents : MonoBehaviour {

    public LoadingScreenEvents() {}
    

    public void SetObjectInactive()
    {
        this.gameObject.SetActive(false);
    }

    public void PlayDepartingSound() {
        SoundManager.Instance.Play_PopupDepart();
    }

    void Awake () {
        if (Application.loadedLevelName == "LoadingScene")
        {
            // Level 3 matches by height (1) and level 4 blends width and height (0.5); any other
            // level keeps the scaler's current value.
            if (GlobalVariables.lastLoadedLevel == 3)
            {
                GameObject.Find("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight = 1f;
            }
            else if (GlobalVariables.lastLoadedLevel == 4)
            {
                GameObject.Find("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight = 0.5f;
            }
        }
    }
}
