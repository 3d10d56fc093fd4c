/*
 * Resets parts of the selected character's face to defaults and switches off animators below this
 * object. The Change methods copy two default sprites, spriteForObject to the left Image and
 * spriteForObject2 to the right. Hair and blush instead get the shared transparent sprite with
 * their colour made fully opaque. Each call looks up ClothesManager.instance and the selected
 * character's Character component again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowerAnimationEvents : MonoBehaviour {

	public void ChangeEyebrowsToDefault()
	{
		ClothesManager.instance.selectedCharacter.GetComponent<Character>().eyebrowLeft.GetComponent<Image>().sprite = ClothesManager.instance.defaultEyebrows.spriteForObject;
		ClothesManager.instance.selectedCharacter.GetComponent<Character>().eyebrowRight.GetComponent<Image>().sprite = ClothesManager.instance.defaultEyebrows.spriteForObject2;
	}

	public void ChangeEyelashesToDefault()
	{
		ClothesManager.instance.selectedCharacter.GetComponent<Character>().eyeLashLeft.GetComponent<Image>().sprite = ClothesManager.instance.defaultEyelashes.spriteForObject;
		ClothesManager.instance.selectedCharacter.GetComponent<Character>().eyeLashRight.GetComponent<Image>().sprite = ClothesManager.instance.defaultEyelashes.spriteForObject2;
	}

	public void ChangeEyesToDefault()
	{
		ClothesManager.instance.selectedCharacter.GetComponent<Character>().leftEye.GetComponent<Image>().sprite = ClothesManager.instance.defaultEyes.spriteForObject;
		ClothesManager.instance.selectedCharacter.GetComponent<Character>().rightEye.GetComponent<Image>().sprite = ClothesManager.instance.defaultEyes.spriteForObject2;
	}

	public void HairToDefault()
	{
		
		ClothesManager.instance.selectedCharacter.GetComponent<Character>().hair.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
		
		// Color is a struct, so it is copied, its alpha set to 1, then assigned back; changing the
		// copy alone would leave the Image untouched.
		Color c = ClothesManager.instance.selectedCharacter.GetComponent<Character>().hair.GetComponent<Image>().color;
		c.a = 1f;
		ClothesManager.instance.selectedCharacter.GetComponent<Character>().hair.GetComponent<Image>().color = c;
	}

    public void TurnInnerAnimatorOff()
    {


        // Expects a first child with an Animator; with no children GetChild throws.
        this.transform.GetChild(0).GetComponent<Animator>().enabled = false;
    }

    public void TurnOffEyesAnimators()
    {
        // Paths are relative to this transform; if one is missing Find returns null and
        // GetComponent throws.
        this.transform.Find("EyeLeft/PupilMaskLeft/PupilLeft").GetComponent<Animator>().enabled = false;
        this.transform.Find("EyeRight/PupilMaskRight/PupilRight").GetComponent<Animator>().enabled = false;
    }

    public void TurnOffEyebrowsAnimators()
    {
        this.transform.Find("EyeLeft/EyebrowLeft").GetComponent<Animator>().enabled = false;
        this.transform.Find("EyeRight/EyebrowRight").GetComponent<Animator>().enabled = false;
    }

    public void TurnOffEyelashesAnimators()
    {
        this.transform.Find("EyeLeft/LashLeft").GetComponent<Animator>().enabled = false;
        this.transform.Find("EyeRight/LashRight").GetComponent<Animator>().enabled = false;
    }


    public void BlushToDefault()
    {

        ClothesManager.instance.selectedCharacter.GetComponent<Character>().blush.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;

        // Same copy, set alpha, assign back step as for the hair.
        Color c = ClothesManager.instance.selectedCharacter.GetComponent<Character>().blush.GetComponent<Image>().color;
        c.a = 1f;
        ClothesManager.instance.selectedCharacter.GetComponent<Character>().blush.GetComponent<Image>().color = c;
    }

}
