/*
 * Switches scenes behind a fade. Each public method starts the fade to black, then a coroutine
 * waits half a second before loading the target scene by name.
 */
using UnityEngine;
using System.Collections;

public class RunMiniGames : MonoBehaviour {

	#region Unity methods

	public void GoToMiniGame(int i)
	{
		TransitionControler.instance.FadeToBlack();
		StartCoroutine(ToMiniGame(i));
	}
	
	IEnumerator ToMiniGame(int i)
	{
		yield return new WaitForSeconds(0.5f);
        // The scene name is built from the index, so 3 loads "MiniGame_3".
        Application.LoadLevel("MiniGame_" + i.ToString());
	}

	public void GoToMiniGameSelectScene()
	{
		TransitionControler.instance.FadeToBlack();
		StartCoroutine(ToMiniGameSelectScene());
	}
	
	IEnumerator ToMiniGameSelectScene()
	{
        // The flag is stored before the wait, so it is already set when the scene loads.
        PlayerPrefs.SetInt("ToMiniGameSelect", 1);
		yield return new WaitForSeconds(0.5f);

        Application.LoadLevel("MiniGameSelect");
	}
	#endregion
	
}
