using UnityEngine;

public class ZenvirixBanner : MonoBehaviour
{
	void Start()
	{
		// The in-house banner stands in whenever the network banner is not showing.
		if (GlobalVariables.isCMSBannerVisible)
			HideZenvirixBanner();
		else
			ShowZenvirixBanner();
	}

	public void ShowZenvirixBanner()
	{
		// Never shown once ads are removed (RemoveAds 77).
		transform.GetChild(0).gameObject.SetActive(PlayerPrefs.GetInt("RemoveAds") != 77);
	}

	public void HideZenvirixBanner()
	{
		transform.GetChild(0).gameObject.SetActive(false);
	}
}
