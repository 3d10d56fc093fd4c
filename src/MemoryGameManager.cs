/*
 * Sets up and tracks the memory game. Awake resets the shared statics, picks a random card back,
 * draws ten distinct sprites, shuffles twenty indices holding each of 0 to 9 twice, and deals them
 * to the cards. CardScript reads clickedCards, hits, gamePaused and backImage through the static
 * fields. Escape opens or closes the settings popup and sets the pause flag to match, and
 * FinishedGame shows the end panel with a random message.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MemoryGameManager : MonoBehaviour {

    public int size;
    public CardScript[] cards;
    public Sprite[] cardBacks;
    public List<Sprite> listOfAllSprites;
    public List<Sprite> selectedSprites;
    public List<int> randomizedIndices = new List<int>();
    public Sprite backImage;
    /// <summary>
    /// These fields are static, so they keep their values across scene loads; Awake resets them for
    /// each new game.
    /// </summary>
    public static List<CardScript> clickedCards = new List<CardScript>();
    public static int hits;
    public static bool gamePaused;

    public GameObject menuManager;
    public GameObject finishedGamePanel;
    public GameObject settingsPopup;
    public Text finishMessage;

    public static MemoryGameManager memoryGameManager;

    private string[] finishMessages = new string[] {
        "Great job!",
        "Well done!",
        "Congratulations!",
        "Awesome!"
    };

    public void SelectSpritesForGame() { //gets selected all of the sprites randomly
        // Draws without repeats by removing each pick from listOfAllSprites, so the list needs at
        // least ten sprites.
        while(selectedSprites.Count < 10) {
            int rand = Random.Range(0, listOfAllSprites.Count);
            selectedSprites.Add(listOfAllSprites[rand]);
            listOfAllSprites.Remove(listOfAllSprites[rand]);
        }
    }

    public void PauseGame() {
        gamePaused = true;
    }

    public void UnpauseGame() {
        gamePaused = false;
    }

    private void RandomizeIndices () {
        // Each pair index appears twice, so the twenty cards form ten pairs; removing each drawn
        // entry shuffles them without repeats.
        List<int> allIndices = new List<int>() { 0,1,2,3,4,5,6,7,8,9,0,1,2,3,4,5,6,7,8,9 };
        while (randomizedIndices.Count < 20) {
            int randomIndex = Random.Range(0, allIndices.Count);
            randomizedIndices.Add(allIndices[randomIndex]);
            allIndices.Remove(allIndices[randomIndex]);
        }
    }

    public void SetSpritesAndIndicesToCards () {
        // Card i gets pair index randomizedIndices[i] and that pair's sprite. For example, if
        // randomizedIndices[4] is 7, card 4 shows selectedSprites[7] and matches the other card
        // holding 7. cards needs twenty entries.
        for (int i = 0; i < randomizedIndices.Count; i++) {
            cards[i].index = randomizedIndices[i];
            cards[i].image = selectedSprites[randomizedIndices[i]];
            cards[i].GetComponent<SpriteRenderer>().sprite = backImage;
        }
    }

    public void FinishedGame () {
        menuManager.GetComponent<MenuManager>().ShowPopUpMenu(finishedGamePanel);
        int randomIndex = Random.Range(0, finishMessages.Length);
        finishMessage.text = finishMessages[randomIndex];
    }

    void Awake () {
        gamePaused = false;
        hits = 0;
        int randIndexBack = Random.Range(0, cardBacks.Length);
        backImage = cardBacks[randIndexBack];
        // Set before dealing, so CardScript.Start can read backImage through this static
        // reference.
        memoryGameManager = this;
        clickedCards.Clear();
        SelectSpritesForGame();
        RandomizeIndices();
        SetSpritesAndIndicesToCards();
    }

    void Update() {
        if(Input.GetKeyDown(KeyCode.Escape) && settingsPopup.activeInHierarchy) {
            gamePaused = false;
            menuManager.GetComponent<MenuManager>().ClosePopUpMenu(settingsPopup);
        } else if(Input.GetKeyDown(KeyCode.Escape) && !settingsPopup.activeInHierarchy) {
            gamePaused = true;
            menuManager.GetComponent<MenuManager>().ShowPopUpMenu(settingsPopup);
        }
    }

}
