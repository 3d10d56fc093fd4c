/*
 * Plays fade animations on two overlay images and exposes the last awakened instance through a
 * static field.
 */
using UnityEngine;

public class TransitionControler : MonoBehaviour
{

	public GameObject transitionImage;
    public GameObject whiteTransitionImage;
    Animator anim;
	public static TransitionControler instance;

	// Use this for initialization
	void Awake ()
	{
		anim = transitionImage.GetComponent<Animator> ();
        instance = this;
	}


	public void FadeToBlack()
    {
        // The image is activated before Play so its Animator is running.
        transitionImage.SetActive(true);
        anim.Play("FadeToBlack");
    }

    public void FadeToWhiteAndBack()
    {
        whiteTransitionImage.SetActive(true);
        whiteTransitionImage.GetComponent<Animator>().Play("FadeToWhiteAndBack");
    }
}
