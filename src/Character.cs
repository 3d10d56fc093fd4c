/*
 * Holds references to each body-part and clothing GameObject of one character, plus matching
 * collider objects, and can reset the outfit to a blank look. Each part is a UI Image whose sprite
 * is swapped. ClothScript treats a slot whose sprite is GlobalVariables' transparentSprite as
 * empty, so that sprite marks that nothing is worn.
 */
using UnityEngine;
using UnityEngine.UI;

public class Character : MonoBehaviour
{

    /// <summary>
    /// Every part field used below must be assigned and carry an Image component, because
    /// RestartClothes and ClothScript call GetComponent&lt;Image&gt;() on them without checks.
    /// </summary>
    public GameObject hat;
    public GameObject glasses;
    public GameObject shirt;
    public GameObject vestcoat;
    public GameObject dress;
    public GameObject pants;
    public GameObject skirt;
    public GameObject shoes;
    public GameObject jewel;
    public GameObject hair;
    public GameObject blush;
    public GameObject lipstick;
    public GameObject eyebrowLeft;
    public GameObject eyebrowRight;
    public GameObject eyeLashLeft;
    public GameObject eyeLashRight;
    public GameObject mascaraLeft;
    public GameObject mascaraRight;
    public GameObject leftEye;
    public GameObject rightEye;

    /// <summary>
    /// Collider objects exist only for some parts. For paired features such as eyebrows, lashes and
    /// eyes there is only a left collider.
    /// </summary>
    public GameObject hatCollider;
    public GameObject glassesCollider;
    public GameObject shirtCollider;
    public GameObject vestcoatCollider;
    public GameObject dressCollider;

    public GameObject pantsCollider;
    public GameObject skirtCollider;
    public GameObject shoesCollider;
    public GameObject jewelCollider;
    public GameObject hairCollider;
    public GameObject blushCollider;
    public GameObject lipstickCollider;
    public GameObject eyebrowLeftCollider;

    public GameObject eyeLashLeftCollider;
    public GameObject leftEyeCollider;

    public GameObject[] clothesIndices;

    /// <summary>
    /// Resets the outfit: garments, blush, lipstick and mascara become transparent, while eyebrows,
    /// eyelashes and eyes take the default items from ClothesManager, with the left side from
    /// spriteForObject and the right from spriteForObject2. Both GlobalVariables.globalVariables
    /// and ClothesManager.instance must already exist when this runs.
    /// </summary>
    public void RestartClothes()
    {
        hat.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        glasses.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        shirt.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        vestcoat.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        dress.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        pants.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        skirt.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        shoes.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        jewel.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        hair.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        blush.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        lipstick.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        // These features are reset to their default items rather than made transparent.
        eyebrowLeft.GetComponent<Image>().sprite = ClothesManager.instance.defaultEyebrows.spriteForObject;
        eyebrowRight.GetComponent<Image>().sprite = ClothesManager.instance.defaultEyebrows.spriteForObject2;

        eyeLashLeft.GetComponent<Image>().sprite = ClothesManager.instance.defaultEyelashes.spriteForObject;
        eyeLashRight.GetComponent<Image>().sprite = ClothesManager.instance.defaultEyelashes.spriteForObject2;
        leftEye.GetComponent<Image>().sprite = ClothesManager.instance.defaultEyes.spriteForObject;
        rightEye.GetComponent<Image>().sprite = ClothesManager.instance.defaultEyes.spriteForObject2;
        mascaraLeft.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        mascaraRight.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
        
    }

}
