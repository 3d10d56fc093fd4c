using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The voice mini-game (MiniGame_3): a character that repeats what the microphone hears, and the microphone components.
    public static partial class Scenes
    {
        public static void MiniGame_3()
        {
            Persistent();
            Build.MainCamera();
            Transform c = MiniGameCanvas().transform;
            Build.Img("Background", c, "voiceBackground");

            // The character: the voice plug-in plays its recordings through the AudioSource on this object.
            GameObject character = Build.Img("VoiceRepeater", c, "voiceCharacter").gameObject;
            character.AddComponent<AudioSource>();
            character.AddComponent<VoiceRepeater>();
            ExampleVoiceRepeater voice = character.AddComponent<ExampleVoiceRepeater>();

            // The top bar that ZenvirixCMS lays out below the banner: the talking (mute) button and the back button.
            Transform topBar = Build.Obj("TopBar", c).transform;
            voice.talkingOn = Build.Art("talkingOn");
            voice.talkingOff = Build.Art("talkingOff");
            voice.talkingButtonImage = Build.Btn("TalkingButton", topBar, voice.ChangeTalkingVolume).GetComponent<Image>();
            voice.talkingButtonImage.sprite = voice.talkingOn;
            RetryBtn("BackButton", topBar, r => r.BackToMiniGamesSelect).gameObject.AddComponent<MiniGameselect>();

            // Loudness of the microphone (MicrophoneInput), and what listens to it (LoudnessControls).
            Build.Obj<AudioSource>("AudioInputObject").gameObject.AddComponent<MicrophoneInput>();
            LoudnessControls loudness = Build.Obj<LoudnessControls>("LoudnessControls");
            loudness.objectToSpawn = Build.Prefab(Build.Obj<SpriteRenderer>("SpawnedObject").gameObject);
            loudness.objectToSpawn.GetComponent<SpriteRenderer>().sprite = Build.Art("spawnedObject");

            // Loud input recorded and played back, with the peak level shown (MicInput).
            MicInput mic = Build.Obj<MicInput>("MicInput");
            mic.soundForPlaying = mic.gameObject.AddComponent<AudioSource>();
            mic.text = Build.Txt("MicLoudness", c, "0");
            mic.maxSoundLength = 10;

            // The microphone repeated through a looping one-second clip (MicrophoneRepeat).
            MicrophoneRepeat repeat = Build.Obj<MicrophoneRepeat>("MicrophoneRepeat");
            repeat.audioSource = repeat.gameObject.AddComponent<AudioSource>();
            repeat.audioSource.loop = true;

            Transition(c);
        }
    }
}
