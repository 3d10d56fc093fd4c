using UnityEngine;

public class LoudnessControls : MonoBehaviour {
		
	// The game object that has the MicrophoneInput.cs script attached to it.
	public GameObject audioInputObject;
	
	// The prefab object to spawn.
	public GameObject objectToSpawn;

	// The threshold value that triggers the event.
	public float threshold = 1f;

    private MicrophoneInput micIn;
	public bool recording;
	public AudioSource userInput;
	public float silenceTime;

	// Use this for initialization
	void Start () 
	{
		if (objectToSpawn == null) 
		{
			Debug.LogError("You need to set a prefab to Object To Spawn -parameter in the editor!");
		}
		
		// Try to find object.
		if (audioInputObject == null) 
		{
			audioInputObject = GameObject.Find("AudioInputObject");
		}
		
		// Try to get the components.
		micIn = (MicrophoneInput)audioInputObject.GetComponent("MicrophoneInput");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// loudness is the mean absolute sample times sensitivity, for example 0.01 × 100 = 1,
		// which just fails the default threshold of 1.
		float loudness = micIn.loudness;

		if (loudness > threshold && recording == false)
		{
			// recording is only ever set true here.
			recording = true;
		}

    }
}
