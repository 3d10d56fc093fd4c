/*
 * Captures the screen to a PNG under persistentDataPath/directoryName, shows it in a popup, and
 * leaves copying to a gallery folder to the Android activity. TakeShot runs TakeScreenShot, which
 * hides the shooting buttons and any visible banner, reads the rendered frame and writes the file.
 * It then stores fileName and lastImageName, restores the UI and opens CameraScreenshotPopUp.
 * SaveScreenShot and DeleteScreenShot act on those stored names, so they assume a capture has
 * already happened.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TakeScreenShotAndSave : MonoBehaviour {
	
	string screenshotsPath;
	string albumPath;
	
	public string directoryName;
	public string lastImageName;
	public string fileName;
	public Image screenShotImage;
	public GameObject CameraScreenshotPopUp;
	public MenuManager menuManager;
	public GameObject[] buttons;

	public bool wpSavedPicture;
	public bool inhouseBannerActive;

	void Awake(){
		screenshotsPath = Application.persistentDataPath + "/"+ directoryName;
		// When ReturnGalleryFolder fails it returns an empty string, which leaves albumPath as
		// just directoryName, a relative path.
		albumPath = ReturnGalleryFolder() + directoryName;
		
		if( !Directory.Exists(screenshotsPath) ){
			Directory.CreateDirectory(screenshotsPath);
		}
		if( !Directory.Exists(albumPath) ){
			Directory.CreateDirectory(albumPath);
		}
		screenshotsPath += "/";
		albumPath += "/";

		wpSavedPicture = false;
	}
	
	public void HideShootingMenu(){
		for(int i=0; i < buttons.Length; i++ ){
			buttons[i].GetComponent<Image>().enabled = false;
		}
		
		// Remembers whether the banner was visible so ShowShootingMenu restores it only in that case.
		inhouseBannerActive = false;
		if(GameObject.Find("ZenvirixBanner").transform.GetChild(0).gameObject.activeInHierarchy){
			inhouseBannerActive = true;
			GameObject.Find("ZenvirixBanner").GetComponent<ZenvirixBanner>().HideZenvirixBanner();
		}
	}
	public void ShowShootingMenu(){
		for(int i=0; i < buttons.Length; i++ ){
			buttons[i].GetComponent<Image>().enabled = true;
		}
		
		if(inhouseBannerActive)
			GameObject.Find("ZenvirixBanner").GetComponent<ZenvirixBanner>().ShowZenvirixBanner();
	}
	
	public void TakeShot(){
		StartCoroutine( TakeScreenShot() );
	}
	/// <summary>
	/// Asks the current Unity activity for its returnGalleryFolder string; any exception, including
	/// off Android, is logged and yields an empty string.
	/// </summary>
	private string ReturnGalleryFolder(){
		try{
			using(AndroidJavaClass unityjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using(AndroidJavaObject currentActivity = unityjc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				string galleryFolderPath = currentActivity.Call<string>("returnGalleryFolder");
				Debug.Log(galleryFolderPath.ToString());
				return galleryFolderPath;
			}
		}
		catch{
			Debug.Log ("Error Contacting Android save image!");
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Does nothing off Android. On Android it creates the utils instance, gives it the activity as
	/// context and runs RefreshGallery on the UI thread.
	/// </summary>
	public void RefreshGalleryFolder(string path){
		if (Application.platform == RuntimePlatform.Android){
			AndroidJavaObject currentActivity;
			using(AndroidJavaClass unityJC = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
			{
				currentActivity = unityJC.GetStatic<AndroidJavaObject>("currentActivity");
				
			}
			
			using(var utilsClass = new AndroidJavaClass("com.zenvirix.androidutils.Utils")) {
				if (utilsClass != null) {
					AndroidJavaObject instance = utilsClass.CallStatic<AndroidJavaObject>("CreateInstance");	
					instance.Call("setContext", currentActivity);
					currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(()=>{instance.Call("RefreshGallery", path);}));	
				}
			}	
		}
	}
	
	public IEnumerator TakeScreenShot(){
		HideShootingMenu();
		yield return new WaitForSeconds(0.2f);
		// Keeps only the text before the first space and turns colons and slashes into hyphens, so
		// the stamp adds no path separators.
		string[] time = DateTime.Now.ToLongTimeString().Split(' ')[0].Split(':');
		string[] date = DateTime.Now.ToShortDateString().Split(' ')[0].Split('/');
		string t = String.Join("-", time);
		string d = String.Join("-", date);
		string dateTime = d + " " + t;
		var texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		// ReadPixels needs the finished frame, so it waits for the end of the frame.
		yield return new WaitForEndOfFrame();
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		texture.Apply(false,false);

		// Screen.height/Screen.width is integer division, so 1920 by 1080 gives 1 pixel per unit.
		Sprite sp = Sprite.Create(texture,  new Rect(0, 0,Screen.width, Screen.height), new Vector2(.5f,.5f),Screen.height/Screen.width);

		// Fits the preview to 360 wide and keeps the aspect: a width of 1080 gives coef 3, so a
		// height of 1920 becomes 640.
		float coef = Screen.width/360f;
		screenShotImage.rectTransform.sizeDelta = new Vector2(360,Screen.height/coef);

		screenShotImage.sprite = sp;
		byte[] bytes = texture.EncodeToPNG();

		fileName = "DressUp " + dateTime + ".png";
		File.WriteAllBytes(screenshotsPath + fileName , bytes);
		lastImageName = screenshotsPath + fileName;
		SoundManager.Instance.Play_CameraSound();
		yield return new WaitForSeconds(0.2f);
		
		ShowShootingMenu();
		OpenCameraScreenshotPopUp();
	}
	
	public void SaveScreenShot(){
		if(gameObject.activeInHierarchy){
			// Equal only in the failure case described in Awake, so the copy is requested only
			// when a gallery folder was found; the refresh runs either way.
			if( albumPath != directoryName + "/"){
				try{
					AskPermisionToCopyScreenShot();
				}
				catch (Exception ex){
					Debug.Log(ex.Message);
				}
			}
			RefreshGalleryFolder(albumPath + fileName  );
		}
	}
	
	/// <summary>
	/// Copies the last capture into the album folder under the same name. Refresh errors are
	/// logged, but copy errors are not caught here.
	/// </summary>
	private void CopyScreenShot(string s){
		Debug.Log("Devon:        kopiranje fajla!");
		File.Copy(lastImageName,albumPath + fileName);
		try{
			RefreshGalleryFolder(albumPath + fileName  );
		}
		catch (Exception){
			Debug.Log("U'vatio sam ga!");
		}
	}
	
	public void AskPermisionToCopyScreenShot(){
		try{
			using(AndroidJavaClass unityjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using(AndroidJavaObject currentActivity = unityjc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				currentActivity.Call("checkPermissionAndRun");
			}
		}
		catch{
			Debug.Log ("Error Contacting Android save image!");
		}
	}
	public void DeleteScreenShot(){
		if(File.Exists(lastImageName))
			File.Delete(lastImageName);
	}
	
	public IEnumerator ShowSelectedCharacter(){
		yield return new WaitForSeconds(1);
		ClothesManager.instance.selectedCharacter.SetActive(true);
	}
	
	public void OpenCameraScreenshotPopUp(){
		menuManager.ShowPopUpMenu(CameraScreenshotPopUp);
	}
	
}
