using UnityEngine;

public class InterstitialLink : MonoBehaviour {

	public string appLink;
	public Texture startInterstitial;
	public Texture exitInterstitial;
	public string startInterstitialLink;
	public string exitInterstitialLink;
	
	public void GetApp()
	{
		SoundManager.Instance.Play_ButtonClick();
		
		string URL = string.Empty;
		
		// Only the text between the first and second '?' goes into the market URL; links without
		// '?' open unchanged.
		string[] linkParts = appLink.Split ('?');
		if(linkParts.Length > 1)
			URL = "market://details?" + linkParts[1];
		Debug.Log(URL);
		
		if(!string.IsNullOrEmpty(URL))
			Application.OpenURL (URL);
		else
			Application.OpenURL (appLink);
	}

}
