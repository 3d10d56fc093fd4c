/*
 * One memory-game card. A click turns it face up and adds it to the manager's shared clickedCards
 * list, and the click that makes two cards starts a check half a second later. Matching cards
 * share the same index: a match marks both done, plays their done animation and counts a hit,
 * while a mismatch flips both back and makes them clickable again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardScript : MonoBehaviour {
    public Sprite image;
    public bool done;
    /// <summary>
    /// True while the card is face up in the current round; it blocks a second click on the same
    /// card.
    /// </summary>
    private bool turned;
    public int index;

    private Animator anim;

    void Start () {
        GetComponent<SpriteRenderer>().sprite = MemoryGameManager.memoryGameManager.backImage;
        anim = GetComponent<Animator>();
        turned = false;
        done = false;
    }

    void OnMouseDown() {
        // The count check keeps at most two cards face up at once, so further clicks are ignored
        // until CheckCards clears the list.
        if(!MemoryGameManager.gamePaused && MemoryGameManager.clickedCards.Count < 2 && done == false && turned == false) {
            MemoryGameManager.clickedCards.Add(this);
            anim.Play("TurnFront");
            SoundManager.Instance.Play_CardTurn();
            turned = true;
            // Only the card that makes the count two starts the check, so it runs once per pair.
            if(MemoryGameManager.clickedCards.Count == 2) {
                StartCoroutine(CheckCards());
            }
        }
    }

    public void TurnToImage () {
        GetComponent<SpriteRenderer>().sprite = image;
    }

    public void TurnToBack() {
        GetComponent<SpriteRenderer>().sprite = MemoryGameManager.memoryGameManager.backImage;
    }

    public void Paired() {
        GetComponent<SpriteRenderer>().sprite = null;
    }

    IEnumerator CheckCards() {
        yield return new WaitForSeconds(0.5f);
        // The 0.5 s wait leaves the second card visible before the pair is judged.
        if(MemoryGameManager.clickedCards[0].index != MemoryGameManager.clickedCards[1].index) {
            MemoryGameManager.clickedCards[0].gameObject.GetComponent<Animator>().Play("TurnBack");
            MemoryGameManager.clickedCards[1].gameObject.GetComponent<Animator>().Play("TurnBack");
            SoundManager.Instance.Play_WrongCards();
            // turned is reset on both cards, including the one clicked first, so both can be
            // picked again.
            MemoryGameManager.clickedCards[0].GetComponent<CardScript>().turned = false;
            MemoryGameManager.clickedCards[1].GetComponent<CardScript>().turned = false;
            MemoryGameManager.clickedCards.Clear();
        } else {
            SoundManager.Instance.Play_PairedCards();
            MemoryGameManager.clickedCards[0].done = true;
            MemoryGameManager.clickedCards[0].gameObject.GetComponent<Animator>().Play("DoneAnimation");
            MemoryGameManager.clickedCards[1].done = true;
            MemoryGameManager.clickedCards[1].gameObject.GetComponent<Animator>().Play("DoneAnimation");
            MemoryGameManager.clickedCards.Clear();
            MemoryGameManager.hits++;
            // Ten hits end the game, matching the ten pairs that MemoryGameManager deals.
            if(MemoryGameManager.hits == 10)
            {
                SoundManager.Instance.Play_WonSound();
                MemoryGameManager.memoryGameManager.FinishedGame();
            }
        }
    }
}
