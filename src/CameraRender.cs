/*
 * Shows a live camera feed in shotImage through one WebCamTexture and swaps it between the first
 * two devices found. Awake caches the device list and creates the texture. SetCamera must run
 * afterwards to start the stream on selectedCamera. SwitchCamera then toggles between index 0 and
 * 1, restarting the same texture and flipping the scale: both devices flip Y, and device 0 also
 * flips X.
 */
using UnityEngine;

public class CameraRender : MonoBehaviour {
    
	public UnityEngine.UI.RawImage shotImage;
	private int selectedCamera = 0;
	public GameObject switchCameraButton;
	private WebCamDevice[] devices;
	public WebCamTexture webcamTexture;
	
	public void SwitchCamera(){
		// Switching to device 1 needs at least two devices, so with only one device a press does
		// nothing.
		if (selectedCamera == 0 && devices.Length>1) {
			webcamTexture.Stop();
			selectedCamera = 1;
			webcamTexture.deviceName= devices[selectedCamera].name;
			shotImage.texture = webcamTexture;
			webcamTexture.Play();
			this.transform.localScale = new Vector3(1,-1,1);
		}
		else if(selectedCamera == 1) {
			webcamTexture.Stop();
			selectedCamera = 0;
			webcamTexture.deviceName= devices[selectedCamera].name;
			shotImage.texture = webcamTexture;
			webcamTexture.Play();
			this.transform.localScale = new Vector3(-1,-1,1);
		}
	}
	
	public void SetCamera(){
		if(webcamTexture.isPlaying){
			webcamTexture.Stop();
		}
		
		if (devices.Length > 0){
			Debug.Log("Ima vise kamerica:    " + devices.Length);
			webcamTexture.deviceName = devices[selectedCamera].name;
			shotImage.texture = webcamTexture;
			webcamTexture.Play();
		}else {
			Debug.Log("Nema ni jedna kamera:    " + devices.Length);
			// A value of -1 makes both SwitchCamera branches and the scale branches below skip.
			selectedCamera = -1;
		}
        
		if(selectedCamera == 0){
			this.transform.localScale = new Vector3(-1,-1,1);
		}
		else if(selectedCamera == 1) {
			this.transform.localScale = new Vector3(1,-1,1);
		}
	}
	
	void Awake(){
		devices = WebCamTexture.devices;
		webcamTexture = new WebCamTexture();
		
		if(PlayerPrefs.GetInt("RemoveAds")==77)
			switchCameraButton.GetComponent<RectTransform>().anchoredPosition = new Vector3(switchCameraButton.GetComponent<RectTransform>().anchoredPosition.x,-110,0);
	}
}
