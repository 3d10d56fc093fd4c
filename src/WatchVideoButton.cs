/*
 * Requests a reward video, logs it, then marks the current video reward item unlocked, saves lock
 * types and rechecks availability.
 */
using UnityEngine;

public class WatchVideoButton : MonoBehaviour
{
	public void WatchVideoButtonClick()
	{
		ZenvirixCMS.Instance.ShowVideoReward(5);

		ClothesManager.videoRewarditem.itemLockType = 0;
		
		ZenvirixCMS.Instance.FlurryEvent("VideoWatched", "VideoAd", "1");

		GlobalVariables.lockTypeVideo[ClothesManager.videoRewarditem.lockIndex] = "80";
		GlobalVariables.SaveLockVideoTypeUnlockables();

		ClothesManager.videoRewarditem.CheckIfAvailable();

	}	
}
