/*
 * Connects the game to Android in-app purchases. BuyInApp calls a Java method on the current Unity
 * activity, and the private callbacks receive results as '#'-separated strings. OnInAppLoad
 * enables buying, PriceForAllInApps fills prices and ownership flags in GlobalVariables, and
 * InAppBought passes successful purchases to ShopManager or shows an error popup. BuyInApp only
 * contacts Android once OnInAppLoad has set the static canBuyInApp flag.
 */
using UnityEngine;

public class ZenvirixAndroidInApps : MonoBehaviour
{
	public GameObject dialogPopup;
	public UnityEngine.UI.Text dialogMessage;

	public static bool canBuyInApp = false;

	// Singleton
	private static ZenvirixAndroidInApps instance = null;
	
	public static ZenvirixAndroidInApps Instance
	{
		get
		{
			if(instance == null) {
				// Falls back to a scene search when no Awake has run yet; the result stays null if
				// no such component exists.
				instance = FindObjectOfType (typeof(ZenvirixAndroidInApps)) as ZenvirixAndroidInApps;
			}
			return instance;
		}
	}
	
	void Awake ()
	{
		instance = this;
		// Gives the object a fixed name so that lookups by name find it, whatever it was called in
		// the scene.
		this.transform.name = "ZenvirixAndroidInApps";
	}
	
	// This method is used to check if the inapps are listed
	private void OnInAppLoad (string fullsg)
	{
		// Expects "result#message" with at least one '#', otherwise reading the second field
		// throws; "1#..." enables buying and marks internet as available, and any other result
		// leaves both flags as they were.
		string[] allmessage = fullsg.Split('#');
		string result = allmessage[0];
		string fullmessage = allmessage[1];
		if (result.Equals("1")){
			ZenvirixAndroidInApps.canBuyInApp = true;
			GlobalVariables.hasInternet=true;
		}
	}
	
	// This method is called after an app is purchased to update ur views
	private void InAppBought(string message)
	{
		string[] allmessage = message.Split('#');
		string productID = allmessage[0];
		string responseCode = allmessage[1];
		
		// Response code "0" means success and is dispatched by product ID; a success for an
		// unlisted ID does nothing.
		if (responseCode=="0"){ //Purchase sucesful			
			if (productID=="remove_ads"){
				ShopManager.Instance.RemoveAds();
			} else if (productID=="unlock_all_items"){
				ShopManager.Instance.UnlockAllItems();			
			} else if (productID=="special_offer"){
				ShopManager.Instance.ShowSpecialOfferBoughtPopup();
			}
		}else{ //Error/Cancel purchase
			switch (responseCode)
			{
			case "-1":
				dialogMessage.text = "No internet, please connect to internet and try again!";
				break;
			default:
				dialogMessage.text = "Service unavailable, please try again later!";
				break;
			}

			// Launch popup
			GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu (dialogPopup);
		}
	}
	
	// This method is called at every startup to get the price for all the items
	private void PriceForAllInApps (string fullmsg)
	{
		// Entries are split on '!' and each entry on '#' into id, price and bought, e.g.
		// "remove_ads#0.99#true" stores the price and sets RemoveAdsOwned; owned flags are only
		// ever set, never cleared, and unknown IDs are skipped.
		string[] all=fullmsg.Split('!');
		for (int i=0;i<all.Length;i++){
			string[] split=all[i].Split('#');
			string productID=split[0];
			string price=split[1];
			string wasBought=split[2];
			switch (productID){
				case "remove_ads":
					GlobalVariables.removeAdsPrice=price;
					if (wasBought=="true"){
						GlobalVariables.RemoveAdsOwned = true;				
					}
					break;
				case "unlock_all_items":
					GlobalVariables.unlockAllItemsPrice=price;
					if (wasBought=="true"){
						GlobalVariables.AllItemsOwned = true;
					}
					break;
				case "special_offer":
					GlobalVariables.specialOfferPrice=price;
					if (wasBought=="true"){
						GlobalVariables.SpecialOfferOwned = true;						
					}
					break;
				default:
					break;
			}
		}
	}	
	
	/// This method is for cancels :)
	private void CantBuyPopUp ()
	{
		GameObject.Find ("Canvas").GetComponent<MenuManager> ().ShowPopUpDialogTitleText ("InApp Currently Not Available");
		GameObject.Find ("Canvas").GetComponent<MenuManager> ().ShowPopUpDialogCustomMessageText ("This InApp purchase is not available at this moment. Thank you for understanding.");
	}

	/// This method is called when we want to buy an item
	public void BuyInApp (string ID)
	{
		if (ZenvirixAndroidInApps.canBuyInApp)
		{
			try
			{
				// Calls BuyInApp on the current activity through JNI; the using blocks release the
				// Java references, and any failure is only logged, with no popup.
				using (AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity"))
					{
						currentActivity.Call ("BuyInApp", ID.ToString());
					}
				}
			}
			catch
			{
				Debug.Log ("Error Contacting Android - BuyInApp! " + ID);
			}
		}
		else
		{
			dialogMessage.text = "Service unavailable, please try again later!";
			
			// Launch popup
			GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu (dialogPopup);

			Debug.Log("Can't buy in-app! " + ID);
		}
	} // BuyInApp
}
