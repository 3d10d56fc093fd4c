using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialControler : MonoBehaviour {

	
	public int numberOfClicks;
	public GameObject[] buttons;
	private GameObject animationHolder;
	/// <summary>
	/// Target the holder eases toward each frame in Update; the tutorial steps only change this
	/// value.
	/// </summary>
	Vector3 newPosition;
	bool canPress;
	public GameObject pausePanel;
	// Use this for initialization
	void Awake () {

		animationHolder=transform.parent.gameObject; //holder for animation in order to move it
		numberOfClicks = 0;
	
		canPress=true;
		// Only in scene 4 is the starting target read, and only 0.1 s after Awake rather than at
		// once.
		if(Application.loadedLevel==4)
		{
			StartCoroutine("SetInitialTutorialPosition");
		}
	}
	IEnumerator SetInitialTutorialPosition()
	{
		yield return new WaitForSeconds(0.1f);
		newPosition = GameObject.Find ("PlayMissionButtonAnimationHolder").transform.position;
	}
	

	/// <summary>
	/// canPress blocks repeat clicks for 0.5 s, so a step is not started again while its coroutine
	/// waits.
	/// </summary>
	public void TutorialButtonClicked()
	{
		if(canPress)
		{
			StartCoroutine(TutorialButtonClickedCoroutine());
			StartCoroutine(PressingDisabled());
		}
	}
	IEnumerator PressingDisabled()
	{
		canPress=false;
		yield return new WaitForSeconds(0.5f);
		canPress=true;
	}
	public IEnumerator TutorialButtonClickedCoroutine()
	{
		if(Application.loadedLevel==3)
		{
			// In scene 3 every click selects the same character and numberOfClicks is not used.
			GameObject.Find("SelectCharacter0").transform.GetChild(1).GetComponent<CharacterSelection>().CharacterSelectClicked();
		
		}
		if(Application.loadedLevel==4)
		{
			// numberOfClicks is the step index; each case raises it after its wait, except case 5,
			// which raises it first.
			switch(numberOfClicks)
			{
			case 0:
				//START MISSION CLICKED
				GameObject.Find ("PlayContinueMissionButton").GetComponent<PlayMission>().PlayMissionClicked();
				yield return new WaitForSeconds(0.52f);
						newPosition = buttons[0].transform.position;
						numberOfClicks+=1;
			break;
			case 1:
						//SELECT CLOTHING CATEGORY : HAT
						buttons[0].GetComponent<CategoryItem>().OnClick();
						yield return new WaitForSeconds(0.4f);
						newPosition = buttons[1].transform.position;
						numberOfClicks+=1;
			break;
			case 2:
						
						//SELECTR CLOTHING ITEM: BLUE HAT
						buttons[1].GetComponent<CategoryItem>().OnClick();
						yield return new WaitForSeconds(0.26f);
						newPosition = buttons[2].transform.position;
						numberOfClicks+=1;
			break;
			case 3:
						//BACK TO PREVIOUS MENU:HATS
						buttons[2].GetComponent<BackToPreviousCategory>().OnCLick();
						yield return new WaitForSeconds(0.26f);
						newPosition = buttons[3].transform.position;
						numberOfClicks+=1;
			break;
			case 4:
						//SELECT :BLUE SHOES
						buttons[3].GetComponent<VacumScript>().ToggleVacumeButtonPressed();
						yield return new WaitForSeconds(0.26f);
						newPosition = new Vector3(1f,3.8f,0f); //position after clicking a closet
						numberOfClicks++;
						yield return new WaitForSeconds(0.4f);
						transform.parent.GetComponent<Animator>().Play("TutorialDraggingAnimation",0,0);

			break;
			// Step 5 advances only once currentItems[3] is null; Update polls this every frame.
			case 5:
						
						if(ClothesManager.currentItems[3]==null) //it changed to case 6 before method end had a chance to close this if statement, so it's not enought to check if level==x, need the whole canhange to take place
						{
										numberOfClicks++;
										transform.parent.GetComponent<Animator>().Play("TutorialIdle",0,0);
										yield return new WaitForSeconds(0.26f);
										newPosition = buttons[3].transform.position;
						}
			break;
			case 6:
						//TAKE THE BLUE HAT OFF
						buttons[3].GetComponent<VacumScript>().ToggleVacumeButtonPressed();
						yield return new WaitForSeconds(0.26f);
						newPosition = buttons[4].transform.position;
						numberOfClicks+=1;
			break;
			case 7:
						//PAUSE
						GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(pausePanel);
						pausePanel.GetComponent<SoundSettings>().InitialiseSoundSettings();
						yield return new WaitForSeconds(0.5f);
						newPosition = buttons[5].transform.position;
						numberOfClicks+=1;
			break;
			case 8:
						
						//RESUME
						GameObject.Find("Canvas").GetComponent<MenuManager>().ClosePopUpMenu(pausePanel);

						//SAVE TUTORIAL PREF
						PlayerPrefs.SetInt("Tutorial",1);

						//ELIMINATE ANIMATION HOLDER
						newPosition = Vector3.zero;
						transform.parent.GetComponent<Animator>().Play("TutorialDeparting",0,0);
						yield return new WaitForSeconds(1.5f);

						//RECALL HINT BY TIMER
						GameObject.Find("ShowHintHolder").GetComponent<HintShowerControler>().InvokeRepeating("ShowAppropriateHint",2f,2f);
						// Destroying the parent also removes this component, so nothing runs after
						// this line.
						Destroy(transform.parent.gameObject);
			break;
			}
		}
	}
	void Update () {

		// Eases about 7 times the remaining gap per second; at 60 fps each frame covers about 12%
		// of the distance.
		animationHolder.transform.position = Vector3.Lerp(animationHolder.transform.position,newPosition,Time.deltaTime*7);

		//IF NUMBER OF CLICKS IS WHANGED 
		if(numberOfClicks==5&&ClothesManager.currentItems[3]==null)
		{
			canPress=true;
			StartCoroutine(TutorialButtonClickedCoroutine());
		}
	}

}
