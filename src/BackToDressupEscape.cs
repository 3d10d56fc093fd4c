/*
 * Pressing Escape while this object is active and no CameraScreenShotPopup exists calls
 * GoToDressupClick on this object's GoToDressUpFromScreenShot.
 */
using UnityEngine;

public class BackToDressupEscape : MonoBehaviour {

    void Update () {
        if(Input.GetKeyDown(KeyCode.Escape) && this.gameObject.activeInHierarchy && GameObject.Find("CameraScreenShotPopup") == null) {
            this.GetComponent<GoToDressUpFromScreenShot>().GoToDressupClick();
        }
    }

    public BackToDressupEscape() { }
}
