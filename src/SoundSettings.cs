/*
 * Keeps the music and sound buttons in step with SoundManager's static musicOn and soundOn flags,
 * where 1 means on and 0 means off. Each toggle flips its flag, saves it to PlayerPrefs and
 * redraws both button sprites, and the sprites are redrawn whenever the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSettings : MonoBehaviour
{
	public Image musicButton;
	public Image soundButton;
	public Sprite musicOnSprite, musicOffSprite, soundOnSprite, soundOffSprite;

	void OnEnable()
	{
		InitialiseSoundSettings();
	}

	public void InitialiseSoundSettings()
	{
		musicButton.sprite = SoundManager.musicOn == 1 ? musicOnSprite : musicOffSprite;
		soundButton.sprite = SoundManager.soundOn == 1 ? soundOnSprite : soundOffSprite;
	}

	public void ToggleMusic()
	{
		if (SoundManager.musicOn == 1)
		{
			// Stop_MenuMusic only stops while musicOn is still 1.
			SoundManager.Instance.Stop_MenuMusic();
			SoundManager.musicOn = 0;
		}
		else
		{
			SoundManager.musicOn = 1;
			// MiniGame_3 (voice) plays no menu music.
			if (Application.loadedLevel != 7)
				SoundManager.Instance.Play_MenuMusic();
		}
		PlayerPrefs.SetInt("MusicOn", SoundManager.musicOn);
		InitialiseSoundSettings();
	}

	public void ToggleSound()
	{
		SoundManager.soundOn = SoundManager.soundOn == 1 ? 0 : 1;
		PlayerPrefs.SetInt("SoundOn", SoundManager.soundOn);
		InitialiseSoundSettings();
	}
}
