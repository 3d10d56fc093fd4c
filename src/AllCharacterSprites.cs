/*
 * Darkens every UI Image in allSprites and shows doneImage, or undoes both. Calling the two
 * methods in turn restores the colours, because each shifts the colour by a fixed step rather than
 * setting an absolute value.
 */
using UnityEngine;

public class AllCharacterSprites : MonoBehaviour {

    public GameObject[] allSprites;
    public GameObject doneImage;

    public void FadeDressedCharacter()
    {
        for(int i = 0; i < allSprites.Length; i++)
        {
            if(allSprites[i] != null)
            {
                Color c = allSprites[i].GetComponent<UnityEngine.UI.Image>().color;
                // Alpha is left alone. For example, white (1,1,1) becomes (0.7,0.7,0.7), and a
                // second fade without a restore in between would give 0.4.
                c.r -= 0.3f;
                c.g -= 0.3f;
                c.b -= 0.3f;
                allSprites[i].GetComponent<UnityEngine.UI.Image>().color = c;
            }

        }
        doneImage.SetActive(true);
    }
    public void ReturnCharactersColoursToNormal()
    {
        for (int i = 0; i < allSprites.Length; i++)
        {
            if (allSprites[i] != null)
            {
                Color c = allSprites[i].GetComponent<UnityEngine.UI.Image>().color;
                c.r += 0.3f;
                c.g += 0.3f;
                c.b += 0.3f;
                allSprites[i].GetComponent<UnityEngine.UI.Image>().color = c;
            }

        }
        doneImage.SetActive(false);
    }
}
