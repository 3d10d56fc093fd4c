using UnityEngine;

public class MiniGameselect : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The back key on Android arrives as Escape; BackToHome shows the interstitial.
            // Requires an active object named BackButton with a RetryButton component.
            GameObject.Find("BackButton").GetComponent<RetryButton>().BackToHome();
        }
    }
}
