/*
 * Lets the vacuum tool strip clothing from the selected character: when the object named
 * VacuumTrigger enters this item's trigger, the item's own GameObject name picks which slot of the
 * Character to act on. If vacuuming is on and that slot shows a real sprite, the collider is
 * switched off, the slot's parent Animator plays VacuumeIn, and SetSpriteToNull runs after a short
 * delay. That method blanks the sprite, clears the matching ClothesManager.currentItems entry and
 * refreshes the progress bar through the default eyes' CategoryItem.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ClothScript : MonoBehaviour {

    static Dictionary<string, int> ct, cu;

    /// <summary>
    /// Unity calls this when another 2D collider enters this object's trigger, and at least one of
    /// the two needs a Rigidbody2D for it to fire.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        // Only the vacuum's trigger counts; the exact GameObject name decides, so any other
        // collider entering is ignored.
        if(coll.gameObject.name == "VacuumTrigger")
        {
            // This switch and the one in SetSpriteToNull both key on this object's name, so a
            // scene object that is renamed or not listed here falls to default and is not
            // vacuumed.
            switch (name)
            {
                case "Hat":
                    // Nothing happens unless vacuuming is on and the slot is worn. A slot whose
                    // sprite equals transparentSprite counts as empty, so vacuuming a bare slot
                    // plays no animation and clears nothing.
                    if (ClothesManager.vacumeOn && ClothesManager.instance.selectedCharacter.GetComponent<Character>().hat.GetComponent<Image>().sprite != GlobalVariables.globalVariables.transparentSprite)
                    {
                        // Turning off this item's collider keeps further trigger entries during
                        // the animation from playing it again and queuing a second delayed clear.
                        GetComponent<BoxCollider2D>().enabled = false;
                        // The animation runs on the Animator of the slot's parent, not on the slot
                        // itself.
                        ClothesManager.instance.selectedCharacter.GetComponent<Character>().hat.transform.parent.GetComponent<Animator>().Play("VacuumeIn");
                        // Invoke finds the method by its string name, so renaming SetSpriteToNull
                        // breaks this call. The 0.32 second delay leaves the garment visible while
                        // VacuumeIn starts.
                        Invoke("SetSpriteToNull", 0.32f);
                    }
                    break;
                case "Glasses":
                    if (ClothesManager.vacumeOn && ClothesManager.instance.selectedCharacter.GetComponent<Character>().glasses.GetComponent<Image>().sprite != GlobalVariables.globalVariables.transparentSprite)
                    {
                        GetComponent<BoxCollider2D>().enabled = false;
                        ClothesManager.instance.selectedCharacter.GetComponent<Character>().glasses.transform.parent.GetComponent<Animator>().Play("VacuumeIn");
                        Invoke("SetSpriteToNull", 0.32f);
                    }
                    break;
                case "Shirt":
                    if (ClothesManager.vacumeOn && ClothesManager.instance.selectedCharacter.GetComponent<Character>().shirt.GetComponent<Image>().sprite != GlobalVariables.globalVariables.transparentSprite)
                    {
                        GetComponent<BoxCollider2D>().enabled = false;
                        ClothesManager.instance.selectedCharacter.GetComponent<Character>().shirt.transform.parent.GetComponent<Animator>().Play("VacuumeIn");
                        Invoke("SetSpriteToNull", 0.32f);
                    }
                    break;
                case "Vestcoat":
                    if (ClothesManager.vacumeOn && ClothesManager.instance.selectedCharacter.GetComponent<Character>().vestcoat.GetComponent<Image>().sprite != GlobalVariables.globalVariables.transparentSprite)
                    {
                        GetComponent<BoxCollider2D>().enabled = false;
                        ClothesManager.instance.selectedCharacter.GetComponent<Character>().vestcoat.transform.parent.GetComponent<Animator>().Play("VacuumeIn");
                        Invoke("SetSpriteToNull", 0.32f);
                    }
                    break;
                case "Dress":
                    if (ClothesManager.vacumeOn && ClothesManager.instance.selectedCharacter.GetComponent<Character>().dress.GetComponent<Image>().sprite != GlobalVariables.globalVariables.transparentSprite)
                    {
                        GetComponent<BoxCollider2D>().enabled = false;
                        ClothesManager.instance.selectedCharacter.GetComponent<Character>().dress.transform.parent.GetComponent<Animator>().Play("VacuumeIn");
                        Invoke("SetSpriteToNull", 0.32f);
                    }
                    break;
                case "Jewel":
                    if (ClothesManager.vacumeOn && ClothesManager.instance.selectedCharacter.GetComponent<Character>().jewel.GetComponent<Image>().sprite != GlobalVariables.globalVariables.transparentSprite)
                    {
                        GetComponent<BoxCollider2D>().enabled = false;
                        ClothesManager.instance.selectedCharacter.GetComponent<Character>().jewel.transform.parent.GetComponent<Animator>().Play("VacuumeIn");
                        Invoke("SetSpriteToNull", 0.32f);
                    }
                    break;
                case "Shoes":
                    if (ClothesManager.vacumeOn && ClothesManager.instance.selectedCharacter.GetComponent<Character>().shoes.GetComponent<Image>().sprite != GlobalVariables.globalVariables.transparentSprite)
                    {
                        GetComponent<BoxCollider2D>().enabled = false;
                        ClothesManager.instance.selectedCharacter.GetComponent<Character>().shoes.transform.parent.GetComponent<Animator>().Play("VacuumeIn");
                        Invoke("SetSpriteToNull", 0.32f);
                    }
                    break;
                case "Pants":
                    if (ClothesManager.vacumeOn && ClothesManager.instance.selectedCharacter.GetComponent<Character>().pants.GetComponent<Image>().sprite != GlobalVariables.globalVariables.transparentSprite)
                    {
                        GetComponent<BoxCollider2D>().enabled = false;
                        ClothesManager.instance.selectedCharacter.GetComponent<Character>().pants.transform.parent.GetComponent<Animator>().Play("VacuumeIn");
                        Invoke("SetSpriteToNull", 0.32f);
                    }
                    break;
                case "Skirt":
                    if (ClothesManager.vacumeOn && ClothesManager.instance.selectedCharacter.GetComponent<Character>().skirt.GetComponent<Image>().sprite != GlobalVariables.globalVariables.transparentSprite)
                    {
                        GetComponent<BoxCollider2D>().enabled = false;
                        ClothesManager.instance.selectedCharacter.GetComponent<Character>().skirt.transform.parent.GetComponent<Animator>().Play("VacuumeIn");
                        Invoke("SetSpriteToNull", 0.32f);
                    }
                    break;
                default:
                    break;
            }

            
            // The sound plays for every VacuumTrigger entry, even when vacuuming is off, the slot
            // was empty or the name matched no case.
            SoundManager.Instance.Play_ClothVacumed();
        }
    }

    /// <summary>
    /// Blanks one slot after the delay set in OnTriggerEnter2D. Despite the name, the sprite is set
    /// to transparentSprite rather than null, so it stays equal to the empty marker that the checks
    /// above and RestartClothes use. ClothesManager.instance.selectedCharacter is read again here,
    /// so the change goes to whichever character is selected when the delay ends.
    /// </summary>
    public void SetSpriteToNull()
    {
        switch (name)
        {
            case "Hat":
                ClothesManager.instance.selectedCharacter.GetComponent<Character>().hat.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
                // Each case clears one currentItems index: Hat 0, Glasses 1, Shirt and Dress 3,
                // Vestcoat 4, Pants and Skirt 5, Shoes 6, Jewel 7. No case here clears index 2.
                ClothesManager.currentItems[0] = null;
                // After the slot is cleared, each case calls SetProgressBar on the CategoryItem
                // attached to ClothesManager's default eyes object.
                ClothesManager.instance.defaultEyes.GetComponent<CategoryItem>().SetProgressBar();
                break;
            case "Glasses":
                ClothesManager.instance.selectedCharacter.GetComponent<Character>().glasses.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
                ClothesManager.currentItems[1] = null;
                ClothesManager.instance.defaultEyes.GetComponent<CategoryItem>().SetProgressBar();
                break;
            case "Shirt":
                ClothesManager.instance.selectedCharacter.GetComponent<Character>().shirt.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
                ClothesManager.currentItems[3] = null;
                ClothesManager.instance.defaultEyes.GetComponent<CategoryItem>().SetProgressBar();
                break;
            case "Vestcoat":
                ClothesManager.instance.selectedCharacter.GetComponent<Character>().vestcoat.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
                ClothesManager.currentItems[4] = null;
                ClothesManager.instance.defaultEyes.GetComponent<CategoryItem>().SetProgressBar();
                break;
            case "Dress":
                ClothesManager.instance.selectedCharacter.GetComponent<Character>().dress.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
                // Dress shares index 3 with Shirt, so removing either one empties the same entry.
                ClothesManager.currentItems[3] = null;
                ClothesManager.instance.defaultEyes.GetComponent<CategoryItem>().SetProgressBar();
                break;
            case "Jewel":
                ClothesManager.instance.selectedCharacter.GetComponent<Character>().jewel.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
                ClothesManager.currentItems[7] = null;
                ClothesManager.instance.defaultEyes.GetComponent<CategoryItem>().SetProgressBar();
                break;
            case "Shoes":
                ClothesManager.instance.selectedCharacter.GetComponent<Character>().shoes.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
                ClothesManager.currentItems[6] = null;
                ClothesManager.instance.defaultEyes.GetComponent<CategoryItem>().SetProgressBar();
                break;
            case "Pants":
                ClothesManager.instance.selectedCharacter.GetComponent<Character>().pants.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
                ClothesManager.currentItems[5] = null;
                ClothesManager.instance.defaultEyes.GetComponent<CategoryItem>().SetProgressBar();
                break;
            case "Skirt":
                ClothesManager.instance.selectedCharacter.GetComponent<Character>().skirt.GetComponent<Image>().sprite = GlobalVariables.globalVariables.transparentSprite;
                // Skirt shares index 5 with Pants in the same way.
                ClothesManager.currentItems[5] = null;
                ClothesManager.instance.defaultEyes.GetComponent<CategoryItem>().SetProgressBar();
                break;
            // An unmatched name changes nothing and skips the progress-bar refresh.
            default:
                break;
        }
    }
}
