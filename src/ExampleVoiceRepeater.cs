/*
 * Hooks this object's VoiceRepeater callbacks and starts it once microphone permission exists, and
 * toggles the AudioSource volume with a matching button sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExampleVoiceRepeater : MonoBehaviour
{
	VoiceRepeater repeater;
	public Image talkingButtonImage;
	public Sprite talkingOn;
	public Sprite talkingOff;
	bool init = false;
	void Start () {
		Init();
	}
	void Init()
	{
		repeater = GetComponent<VoiceRepeater>();

		repeater.RegisterStartListen(StartListen);
		repeater.RegisterStartTalking(StartTalking);
		repeater.RegisterEndTalking(StopTalking);
		repeater.RegisterTalking(Talk);
		repeater.RegisterTalkingLevelMute(Mute);
		// Without microphone authorization init stays false, so Update calls Init again on every
		// frame until permission is granted.
		if (!Application.HasUserAuthorization(UnityEngine.UserAuthorization.Microphone)) return;
		repeater.StartTalking(null, 44100);
		init = true;
	}
	void Update ()
	{
		if (!init) Init();
	}
	void StartListen()
	{
		
	}

	void StartTalking()
	{
	}

	void StopTalking()
	{
	}

	void Talk(float sound)
	{
	}

	void Mute(float sound)
	{
	}

    /// <summary>
    /// A volume above 0.2 goes to 0 with the off sprite; anything else, for example 0.1, goes to 1
    /// with the on sprite.
    /// </summary>
    public void ChangeTalkingVolume()
    {
		if (this.GetComponent<AudioSource>().volume > 0.2f)
		{
			this.GetComponent<AudioSource>().volume = 0;
			talkingButtonImage.sprite = talkingOff;
		}
		else
		{
			this.GetComponent<AudioSource>().volume = 1;
			talkingButtonImage.sprite = talkingOn;
		}
    }
}
