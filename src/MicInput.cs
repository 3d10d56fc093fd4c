using UnityEngine;
using UnityEngine.UI;

public class MicInput : MonoBehaviour {
	AudioClip _clipRecord = new AudioClip(); //временный клип для записи
	AudioClip _userRecordedClip = new AudioClip();

	public Text text;

	int _sampleWindow = 128;
	private string _device;

	public AudioSource soundForPlaying;
	public bool soundRecording;

	private bool soundPlaying;
	public float soundLength;

	public int maxSoundLength;

	public static float MicLoudness;
	public float recordingStartTime;

	private bool soundPlayed = true;

	//mic initialization
	void InitMic()
	{
		// With no microphone, devices[0] throws.
		if (_device == null) _device = Microphone.devices[0];
		// This is a looping buffer of maxSoundLength seconds at 44100 Hz, so its write position
		// wraps.
		_clipRecord = Microphone.Start(_device, true, maxSoundLength, 44100);
	}

	void StartRcordingUserSound()
	{
		if (_device == null) _device = Microphone.devices[0];
		// No looping here, so recording stops by itself after maxSoundLength seconds.
		_userRecordedClip = Microphone.Start(_device, false, maxSoundLength, 44100);
		soundRecording = true;
		soundPlayed = false;
	}

	void StopMicrophone()
	{
		Microphone.End(_device);
	}

	float LevelMax()
	{
		float levelMax = 0;
		float[] waveData = new float[_sampleWindow];
		// 129 samples behind the write head. In the first 129 samples this is negative and
		// loudness reads 0.
		int micPosition = Microphone.GetPosition(null) - (_sampleWindow + 1); // null means the first microphone
		if (micPosition < 0) return 0;
		_clipRecord.GetData(waveData, micPosition);
		// Getting a peak on the last 128 samples
		for (int i = 0; i < _sampleWindow; i++)
		{
			// Samples are squared, so the peak lies between 0 and 1 for normalized audio.
			float wavePeak = waveData[i] * waveData[i];
			if (levelMax < wavePeak)
			{
				levelMax = wavePeak;
			}
		}
		return levelMax;
	}
	// Update is called once per frame
	void Update()
	{
		// levelMax equals to the highest normalized value power 2, a small number because < 1
		// pass the value to a static var so we can access it from anywhere
		MicLoudness =LevelMax();

        text.text = MicLoudness.ToString();

		// The 0.1 threshold is on the squared value, which is roughly an amplitude above 0.32.
		if (soundRecording == false && (MicLoudness > 0.1f) && soundForPlaying.isPlaying == false)
		{
			StartRcordingUserSound();
		}

        // This runs once after recording ends, playing back what the player said.
        if (soundRecording == false && soundPlayed == false)
        {
            soundPlayed = true;
            soundForPlaying.clip = _userRecordedClip;
            _isInitialized = false;
            soundForPlaying.Play();
            soundRecording = false;
            // The user recording took the microphone over, so the looping buffer starts again.
            InitMic();
        }

		// Near-zero loudness counts as silence and ends recording. The next Update then plays the
		// clip.
		if (soundRecording && MicLoudness < 8e-20f)
		{
			soundRecording = false;
		}
	}

	bool _isInitialized;
	// start mic when scene starts
	void OnEnable()
	{
		InitMic();
		_isInitialized = true;
	}

	//stop mic when loading a new level or quit application
	void OnDisable()
	{
		StopMicrophone();
	}

	void OnDestroy()
	{
		StopMicrophone();
	}

	public static AudioClip TrimClip(float[] samples, int first, int last, int freq)
	{
		// last is exclusive, so first 100 and last 300 give 200 mono samples.
		int length = last - first;
		float[] clipped = new float[length];
		for (int i = first; i < last; i++)
			clipped[i - first] = samples[i];

		AudioClip ressultClip = AudioClip.Create("Clip", length, 1, freq, false, false);
		ressultClip.SetData(clipped, 0);
		return ressultClip;
	}

	void OnMouseDown()
	{
		
		if(soundForPlaying.isPlaying)
		{
			soundForPlaying.Stop();
		}
		// The looping record buffer is played after the microphone stops.
		this.soundForPlaying.clip = _clipRecord;
		StopMicrophone();
		_isInitialized = false;
		soundForPlaying.Play();
		soundRecording = false;
		
	}
}
