using UnityEngine;

public class FakeLoading : MonoBehaviour
{
	public static FakeLoading Instance;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// The native layer answers through ZenvirixCMS.HideFakeLoadingCallback when loading is done.
		ZenvirixCMS.Instance.CMSLoadingStarted();
	}

	public void SetShowFakeLoading()
	{
		ZenvirixCMS.Instance.CMSLoadingHidden();
		Application.LoadLevel("MainScene");
	}
}
