/*
 * Grants at most one daily reward per scene start: it advances and saves the day counter, shows
 * that day's icon and plays its arrival animations after half a second, then resets the values
 * used for drawing level progress.
 */
using UnityEngine;

public class DailyReward : MonoBehaviour
{
    public UnityEngine.UI.Image rewardImage;
    public Animator anim;
    public Animator animDay;
    public Sprite[] dailyRewardIcons;


    void Start()
    {
        // The reward is given only while not yet rewarded and the day is below the icon count; for
        // example, day 2 with 7 icons becomes day 3 and shows icon index 2, while day 7 gives
        // nothing.
        if (GlobalVariables.rewarded == 0 && GlobalVariables.currentDay < dailyRewardIcons.Length)
        {
            GlobalVariables.currentDay++;
            GlobalVariables.rewarded = 1;
            PlayerPrefs.SetInt("Rewarded", 1);
            rewardImage.sprite = dailyRewardIcons[GlobalVariables.currentDay - 1];
            Invoke("PlayDailyReward", 0.5f);
            PlayerPrefs.SetInt("CurrentDay", GlobalVariables.currentDay);
        }
        // These two values are reset on every Start, whether or not a reward was given.
        GlobalVariables.levelProgressForGraphics = GlobalVariables.currentLevelProgress;
        GlobalVariables.lastLevelPoints = 0;

    }

    void PlayDailyReward()
    {

        anim.Play("DailyRewardArrival", 0, 0);
        animDay.Play("DailyRewardDay", 0, 0);
    }

    public void CloseDailyReward()
    {
        SoundManager.Instance.Play_ButtonClick();
        anim.Play("DailyRewardDeparting", 0, 0);
    }
}
