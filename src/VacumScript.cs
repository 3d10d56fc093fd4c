/*
 * Drives a toggle that serves as either the vacuum or the shower button; Awake picks the off
 * sprite by GameObject name. ToggleVacumeButtonPressed acts only while ClothesManager's hit count
 * differs from resultItems.Count. It flips the static flag, vacumeOn or showerOn, that belongs to
 * whichever ClothesManager button is active. Turning a tool on shows the gray overlay and disables
 * and dims the back, finish and pause buttons to alpha 0.3. It then places and shows the vacuum or
 * cleaning cloth, and turning the tool off reverses this.
 */
using UnityEngine;
using UnityEngine.UI;

public class VacumScript : MonoBehaviour {
	public Sprite vacumeOn;
	public Sprite vacumeOff;
	public Sprite showerOn;
	public Sprite showerOff;
	
	public GameObject vacuum;
	public GameObject cleaningCloth;
	public GameObject grayImageForDisablingItemClick;
	public GameObject backButton;
	public GameObject finishButton;
	public GameObject pauseButton;
	public GameObject pauseIcon;

	private GameObject icon;
	
	void Awake(){
		// The first child must hold the Image whose sprite tracks the on/off state.
		icon = transform.GetChild(0).gameObject;

		if(name == "VacumButton")
			icon.GetComponent<Image>().sprite = vacumeOff;
		if(name == "ShowerButton")
			icon.GetComponent<Image>().sprite = showerOff;
	}
	
