/*
 * Keeps one persistent Unity object that owns the game's audio sources and gates playback on two
 * static flags, musicOn for music and soundOn for effects. The flags are loaded from PlayerPrefs
 * in Start and reloaded after every scene load. Callers reach the object through Instance and call
 * its Play_ and Stop_ methods, most of which first check that the source has a clip and that the
 * matching flag equals 1. Gameplay music stops through a per-frame fade coroutine, and the vacuum
 * turn-on sound hands off to its loop through a timed Invoke that Stop_VacuumTurnOnSound cancels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SoundManager : MonoBehaviour {

    public static bool forceTurnOff = false;
    /// <summary>
    /// A value of 1 means enabled; every gate compares against exactly 1, so any other value acts
    /// as off.
    /// </summary>
    [Range(0, 1)]
    public static int musicOn = 1,soundOn = 1;

    //AudioSources here
    public AudioSource buttonClick, buttonClick2, popupArrive, popupDepart, itemsUnlocked, unlockSound, errorSound, levelUp, buttonsArriveMainScene, cameraSound, itemClicked, correctElementSelected, clothVacuumed, makeupCleaned, menuMusic, gameplayMusic, vacumeTurnOn, vacuumeLoopSound, cardTurn, wrongCards, pairedCards, gameWon, puffSound, beepSound, countDown;

    private static SoundManager instance;

    // Singleton
    public static SoundManager Instance {
        get {
            // The lookup result is cached; if no active SoundManager exists, FindObjectOfType
            // yields null and the search repeats on the next access.
            if (instance == null) {
                instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
            }
            return instance;
        }
    }

	// Use this for initialization
	void Start () {
        // Surviving scene changes lets OnLevelWasLoaded run after each load and lets playing music
        // carry across scenes.
        DontDestroyOnLoad(gameObject);

        // Only SoundOn is tested, so its presence is taken to mean MusicOn was saved too; GetInt
        // without a default returns 0 for a missing key.
        if(PlayerPrefs.HasKey("SoundOn"))
        {
          musicOn =   PlayerPrefs.GetInt("MusicOn");
          soundOn =  PlayerPrefs.GetInt("SoundOn");
        }
        else
        {
            // On first run the defaults are stored, and the static fields keep their initial value
            // of 1.
            PlayerPrefs.SetInt("MusicOn",1);
            PlayerPrefs.SetInt("SoundOn",1);                
        }

        // Stops the device screen from dimming or locking while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    #region Button clicks
    public void Play_ButtonClick() {
        if (buttonClick.clip != null)
            if (soundOn == 1)
                buttonClick.Play();
    }

    public void Play_ButtonClick2() {
        if (buttonClick2.clip != null)
            if (soundOn == 1)
                buttonClick2.Play();
    }
    #endregion
    #region Music
    public void Play_MenuMusic() {
        if (menuMusic.clip != null)
            if (musicOn == 1)
                menuMusic.Play();
    }

    public void Stop_MenuMusic() {
        if (menuMusic.clip != null)
            if (musicOn == 1)
                menuMusic.Stop();
    }

    public void Play_GameplayMusic() {
        if (gameplayMusic.clip != null)
            if (musicOn == 1)
                gameplayMusic.Play();
    }

    public void Stop_GameplayMusic()
    {
        if (gameplayMusic.clip != null)
            if (musicOn == 1)
                StartCoroutine(FadeOut(gameplayMusic,0.005f));
    }
    #endregion
    #region Popup
    public void Play_PopupArrive() {
        if (popupArrive.clip != null)
            if (soundOn == 1)
                popupArrive.Play();
    }

    public void Play_PopupDepart() {
        if (popupDepart.clip != null)
            if (soundOn == 1)
                popupDepart.Play();
    }
    #endregion
    #region Items
    public void Play_ItemsUnlocked() {
        if (itemsUnlocked.clip != null)
            if (soundOn == 1)
                itemsUnlocked.Play();
    }
    #endregion
    #region Sounds
    public void Play_UnlockSound() {
        if (unlockSound.clip != null)
            if (soundOn == 1)
       unlockSound.Play();
    }
    public void Play_ErrorSound() {
        if (errorSound.clip != null)
            if (soundOn == 1)
        errorSound.Play();
    }
    public void Play_LevelUp() {
        if (levelUp.clip != null)
            if (soundOn == 1)
                levelUp.Play();
    }
    public void Play_ButtonsArrive() {
        if (buttonsArriveMainScene.clip != null)
            if (soundOn == 1)
        buttonsArriveMainScene.Play();
    }
    public void Play_CameraSound() {
        if (cameraSound.clip != null)
            if (soundOn == 1)
        cameraSound.Play();
    }
    public void Play_ItemClicked() {
        if (itemClicked.clip != null)
            if (soundOn == 1)
        itemClicked.Play();
    }
    public void Play_CorrectElementSelected() {
        if (correctElementSelected.clip != null)
            if (soundOn == 1)
        correctElementSelected.Play();
    }
    public void Play_ClothVacumed() {
        if (clothVacuumed.clip != null)
            if (soundOn == 1)
        clothVacuumed.Play();
    }
    public void Play_MakeUpCleaned() {
        if (makeupCleaned.clip != null)
            if (soundOn == 1)
        makeupCleaned.Play();
    }
    public void Play_CardTurn() {
        if (cardTurn.clip != null)
            if (soundOn == 1)
        cardTurn.Play();
    }
    public void Play_WrongCards() {
        if (wrongCards.clip != null)
            if (soundOn == 1)
                wrongCards.Play();
    }
    public void Play_PairedCards() {
        if (pairedCards.clip != null)
            if (soundOn == 1)
                pairedCards.Play();
    }
    public void Play_WonSound() {
        if (gameWon.clip != null)
            if (soundOn == 1)
        gameWon.Play();
    }
    public void Play_PuffSound() {
        if (puffSound.clip != null)
            if (soundOn == 1)
        puffSound.Play();
    }
    public void Play_BeepSound() {
        if (beepSound.clip != null)
            if (soundOn == 1)
                beepSound.Play();
    }

    public void Stop_BeepSound() {
        if (beepSound.clip != null)
            if (soundOn == 1)
                beepSound.Stop();
    }

    public void Play_VacuumTurnOnSound() {
        if (vacumeTurnOn.clip != null)
            if (soundOn == 1)
            {
                vacumeTurnOn.Play();

                // The loop is started by method name, so the string must match
                // Play_VacuumeLoopSound exactly; the 7.29 second delay lets the turn-on clip play
                // before the loop begins.
                Invoke("Play_VacuumeLoopSound", 7.29f);
            }
    }
    public void Stop_VacuumTurnOnSound() {
        // Stops both sources without checking clips or flags, and the pending Invoke is cancelled
        // so the loop cannot start after the stop.
        vacumeTurnOn.Stop();
        vacuumeLoopSound.Stop();

        CancelInvoke("Play_VacuumeLoopSound");
    }

    public void Play_CountDown() {
        if (countDown.clip != null)
            if (soundOn == 1)
            {
                countDown.Play();
            }
    }

    public void Play_VacuumeLoopSound() {
        if (vacuumeLoopSound.clip != null)
            if (soundOn == 1)
            {
                vacuumeLoopSound.Play();
            }
    }
    #endregion

    public void OnLevelWasLoaded(int level)
    {
        // Restarts menu music on any scene index except 0 and 1, reading the saved setting
        // directly because the static flags are refreshed only afterwards. Example: on loading
        // index 7 with music saved as 1 and menu music silent, Play_MenuMusic runs and the check
        // below stops it at once.
        if (PlayerPrefs.GetInt("MusicOn") == 1)
            if (!menuMusic.isPlaying)
                if (level != 1 && level != 0)
                    Play_MenuMusic();

        // Unlike Start, these reads default to 1 when a key is missing.
        musicOn = PlayerPrefs.GetInt("MusicOn", 1);
        soundOn = PlayerPrefs.GetInt("SoundOn", 1);

        if(level == 7)
        {
            menuMusic.Stop();
        }
    }

    public void MuteAllSounds()
    {
        // Only the AudioSource on each direct child is affected; a child without one makes
        // GetComponent return null and the assignment throws.
        foreach(Transform audio in transform)
        {
            audio.GetComponent<AudioSource>().mute = true;
        }
    }

    public void UnmuteAllSounds()
    {
        foreach (Transform audio in transform)
        {
            audio.GetComponent<AudioSource>().mute = false;
        }
    }

    /// <summary>
    /// Lowers volume by step per frame until it reaches exactly 0, then stops and restores the
    /// starting volume so the next Play is not silent. Example: from 1.0 at a step of 0.005, that
    /// takes 200 frames, about 3.3 s at 60 fps.
    /// </summary>
    IEnumerator FadeOut(AudioSource sound,float step)
    {
        // The volume is captured before the loop so it can be put back after the stop.
        float originalVolume = sound.volume;
        // The exact comparison with 0 ends the loop because MoveTowards clamps at the target
        // instead of stepping past it.
        while (sound.volume != 0)
        {
            sound.volume = Mathf.MoveTowards(sound.volume,0,step);
            yield return null;
        }
        sound.Stop();
        sound.volume = originalVolume;
    }
}
