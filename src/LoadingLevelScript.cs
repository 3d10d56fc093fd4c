/*
 * Picks the next scene from the last loaded level: 3 loads Level, 4 loads CharacterSelect, and any
 * other value loads nothing.
 */
using UnityEngine;

public class LoadingLevelScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    { if(GlobalVariables.lastLoadedLevel == 3)
            Application.LoadLevel("Level");
         else if(GlobalVariables.lastLoadedLevel == 4)
        {
            Application.LoadLevel("CharacterSelect");
        }
    }
}
