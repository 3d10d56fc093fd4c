/*
 * Cleans make-up and hair back to defaults when the object named ClothTrigger passes over this
 * part while the shower is on. The part's own name selects the action. Eyebrows, lashes and eyes
 * are reset through triggers on one shared Animator, hair and blush by playing a state directly,
 * and ClothesManager's make-up and item records are updated to match.
 */
using UnityEngine;


public class MakeUpScript : MonoBehaviour
{
    Animator anim;
    Animator anim2;
    Animator anim3;


    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name == "ClothTrigger")
        {
            if (ClothesManager.showerOn)
            {
                // The eyebrows' grandparent Animator is used for all three eye-area resets, which
                // is why each of them checks it against the other two reset states.
                anim = ClothesManager.instance.selectedCharacter.GetComponent<Character>().eyebrowLeft.transform.parent.transform.parent.GetComponent<Animator>();

                anim2 = ClothesManager.instance.selectedCharacter.GetComponent<Character>().hair.transform.parent.GetComponent<Animator>();

                anim3 = ClothesManager.instance.selectedCharacter.GetComponent<Character>().blush.transform.parent.GetComponent<Animator>();

                if (name == "EyeBrowLeft")
                {
                    // A reset starts only while the shared Animator is not in either of the other
                    // two reset states. IsName matches the exact spelling, so these strings must
                    // equal the controller's state names.
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("EyelashesChangeToDefault"))
                    {
                        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("EyeschangeToDefault"))
                        {
                            // Disabling the collider stops later passes from firing this reset
                            // again.
                            GetComponent<BoxCollider2D>().enabled = false;
                            anim.SetTrigger("BrowsToDef");
                            ClothesManager.currentMakeUp[2] = ClothesManager.instance.defaultEyebrows;
                        }
                    }
                }

                if (name == "LashLeft")
                {
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("EyebrowsChangeToDefault"))
                    {
                        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("EyeschangeToDefault"))
                        {
                            GetComponent<BoxCollider2D>().enabled = false;
                            anim.SetTrigger("LashesToDef");
                            ClothesManager.currentMakeUp[3] = ClothesManager.instance.defaultEyelashes;
                        }
                    }
                }
                if (name == "EyeLeft")
                {
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("EyebrowsChangeToDefault"))
                    {
                        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("EyelashesChangeToDefault"))
                        {
                            GetComponent<BoxCollider2D>().enabled = false;
                            anim.SetTrigger("EyesToDef");
                            ClothesManager.currentMakeUp[5] = ClothesManager.instance.defaultEyes;
                        }
                    }
                }
                if (name == "Hair")
                {
                    if (!anim2.GetCurrentAnimatorStateInfo(0).IsName("HairToDefault"))
                    {
                        GetComponent<BoxCollider2D>().enabled = false;
                        anim2.Play("HairToDefault");
                        // Hair clears currentItems[0], the same index the Hat case in ClothScript
                        // clears, and then refreshes the progress bar.
                        ClothesManager.currentItems[0] = null;
                        ClothesManager.instance.defaultEyes.GetComponent<CategoryItem>().SetProgressBar();
                    }
                }
                if (name == "Blush")
                {
                    if (!anim3.GetCurrentAnimatorStateInfo(0).IsName("BlushToDefault"))
                    {
                        GetComponent<BoxCollider2D>().enabled = false;
                        anim3.Play("BlushToDefault");
                        // Blush sets its make-up slot to null, while the eye-area resets store the
                        // default items instead.
                        ClothesManager.currentMakeUp[0] = null;
                    }
                }
            }

            // The clean sound plays on every ClothTrigger entry, including when the shower is off.
            SoundManager.Instance.Play_MakeUpCleaned();
        }
    }
}
