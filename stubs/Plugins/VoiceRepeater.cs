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
	float silence;
	List<float> recorded = new List<float>();

	// The caller registers again on every retry, so each listener is kept only once.
	public void RegisterStartListen(Action action) { startListen -= action; startListen += action; }
	public void RegisterStartTalking(Action action) { startTalking -= action; startTalking += action; }
	public void UnRegisterEndTalking(Action action) { endTalking -= action; }
	public void RegisterTalking(Action<float> action) { talking -= action; talking += action; }
	public void RegisterTalkingLevelMute(Action<float> action) { talkingLevelMute -= action; talkingLevelMute += action; }

	public void StartTalking(string device, int frequency)
	{
		if (state != State.Off) Microphone.End(this.device);
		this.device = device;
		micClip = Microphone.Start(device, true, 2, frequency);
		lastPosition = 0;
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
		int position = Microphone.GetPosition(device);
		int total = micClip.samples;
		int count = (position - lastPosition + total) % total;
		float[] samples = new float[count * micClip.channels];
		if (count == 0) return samples;
		if (lastPosition + count <= total)
		{
			micClip.GetData(samples, lastPosition);
		}
		else
		{
			// The looping buffer wrapped: read its end, then its start.
			float[] tail = new float[(total - lastPosition) * micClip.channels];
			float[] head = new float[position * micClip.channels];
			micClip.GetData(tail, lastPosition);
			if (head.Length > 0) micClip.GetData(head, 0);
			tail.CopyTo(samples, 0);
			head.CopyTo(samples, tail.Length);
		}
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
			silence = 0;
			if (startTalking != null) startTalking();
		}

		if (state == State.Recording)
		{
			recorded.AddRange(samples);
			if (level > threshold)
			{
				silence = 0;
				if (talking != null) talking(level);
			}
			else
			{
				silence += Time.deltaTime;
				if (talkingLevelMute != null) talkingLevelMute(level);
			}
			if (silence >= silenceTime || recorded.Count >= maxRecordTime * micClip.frequency * micClip.channels)
			{
				PlayRecording();
			}
		}
		else if (state == State.Playing && !GetComponent<AudioSource>().isPlaying)
		{
			StartListen();
		}
	}

	void PlayRecording()
	{
		state = State.Playing;
		if (endTalking != null) endTalking();
		AudioClip clip = AudioClip.Create("VoiceRepeat", recorded.Count / micClip.channels, micClip.channels, micClip.frequency, false);
		clip.SetData(recorded.ToArray(), 0);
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
