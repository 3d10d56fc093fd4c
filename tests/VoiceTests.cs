using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The voice mini-game (MiniGame_3): the voice plug-in repeats what the microphone hears; the microphone components.
    public class VoiceTests
    {
        const string Repeat = "[audio] VoiceRepeater plays VoiceRepeat";
        static readonly (float, float)[] Speech = { (0.5f, 0f), (0.6f, 0.6f), (1.5f, 0f) };

        /// <summary>Opens MiniGame_3 with the microphone hearing the parts (seconds, amplitude of a 440 Hz tone; 0 is silence), from when the scene starts it.</summary>
        static void StartVoiceGame(params (float seconds, float amplitude)[] parts)
        {
            string data = Game.NewData();
            Game.Start("MiniGame_3", data, parts.Length == 0 ? null : Wav(data, parts));
        }

        /// <summary>A PCM 16-bit mono 44100 Hz WAV file of the parts, in the data folder.</summary>
        static string Wav(string folder, (float seconds, float amplitude)[] parts)
        {
            short[] samples = parts.SelectMany(p => Enumerable.Range(0, (int)(p.seconds * 44100))
                .Select(i => (short)(p.amplitude * 32767 * Math.Sin(2 * Math.PI * 440 * i / 44100)))).ToArray();
            string path = Path.Combine(folder, "mic.wav");
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write("RIFF".ToCharArray()); w.Write(36 + samples.Length * 2); w.Write("WAVE".ToCharArray());
                w.Write("fmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(44100); w.Write(88200); w.Write((short)2); w.Write((short)16);
                w.Write("data".ToCharArray()); w.Write(samples.Length * 2);
                foreach (short s in samples) w.Write(s);
            }
            return path;
        }

        static T Get<T>(string name) where T : Component { return Game.Find(name).GetComponent<T>(); }
        static int Repeats() { return Debug.messages.Count(m => m.StartsWith(Repeat)); }

        [Fact]
        public void WhatIsSaidIsPlayedBack()
        {
            StartVoiceGame(Speech);
            Game.Run("wait 2.5");

            // The 0.6 s said, without the silence that ended it, at a raised pitch.
            Assert.Matches(@"\(0\.6\d s, peak 0\.60, pitch 1\.5\)$", Debug.messages.Single(m => m.StartsWith(Repeat)));
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void MicrophoneComponentsHearTheInput()
        {
            StartVoiceGame(Speech);
            MicrophoneInput input = Get<MicrophoneInput>("AudioInputObject");
            MicInput mic = Get<MicInput>("MicInput");
            Game.Run("wait 0.8");

            // Mid-tone: the loudness (mean of 0.6 x |sin| x 100, about 38) is over LoudnessControls' threshold; MicInput records.
            Assert.InRange(input.loudness, 30f, 45f);
            Assert.True(Get<LoudnessControls>("LoudnessControls").recording);
            Assert.True(mic.soundRecording);
            Assert.NotEqual("0", Get<Text>("MicLoudness").text);
            Assert.False(Game.Logged("[audio] MicInput plays Microphone"));
            float[] repeated = new float[44100];
            Get<MicrophoneRepeat>("MicrophoneRepeat").audioSource.clip.GetData(repeated, 0);
            Assert.Equal(0.6f, repeated.Max(Math.Abs), 2);

            Game.Run("wait 1");
            Assert.Equal(0f, input.loudness);
            Assert.False(mic.soundRecording);
            Assert.True(Game.Logged("[audio] MicInput plays Microphone (10.00 s, peak 0.60)"));
            Assert.True(Get<MicrophoneRepeat>("MicrophoneRepeat").audioSource.isPlaying);
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void Silence_StartsNoRecording()
        {
            StartVoiceGame();
            Game.Run("wait 3");

            Assert.False(Game.Logged("[voice] recording starts"));
            Assert.Equal(0, Repeats());
            Assert.False(Game.Logged("[audio] MicInput plays Microphone"));
            Assert.Equal(0f, Get<MicrophoneInput>("AudioInputObject").loudness);
            Assert.False(Get<LoudnessControls>("LoudnessControls").recording);
            Assert.Equal("0", Get<Text>("MicLoudness").text);
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void SpeechOverTheThreshold_IsPlayedBackOnceTheInputFallsSilent()
        {
            // A murmur under the 0.1 threshold, then speech over it, then silence.
            StartVoiceGame((0.3f, 0f), (0.5f, 0.05f), (0.5f, 0f), (0.6f, 0.6f), (2f, 0f));
            Game.Run("wait 1.2");
            Assert.False(Game.Logged("[voice] recording starts"));

            Game.Run("wait 0.4");
            Assert.True(Game.Logged("[voice] recording starts"));
            Assert.Equal(0, Repeats());

            // 0.3 s of silence does not end the recording; 0.5 s does.
            Game.Run("wait 0.6");
            Assert.Equal(0, Repeats());
            Game.Run("wait 0.3");
            Assert.Equal(1, Repeats());
            Assert.Matches(@"\(0\.6\d s, peak 0\.60, pitch 1\.5\)$", Debug.messages.Single(m => m.StartsWith(Repeat)));

            // After the playback it listens again, and the silence records nothing more.
            Game.Run("wait 2");
            Assert.Equal(1, Repeats());
            Assert.Equal(1, Debug.messages.Count(m => m == "[voice] recording starts"));
        }

        [Fact]
        public void TalkingButton_TogglesThePlaybackVolume()
        {
            StartVoiceGame(Speech);
            AudioSource voice = Get<AudioSource>("VoiceRepeater");
            Image button = Get<Image>("TalkingButton");

            Game.Run("click TalkingButton");
            Assert.Equal(0f, voice.volume);
            Assert.Equal("talkingOff", button.sprite.name);
            Game.Run("wait 2.5");
            Assert.EndsWith("muted, pitch 1.5)", Debug.messages.Single(m => m.StartsWith(Repeat)));

            Game.Run("click TalkingButton");
            Assert.Equal(1f, voice.volume);
            Assert.Equal("talkingOn", button.sprite.name);

            // Any volume at or below 0.2 counts as muted: the toggle turns it up.
            voice.volume = 0.2f;
            Game.Run("click TalkingButton");
            Assert.Equal(1f, voice.volume);
        }
    }
}
