/*
 * Runs the timed undressing game in levels. Awake resets the static level, click limit and score,
 * picks one cat prefab for the whole session, places the first level, and starts the timer after
 * 2.5 s, with the countdown sound at 0.7 s. Each level fills charactersList with cat instances.
 * CharacterMiniGame4 removes them as they are cleared, and when the list is empty it raises
 * currentLevel and calls SetCatsForLevel again. GameOver removes the remaining cats and shows the
 * final score.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UndressingGameManager : MonoBehaviour {

    public GameObject[] cats;
    public static int currentLevel;
    /// <summary>
    /// Exclusive upper bound for each new character's random click count, read in
    /// CharacterMiniGame4.ConfigCharacter.
    /// </summary>
    public static int maxClicksOnLevel;
    public GameObject[] layouts;
    public List<GameObject> charactersList;
    public static int points;
    public Text pointsText;
    public Timer timer;
    public GameObject gameCharacters;

    public GameObject menuManager;
    public GameObject finishedGamePanel;
    public GameObject settingsPanel;
    public GameObject pauseButton;
    public Text score;
    public Text finishMessage;

    public GameObject smokePuff;

    public static UndressingGameManager instance;
    /// <summary>
    /// Chosen once in Awake, so every level uses the same cat prefab.
    /// </summary>
    public static int randomCat;

    public GameObject countDownHolder;
    
    private string[] finishMessages = new string[] {
        "Great job!",
        "Well done!",
        "Congratulations!",
        "Awesome!"
    };

    void Awake () {
        Input.multiTouchEnabled = false;
        charactersList = new List<GameObject>();
        currentLevel = 1;
        maxClicksOnLevel = 2;
        randomCat = Random.Range(0, cats.Length);
        // The cats are built before instance is set; their Awake reads only static fields, not
        // instance.
        SetCatsForLevel();
        points = 0;
        pointsText.text = points.ToString();
        timer = GameObject.Find("Timer").GetComponent<Timer>();
        // With ads removed (stored as 77), the timer and points panels move to y -110 and -120.
        if (PlayerPrefs.GetInt("RemoveAds") == 77){
            timer.transform.parent.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(timer.transform.parent.transform.GetComponent<RectTransform>().anchoredPosition.x,-110);
            pointsText.transform.parent.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(pointsText.transform.parent.transform.GetComponent<RectTransform>().anchoredPosition.x, -120);
        }
        SoundManager.Instance.Invoke("Play_CountDown", 0.7f);
        Invoke("StartGame", 2.5f);
        instance = this;
    }

    public void StartGame()
    {
        timer.gamePaused = false;
        // Destroying countDownHolder is what lets Update respond to Escape, since both of its
        // branches need it to be null.
        Destroy(countDownHolder);
    }

    public void SetCatsForLevel () { //instantiates the cats with the correct positions
        // On every even level the click limit rises by one, up to 5: level 2 gives 3, level 4
        // gives 4, level 6 gives 5, and after that it stays at 5. This runs before instantiation,
        // so the new cats use the raised limit.
        if (currentLevel % 2 == 0 && maxClicksOnLevel < 5) {
            maxClicksOnLevel++;
        }
        // Level 1 places two cats at fixed local positions, and levels 2 to 9 use layouts[1] to
        // layouts[8]. layouts[0] is never read.
        if (currentLevel == 1) {
            GameObject cat = Instantiate(cats[randomCat], Vector3.zero, cats[randomCat].transform.rotation) as GameObject;
            cat.transform.SetParent(gameCharacters.transform);
            cat.transform.localScale = cats[randomCat].transform.localScale;
            cat.transform.localPosition = new Vector3(0,78,0);
            charactersList.Add(cat);
            GameObject cat2 = Instantiate(cats[randomCat], Vector3.zero, cats[randomCat].transform.rotation) as GameObject;
            cat2.transform.SetParent(gameCharacters.transform);
            cat2.transform.localScale = cats[randomCat].transform.localScale;
            cat2.transform.localPosition = new Vector3(0, -171, 0);
            charactersList.Add(cat2);
        } else if(currentLevel < 10){ //level 2 - 9
            foreach (Transform child in layouts[currentLevel-1].transform) {
                // The cat is placed at the layout child's world position. SetParent keeps that
                // world position, and the prefab's scale is then set again as local scale.
                GameObject cat = Instantiate(cats[randomCat], child.transform.position, child.transform.rotation) as GameObject;
                cat.transform.SetParent(gameCharacters.transform);
                cat.transform.localScale = cats[randomCat].transform.localScale;
                charactersList.Add(cat);
            }
        } else { //level 10 and above use the last layout
            foreach (Transform child in layouts[9].transform) {
                GameObject cat = Instantiate(cats[randomCat], child.transform.position, child.transform.rotation) as GameObject;
                cat.transform.SetParent(gameCharacters.transform);
                cat.transform.localScale = cats[randomCat].transform.localScale;
                charactersList.Add(cat);
            }
        }
    }

    public bool CheckForLevelFinished () {
        return (charactersList.Count == 0);
    }

    public void GameOver () {
        foreach(GameObject g in charactersList) {
            Destroy(g);
        }
        charactersList.Clear();
        menuManager.GetComponent<MenuManager>().ShowPopUpMenu(finishedGamePanel);
        int randomIndex = Random.Range(0, finishMessages.Length);
        finishMessage.text = finishMessages[randomIndex];
        // points is the static score built up over all levels of the run.
        score.text = points.ToString();
    }

    void Update () {
        // When paused, Escape closes the settings panel and unpauses. When running, the second
        // branch opens the panel only if it is not already showing.
        if(Input.GetKeyDown(KeyCode.Escape) && timer.gamePaused && countDownHolder == null) {
            menuManager.GetComponent<MenuManager>().ClosePopUpMenu(settingsPanel);
            pauseButton.GetComponent<PauseButtonSettings>().UnpauseGame();
        } else if (Input.GetKeyDown(KeyCode.Escape) && !timer.gamePaused && countDownHolder == null && settingsPanel.activeInHierarchy == false) {
            menuManager.GetComponent<MenuManager>().ShowPopUpMenu(settingsPanel);
            pauseButton.GetComponent<PauseButtonSettings>().PauseGame();
        }
    }
}
