using UnityEngine;

public class OfferWallLink : MonoBehaviour {

	[SerializeField]
	public string appLink;
	
	public void GetApp()
	{
		SoundManager.Instance.Play_ButtonClick();
		
		string URL = string.Empty;
		
		// Same rewrite as InterstitialLink: a link lacking '?' is opened as given.
		string[] linkParts = appLink.Split ('?');
		if(linkParts.Length > 1)
			URL = "market://details?" + linkParts[1];
		Debug.Log(URL);
		
		if(!string.IsNullOrEmpty(URL))
			Application.OpenURL(URL);
		else
			Application.OpenURL (appLink);
	}
}
