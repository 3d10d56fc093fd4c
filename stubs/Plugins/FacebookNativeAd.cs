// Stand-in for the FacebookNativeAd ad plug-in: shows no ad, logs each call.
using UnityEngine;

public class FacebookNativeAd : MonoBehaviour
{
	public void LoadAdWithDelay(float delay)
	{
		Debug.Log("FacebookNativeAd.LoadAdWithDelay(" + delay + ")");
	}

	public void CancelLoading()
	{
		Debug.Log("FacebookNativeAd.CancelLoading()");
	}

	public void HideNativeAd()
	{
		Debug.Log("FacebookNativeAd.HideNativeAd()");
	}

	public void RemoveAdCompletly()
	{
		Debug.Log("FacebookNativeAd.RemoveAdCompletly()");
	}
}
