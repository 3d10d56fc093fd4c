/*
 * Sets up one character in the tap-to-undress game and takes off one item per tap. On Awake it
 * draws a random click count and dresses one slot fewer than that count. Each slot is drawn
 * without repeats from listOfIndices, and its Image is queued in items. Each tap scores a point,
 * plays a smoke puff at the pointer and clears the oldest queued item. The tap made with one click
 * left removes the character from the manager's list, may end the level, and destroys the
 * character shortly after.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterMiniGame4 : MonoBehaviour {

    /// <summary>
    /// Images dressed by DressOneItem, in the order they were dressed; UndressOneItem clears them
    /// from the front.
    /// </summary>
    public List<Image> items = new List<Image>();
    /// <summary>
    /// Slots still free on this character; each pick removes its entry, so no slot is dressed twice
    /// and at most seven items are dressed.
    /// </summary>
    public List<int> listOfIndices = new List<int>() { 0, 1, 2, 3, 4, 5, 6 };
    public int numberOfClicksLeft;
    private Animator anim;

    public void ConfigCharacter () {
        // Integer Random.Range leaves out the upper bound, so with maxClicksOnLevel at 2 the count
        // is always 1, and at 5 it is 1 to 4.
        numberOfClicksLeft = Random.Range(1, UndressingGameManager.maxClicksOnLevel);
        // Starting at 1 dresses one item fewer than the click count, because the final click
        // removes the character instead of an item; for example, 3 clicks dress 2 items.
        for (int i = 1; i < numberOfClicksLeft; i++)
        {
            DressOneItem();
        }
    }

    public void DressOneItem () {
        //get a random index for the list, and make the current index the number saved at that position
        //then remove the element from the list
        int newListIndex = Random.Range(0, listOfIndices.Count);
        int currentIndex = listOfIndices[newListIndex];
        listOfIndices.RemoveAt(newListIndex);
        switch (currentIndex) {
            case 0: //head items
                // Range(0, 2) gives 0 or 1, an even chance of hat or hair.
                int whichOne = Random.Range(0, 2);
                if(whichOne == 0) { //hats
                    int randomHat = Random.Range(0, GlobalVariables.globalVariables.hat.Length);
                    this.GetComponent<Character>().hat.GetComponent<Image>().sprite = GlobalVariables.globalVariables.hat[randomHat];
                    items.Add(this.GetComponent<Character>().hat.GetComponent<Image>());
                } else { //hair
                    int randomHair = Random.Range(0, GlobalVariables.globalVariables.hair.Length);
                    this.GetComponent<Character>().hair.GetComponent<Image>().sprite = GlobalVariables.globalVariables.hair[randomHair];
                    items.Add(this.GetComponent<Character>().hair.GetComponent<Image>());
                }
                break;
            case 1: //glasses
                int randomglasses = Random.Range(0, GlobalVariables.globalVariables.glasses.Length);
                this.GetComponent<Character>().glasses.GetComponent<Image>().sprite = GlobalVariables.globalVariables.glasses[randomglasses];
                items.Add(this.GetComponent<Character>().glasses.GetComponent<Image>());
                break;
            case 2: //jewels
                int randomjewel = Random.Range(0, GlobalVariables.globalVariables.jewels.Length);
                this.GetComponent<Character>().jewel.GetComponent<Image>().sprite = GlobalVariables.globalVariables.jewels[randomjewel];
                items.Add(this.GetComponent<Character>().jewel.GetComponent<Image>());
                break;
            case 3: //upper body clothes
                // Range(0, 3) gives 0, 1 or 2, so the shirt array is used one time in three and
                // the blouse array two times in three; both set the shirt Image.
                int whichone = Random.Range(0, 3);
                if(whichone == 0) { //tops
                    int randomclothe = Random.Range(0, GlobalVariables.globalVariables.shirt.Length);
                    this.GetComponent<Character>().shirt.GetComponent<Image>().sprite = GlobalVariables.globalVariables.shirt[randomclothe];
                    items.Add(this.GetComponent<Character>().shirt.GetComponent<Image>());
                } else { //shirts
                    int randomclothe = Random.Range(0, GlobalVariables.globalVariables.blouse.Length);
                    this.GetComponent<Character>().shirt.GetComponent<Image>().sprite = GlobalVariables.globalVariables.blouse[randomclothe];
                    items.Add(this.GetComponent<Character>().shirt.GetComponent<Image>());
                } 
                    break;
            case 4: //jackets and vestcoats
                // Both branches set the vestcoat Image, so a jacket sprite takes the vestcoat slot
                // instead of a slot of its own.
                int vestcoatOrJacket = Random.Range(0, 2);
                if(vestcoatOrJacket == 0) //vestcoats
                {
                    int randomJacket = Random.Range(0, GlobalVariables.globalVariables.vestcoat.Length);
                    this.GetComponent<Character>().vestcoat.GetComponent<Image>().sprite = GlobalVariables.globalVariables.vestcoat[randomJacket];
                    items.Add(this.GetComponent<Character>().vestcoat.GetComponent<Image>());
                }
                else //jackets
                {
                    int randomJacket = Random.Range(0, GlobalVariables.globalVariables.jacket.Length);
                    this.GetComponent<Character>().vestcoat.GetComponent<Image>().sprite = GlobalVariables.globalVariables.jacket[randomJacket];
                    items.Add(this.GetComponent<Character>().vestcoat.GetComponent<Image>());
                }
                break;
            case 5: //lower body items
                // Unlike the jacket case, pants and skirts each set their own Image.
                int pantsOrSkirt = Random.Range(0, 2);
                if(pantsOrSkirt == 0) //pants
                {
                    int randomPant = Random.Range(0, GlobalVariables.globalVariables.pants.Length);
                    this.GetComponent<Character>().pants.GetComponent<Image>().sprite = GlobalVariables.globalVariables.pants[randomPant];
                    items.Add(this.GetComponent<Character>().pants.GetComponent<Image>());
                }
                else //skirts
                {
                    int randomSkirt = Random.Range(0, GlobalVariables.globalVariables.skirt.Length);
                    this.GetComponent<Character>().skirt.GetComponent<Image>().sprite = GlobalVariables.globalVariables.skirt[randomSkirt];
                    items.Add(this.GetComponent<Character>().skirt.GetComponent<Image>());
                }
                break;
            case 6: //shoes
                int randomShoe = Random.Range(0, GlobalVariables.globalVariables.shoes.Length);
                this.GetComponent<Character>().shoes.GetComponent<Image>().sprite = GlobalVariables.globalVariables.shoes[randomShoe];
                items.Add(this.GetComponent<Character>().shoes.GetComponent<Image>());
                break;
        }
    }

    public void UndressOneItem() {
        // The oldest dressed item gets the transparent sprite, and its object stays active.
        numberOfClicksLeft--;
        items[0].sprite = GlobalVariables.globalVariables.transparentSprite;
        items.RemoveAt(0);
    }

    public void CharacterClicked () {
        // Taps count only while the timer is not paused.
        if (!UndressingGameManager.instance.timer.gamePaused) {
            UndressingGameManager.points++;
            UndressingGameManager.instance.pointsText.text = UndressingGameManager.points.ToString();
            // Playing from normalized time 0 restarts the tap animation on every tap, even
            // mid-play.
            anim.Play("CharacterClicked", 0, 0f);
            // points is the static session score, so only the first tap of the game fades out the
            // hand hint.
            if (UndressingGameManager.points == 1) {
                GameObject.Find("HandAnimationHolder").GetComponent<Animator>().Play("HandFade", 0, 0f);
            }
            // The pointer's screen position is converted to world space, with z forced to 0.
            Vector3 posOfCat = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
            GameObject puffObject = Instantiate(UndressingGameManager.instance.smokePuff, posOfCat, UndressingGameManager.instance.smokePuff.transform.rotation) as GameObject;
            puffObject.transform.GetChild(0).GetComponent<Animation>().Play();
            // With more than one click left, a tap takes off an item; with one left, it removes
            // the character. For example, 3 clicks and 2 items: taps one and two undress, and tap
            // three removes.
            if (numberOfClicksLeft > 1) {
                UndressOneItem();
            } else {
                // Removing the character from the list before the check lets the last character of
                // a level end it; a second tap before the destroy removes nothing and ends no level.
                if (UndressingGameManager.instance.charactersList.Remove(this.gameObject) && UndressingGameManager.instance.CheckForLevelFinished()) {
                    // Clearing a level adds four seconds and raises currentLevel before
                    // SetCatsForLevel runs, so that call builds the next layout.
                    Timer.instance.AddTime(4f);
                    UndressingGameManager.currentLevel++;
                    UndressingGameManager.instance.Invoke("SetCatsForLevel", 0.2f);
                }
                // Destroy is delayed 0.06 s; until then the character stays on screen but is no
                // longer in charactersList.
                Invoke("DestroyCharacter", 0.06f);
            }
            SoundManager.Instance.Play_PuffSound();
        }
    }

    void DestroyCharacter () {
        Destroy(this.gameObject);
    }

    void Awake () {
        // anim must be set before any tap. ConfigCharacter runs on instantiation, so it reads the
        // maxClicksOnLevel in force at that moment.
        anim = GetComponent<Animator>();
        ConfigCharacter();
    }
}
