using UnityEngine;
using UnityEngine.UI;

public class VacuumMakeupAE : MonoBehaviour {


    private void SetTransparentImageForClothes () {
        // The first child gets the transparent sprite, which hides it.
        transform.GetChild(0).GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite; //makeup with vacuum at the end
    }
}
