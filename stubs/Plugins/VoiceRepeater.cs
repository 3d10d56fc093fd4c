// Replacement for the outside VoiceRepeater plug-in: records the microphone, and when the player
// talks and falls silent again, plays the recording back at a raised pitch through the AudioSource.
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class VoiceRepeater : MonoBehaviour
{
	public float threshold = 0.1f;      // peak amplitude that counts as talking
	public float silenceTime = 0.5f;    // seconds under the threshold that end a recording
	public float maxRecordTime = 10f;
	public float pitch = 1.5f;

	enum State { Off, Listening, Recording, Playing }
	State state = State.Off;

	Action startListen;
	Action startTalking;
	Action endTalking;
	Action<float> talking;
	Action<float> talkingLevelMute;

	string device;
	AudioClip micClip;
	int lastPosition;
	List<float> recorded = new List<float>();
	int talked;                         // samples recorded up to the end of the last loud frame

	// The caller registers again on every retry, so each listener is kept only once.
	public void RegisterStartListen(Action action) { startListen -= action; startListen += action; }
	public void RegisterStartTalking(Action action) { startTalking -= action; startTalking += action; }
	public void RegisterEndTalking(Action action) { endTalking -= action; endTalking += action; }
	public void RegisterTalking(Action<float> action) { talking -= action; talking += action; }
	public void RegisterTalkingLevelMute(Action<float> action) { talkingLevelMute -= action; talkingLevelMute += action; }

	public void StartTalking(string device, int frequency)
	{
		if (state != State.Off) Microphone.End(this.device);
		this.device = device;
		micClip = Microphone.Start(device, true, 2, frequency);
		lastPosition = Microphone.GetPosition(device) % micClip.samples;
		StartListen();
	}

	void StartListen()
	{
		state = State.Listening;
		recorded.Clear();
		if (startListen != null) startListen();
	}

	float[] ReadNewSamples()
	{
		int position = Microphone.GetPosition(device) % micClip.samples;
		int count = (position - lastPosition + micClip.samples) % micClip.samples;
		float[] samples = new float[count * micClip.channels];
		if (count > 0) micClip.GetData(samples, lastPosition); // the read wraps round the looping clip
		lastPosition = position;
		return samples;
	}

	void Update()
	{
		if (state == State.Off || micClip == null) return;

		float[] samples = ReadNewSamples();
		float level = 0;
		for (int i = 0; i < samples.Length; i++)
		{
			level = Mathf.Max(level, Mathf.Abs(samples[i]));
		}

		if (state == State.Listening && level > threshold)
		{
			state = State.Recording;
			Debug.Log("[voice] recording starts");
			if (startTalking != null) startTalking();
		}

		if (state == State.Recording)
		{
			recorded.AddRange(samples);
			if (level > threshold)
			{
				talked = recorded.Count;
				if (talking != null) talking(level);
			}
			else if (talkingLevelMute != null) talkingLevelMute(level);
			int perSecond = micClip.frequency * micClip.channels;
			if (recorded.Count - talked >= silenceTime * perSecond || recorded.Count >= maxRecordTime * perSecond)
			{
				PlayRecording();
			}
		}
		else if (state == State.Playing && !GetComponent<AudioSource>().isPlaying)
		{
			StartListen();
		}
	}

	/// <summary>Plays what was said, without the silence that ended it.</summary>
	void PlayRecording()
	{
		state = State.Playing;
		if (endTalking != null) endTalking();
		AudioClip clip = AudioClip.Create("VoiceRepeat", talked / micClip.channels, micClip.channels, micClip.frequency, false);
		clip.SetData(recorded.GetRange(0, talked).ToArray(), 0);
		recorded.Clear();
		AudioSource source = GetComponent<AudioSource>();
		source.Stop();
		source.clip = clip;
		source.loop = false;
		source.pitch = pitch;
		source.Play();
	}

	void OnDestroy()
	{
		if (state != State.Off) Microphone.End(device);
	}
}
