/*
 * Counts a round down and shows the remaining seconds, rounded up, in the Text on the same object.
 * At zero it clamps to 0, pauses and calls GameOver once, and AddTime can extend the round.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
	public static Timer instance;

	public float timeLeft = 30f;
	// The game stays paused until UndressingGameManager.StartGame ends the count-down.
	public bool gamePaused = true;

	private Text timerText;
	private int shownSeconds;

	void Awake()
	{
		instance = this;
		timerText = GetComponent<Text>();
		ShowTime();
	}

	void Update()
	{
		if (gamePaused || timeLeft <= 0)
			return;

		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0)
		{
			timeLeft = 0;
			gamePaused = true;
			ShowTime();
			UndressingGameManager.instance.GameOver();
			return;
		}

		int seconds = shownSeconds;
		ShowTime();
		// One beep for each of the last five seconds.
		if (shownSeconds != seconds && shownSeconds <= 5)
		{
			SoundManager.Instance.Play_BeepSound();
		}
	}

	public void AddTime(float seconds)
	{
		timeLeft += seconds;
		ShowTime();
	}

	void ShowTime()
	{
		// CeilToInt shows 4.2 s as 5, so 0 appears only when time is up.
		shownSeconds = Mathf.CeilToInt(timeLeft);
		timerText.text = shownSeconds.ToString();
	}
}
