/*
 * Sets the Timer object's gamePaused flag from the pause controls. The button stays
 * non-interactable for 2.4 s after Awake, and for 1.7 s after an unpause request, with the flag
 * clearing 1 s in.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseButtonSettings : MonoBehaviour {

	void Awake(){
		GetComponent<Button>().interactable = false;
		Invoke("SetButtonInteractable" , 2.4f);
	}

	public void SetButtonInteractable(){
		GetComponent<Button>().interactable = true;
	}
	
	public void PauseGame(){
		GameObject.Find("Timer").GetComponent<Timer>().gamePaused = true;
	}
	public void UnpauseGame(){
		GetComponent<Button>().interactable = false;
		Invoke("UnpauseInvoker" , 1);
	}

	public void UnpauseInvoker(){
		GameObject.Find("Timer").GetComponent<Timer>().gamePaused = false;
		Invoke("SetButtonInteractable" , 0.7f);
	}
}
