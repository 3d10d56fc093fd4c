/*
 * On startup schedules three Android notifications through the current Unity activity's
 * SendNotification, first cancelling the same three ids when the app has run before.
 */
using UnityEngine;
using System;

public class NotifficationsManager : MonoBehaviour {


	// Use this for initialization
	void Awake () {
		// Only the presence of LastTime is checked; its stored time is not read here.
		if (!PlayerPrefs.HasKey("LastTime"))
		{
			PlayerPrefs.SetString("LastTime", DateTime.Now.ToString());
			SetNottifications();
		}
		else
		{
			CancelNotiffications();
			SetNottifications();
		}

	}


	public static void SetNottifications()
	{
		using (var actividtyClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (var activity = actividtyClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// The arguments are a delay string, the message text and a notification id that
				// CancelNotification later takes.
				activity.Call("SendNotification", "86400", "Your pet is waiting for you!", 11223310);
				activity.Call("SendNotification", "172800", "Your pet is waiting for you!", 11223311);
				activity.Call("SendNotification", "345600", "Your pet is waiting for you!", 11223312);
			}
		}

	}

	public static void CancelNotiffications()
	{
		using (var actividtyClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (var activity = actividtyClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				activity.Call("CancelNotification", 11223310);
				activity.Call("CancelNotification", 11223311);
				activity.Call("CancelNotification", 11223312);
			}
		}
	}
}
