/*
 * Loads the scene named "Splash" when LoadSpashScreen is invoked.
 */
using UnityEngine;

public class IntroLoading : MonoBehaviour {
	
	public void LoadSpashScreen ()
	{
		Application.LoadLevel("Splash");

	}
}
