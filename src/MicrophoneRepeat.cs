/*
 * Plays the microphone back live by copying the one-second looping recording buffer into a playing
 * clip every frame.
 */
using UnityEngine;

public class MicrophoneRepeat : MonoBehaviour
{
	public AudioSource audioSource;
	float power = 1;
	float[] samples;
	AudioClip audioClip;

	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		audioClip = Microphone.Start (string.Empty, true, 1, 44100);
		audioSource.clip = AudioClip.Create("", 44100, 1, 44100, false, false);
		audioSource.Play ();
		samples = new float[audioClip.samples * audioClip.channels];
	}

	void Update ()
	{
		audioClip.GetData(samples, 0);

		for (int i = 0; i < samples.Length; i++) {
			// power stays 1 here, so samples pass through unchanged.
			samples[i] *= power;
		}

		audioSource.clip.SetData(samples, 0);
	}
}