	public void ToggleVacumeButtonPressed(){
		if(ClothesManager.instance.CheckHowManuHits()!=ClothesManager.resultItems.Count){
			// The vacuum checks come first, so if both ClothesManager buttons were active the
			// shower branches would never run.
			if(ClothesManager.instance.vacumeButton.activeInHierarchy && ClothesManager.vacumeOn ){
				ClothesManager.vacumeOn = false;
				icon.GetComponent<Image>().sprite = vacumeOff;
				grayImageForDisablingItemClick.SetActive(false);
				backButton.GetComponent<Button>().enabled = true;
				finishButton.GetComponent<Button>().enabled = true;
				pauseButton.GetComponent<Button>().enabled = true;
				// The back button's colour is reused, so all four images also take its RGB, not
				// just alpha 1.
				Color c1 = backButton.GetComponent<Image>().color;
				c1.a = 1;
				backButton.GetComponent<Image>().color = c1;
				finishButton.GetComponent<Image>().color = c1;
				pauseButton.GetComponent<Image>().color = c1;
				pauseIcon.GetComponent<Image>().color = c1;

				vacuum.SetActive(false);
				SoundManager.Instance.Stop_VacuumTurnOnSound();
				// ClothesManager's finishButton ends active only if some currentItems slot is
				// filled and previousCategoryHolder is empty; an empty array leaves it unchanged.
				for(int i = 0; i < ClothesManager.currentItems.Length; i++){
					if(ClothesManager.currentItems[i]!=null && ClothesManager.instance.backToPreviousCategoryButton.GetComponent<BackToPreviousCategory>().previousCategoryHolder.Count == 0){
						ClothesManager.instance.finishButton.SetActive(true);
						break;
					}else{
						ClothesManager.instance.finishButton.SetActive(false);
					}
				}
				ResetItemsScale();
			}else if(ClothesManager.instance.vacumeButton.activeInHierarchy && !ClothesManager.vacumeOn){
				ClothesManager.vacumeOn = true;
				icon.GetComponent<Image>().sprite = vacumeOn;
				grayImageForDisablingItemClick.SetActive(true);
				backButton.GetComponent<Button>().enabled = false;
				finishButton.GetComponent<Button>().enabled = false;
				pauseButton.GetComponent<Button>().enabled = false;
				Color c2 = backButton.GetComponent<Image>().color;
				c2.a = 0.3f;
				backButton.GetComponent<Image>().color = c2;
				finishButton.GetComponent<Image>().color = c2;
				pauseButton.GetComponent<Image>().color = c2;
				pauseIcon.GetComponent<Image>().color = c2;

				// The vacuum goes back to the same start position each time it is switched on.
				vacuum.transform.localPosition = new Vector3(1.44f,10.2f,1);
				vacuum.SetActive(true);
				SoundManager.Instance.Play_VacuumTurnOnSound();
			}else if(ClothesManager.instance.showerButton.activeInHierarchy && ClothesManager.showerOn){
				ClothesManager.showerOn = false;
				icon.GetComponent<Image>().sprite = showerOff;
				grayImageForDisablingItemClick.SetActive(false);
				backButton.GetComponent<Button>().enabled = true;
				finishButton.GetComponent<Button>().enabled = true;
				pauseButton.GetComponent<Button>().enabled = true;
				Color c1 = backButton.GetComponent<Image>().color;
				c1.a = 1;
				backButton.GetComponent<Image>().color = c1;
				finishButton.GetComponent<Image>().color = c1;
				pauseButton.GetComponent<Image>().color = c1;
				pauseIcon.GetComponent<Image>().color = c1;

				cleaningCloth.SetActive(false);
			}else if(ClothesManager.instance.showerButton.activeInHierarchy && !ClothesManager.showerOn){
				ClothesManager.showerOn = true;
				icon.GetComponent<Image>().sprite = showerOn;
				grayImageForDisablingItemClick.SetActive(true);
				backButton.GetComponent<Button>().enabled = false;
				finishButton.GetComponent<Button>().enabled = false;
				pauseButton.GetComponent<Button>().enabled = false;
				// The alpha of 0.3 on the back button's colour dims the four controls while the
				// cloth is in use.
				Color c2 = backButton.GetComponent<Image>().color;
				c2.a = 0.3f;
				backButton.GetComponent<Image>().color = c2;
				finishButton.GetComponent<Image>().color = c2;
				pauseButton.GetComponent<Image>().color = c2;
				pauseIcon.GetComponent<Image>().color = c2;

				cleaningCloth.transform.localPosition = new Vector3(0,10.4f,1);
				cleaningCloth.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Plays Idle on the Animator of each of the selected Character's nine clothing slots' parents,
	/// then sets each of those parents' scale back to 1.
	/// </summary>
	private void ResetItemsScale(){
		Character c = ClothesManager.instance.selectedCharacter.GetComponent<Character>();
		c.glasses.transform.parent.GetComponent<Animator>().Play("Idle");
		c.hat.transform.parent.GetComponent<Animator>().Play("Idle");
		c.shirt.transform.parent.GetComponent<Animator>().Play("Idle");
		c.vestcoat.transform.parent.GetComponent<Animator>().Play("Idle");
		c.dress.transform.parent.GetComponent<Animator>().Play("Idle");
		c.jewel.transform.parent.GetComponent<Animator>().Play("Idle");
		c.shoes.transform.parent.GetComponent<Animator>().Play("Idle");
		c.pants.transform.parent.GetComponent<Animator>().Play("Idle");
		c.skirt.transform.parent.GetComponent<Animator>().Play("Idle");

		c.glasses.transform.parent.transform.localScale = new Vector3(1,1,1);
		c.hat.transform.parent.transform.localScale = new Vector3(1,1,1);
		c.shirt.transform.parent.transform.localScale = new Vector3(1,1,1);
		c.vestcoat.transform.parent.transform.localScale = new Vector3(1,1,1);
		c.dress.transform.parent.transform.localScale = new Vector3(1,1,1);
		c.jewel.transform.parent.transform.localScale = new Vector3(1,1,1);
		c.shoes.transform.parent.transform.localScale = new Vector3(1,1,1);
		c.pants.transform.parent.transform.localScale = new Vector3(1,1,1);
		c.skirt.transform.parent.transform.localScale = new Vector3(1,1,1);
	}

}
