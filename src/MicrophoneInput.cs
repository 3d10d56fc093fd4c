using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MicrophoneInput : MonoBehaviour
{
	public string selectedDevice { get; private set; }
	public float loudness;
	public float sensitivity = 100f; //Sensitivity of mic input. Increase to make relatively quieter sounds to be picked up. Decrease to ignore them.

	private void Start()
	{
		// Throws when no microphone exists. Recording and the position poll use this name.
		selectedDevice = Microphone.devices[0];
		GetComponent<AudioSource>().clip = Microphone.Start(selectedDevice, true, 10, 44100);
		GetComponent<AudioSource>().loop = true; // Set the AudioClip to loop
		GetComponent<AudioSource>().mute = true; // Mute the sound, we don't want the player to hear it
		// Start blocks until the microphone has written its first sample, so playback begins on
		// real input.
		while (!(Microphone.GetPosition(selectedDevice) > 0)) { } // Wait until the recording has started
		GetComponent<AudioSource>().Play(); // Play the audio source!
	}

	

	private void Update()
	{
		loudness = GetAveragedVolume() * sensitivity;
	}

	// Get the average volume of the sample taken from the microphone input
	private float GetAveragedVolume()
	{ 
		// This is 256 samples of channel 0. The mean absolute value stays in 0..1 for normalized
		// audio.
		float[] data = new float[256];
		float sum = 0;
		GetComponent<AudioSource>().GetOutputData(data, 0);
		foreach (float s in data)
		{
			sum += Mathf.Abs(s);
		}
		return sum / 256f;
	}
}
