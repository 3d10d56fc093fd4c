using UnityEngine;

public class MiniGameselect : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Any stored value other than 77, including a missing key read as 0, shows the
            // interstitial.
            if (PlayerPrefs.GetInt("RemoveAds") != 77)
            {
                // The back key on Android arrives as Escape.
                ZenvirixCMS.Instance.ShowInterstitial(6);
            }
            
            // Requires an active object named BackButton with a RetryButton component.
            GameObject.Find("BackButton").GetComponent<RetryButton>().BackToHome();
        }
    }
}
