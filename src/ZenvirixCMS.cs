/*
 * A single persistent MonoBehaviour connects the game to an Android native ad and content layer.
 * Outgoing requests go through UnityPlayer.currentActivity as Java method calls with string
 * arguments, and answers come back as string messages to the callback methods on this object. Most
 * incoming messages are "status#ID" text split on '#'. The callbacks turn them into static flags,
 * GlobalVariables changes, or calls into ClothesManager, MenuManager and FakeLoading. Banner
 * handling keeps the native banner and the ZenvirixBanner fallback apart, and either moves the
 * current scene's top UI below the reported banner height or puts it back at fixed positions.
 */
using UnityEngine;

public class ZenvirixCMS : MonoBehaviour {

    /// <summary>
    /// Holds the option id as text from SetOptionIDByButton, and GetValueFromServerByButton reads
    /// it. It stays null until that setter runs, and calling ToString on null then throws inside
    /// the try, so the failure shows up only as the generic "Error Contacting Android!" log.
    /// </summary>
    private string optionID;
    /// <summary>
    /// Field id counterpart of optionID, set by SetFieldIDByButton. It follows the same rule: it
    /// must be set before GetValueFromServerByButton runs.
    /// </summary>
    private string fieldID;
    /// <summary>
    /// OnCMSReady sets this to true on "true" and to false on "false"; any other message leaves it
    /// unchanged.
    /// </summary>
    public static bool CMSinitialized = false; 
    /// <summary>
    /// Cached result of the scene lookup in Instance. Once found, it is reused for the rest of the
    /// session because Awake keeps the object alive across scene loads.
    /// </summary>
    private static ZenvirixCMS instance;
    /// <summary>
    /// BannerStatus sets this to true on "Ready", and nothing in this class sets it back to false.
    /// </summary>
    public static bool bannerReady = false;
    /// <summary>
    /// Banner height as the raw string from SetCMSBannerHeight. The value "0" makes
    /// SetTopButtonsAccordingToSceneCMS skip every offset, and any other value must parse with
    /// float.Parse or that method throws.
    /// </summary>
    public string bannerHeight;
    /// <summary>
    /// SetStartInterstitialAvailability sets this to true for a positive id and to false otherwise.
    /// </summary>
    public static bool startInterstitialReady = false;
    /// <summary>
    /// -1 until SetStartInterstitialAvailability receives a positive id. A later zero or negative
    /// message clears startInterstitialReady but leaves the last stored id here.
    /// </summary>
    public static int START_INTERSTITIAL_ID = -1;
    public string videoRewardedMessage;

    /// <summary>
    /// The static accessor used by this class's own bridge calls (Instance.HideBanner,
    /// Instance.FlurryEvent) and by other scripts.
    /// </summary>
    public static ZenvirixCMS Instance
    {
        get
        {
            if (instance == null)
            {
                // This is a lazy lookup. It returns null when no ZenvirixCMS exists in any loaded
                // scene, so callers of Instance need one placed in the first scene.
                instance = FindObjectOfType(typeof(ZenvirixCMS)) as ZenvirixCMS;
            }

            return instance;
        }
    }

    void Awake()
    {
        // Starting at "0" keeps SetTopButtonsAccordingToSceneCMS from moving any UI until a real
        // height has arrived through SetCMSBannerHeight.
        bannerHeight = "0";
        // The native layer sends its callbacks (OnCMSReady, BannerStatus, VideoRewardStatus and
        // others) to a GameObject by name, so the object is renamed to "ZenvirixCMS" here. Renaming
        // the class or this object stops those callbacks from arriving, even though the methods
        // look unused from C#.
        gameObject.name = this.GetType().Name;
        // Keeping the object across scene loads lets the native callbacks keep finding it by name,
        // and lets OnLevelWasLoaded re-position each newly loaded scene's UI.
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start () {
    
    }
	
    /// <summary>
    /// Packs the event into one string joined by '#'. For example, ("VideoWatched", "VideoAd", "1")
    /// is sent as "VideoWatched#VideoAd#1". Unlike the other bridge methods, its catch swallows any
    /// exception without logging.
    /// </summary>
    public void FlurryEvent(string eventName, string key, string parameter)
    {
        try
        {
            // Every bridge method follows this pattern: get the static currentActivity from
            // UnityPlayer, then Call a named Java method on it. The using blocks dispose the Java
            // references after each call.
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("FlurryEvent", eventName+"#"+key+"#"+parameter);
                }
            }
        }
        catch
        {
        }
    }

    /*
     * SOME METHODS
     */

    //1. OnCMSReady, called every time when SplashActivity
    //is Finished with initialization of CMS system. Method
    //has String parameter
    void OnCMSReady(string msg)
    {
        // Only the exact strings "true" and "false" change state; anything else just logs.
        switch (msg)
        {
            //case where is everythimg ok.
            case "true":
                Debug.Log("CMS je inicijalizovan :)");
                CMSinitialized = true;
          
                // If the fallback banner is on screen while the native banner flag is set, it is
                // hidden first. This keeps the two banners from showing together.
                if (GameObject.Find("ZenvirixBanner") != null && GlobalVariables.isCMSBannerVisible)
                {
                    GameObject.Find("ZenvirixBanner").GetComponent<ZenvirixBanner>().HideZenvirixBanner();
                }

                // The banner request runs unless the stored "RemoveAds" preference equals 77. A
                // missing key reads as 0, so a banner is requested. Native banner id 1 is the only
                // one this class requests, and ShowBanner(1) later uses the same id.
                if (PlayerPrefs.GetInt("RemoveAds") != 77)
                {
                    IsBannerAvailable(1);
                }
                break;
            //something went wrong. Set some variable to false.
            //It is not nessesery but it can help.
            case "false":
                Debug.Log("Doslo je do greske, CMS jos uvek nije inicijalizovan!");
                CMSinitialized = false;
                break;
            //Maybe something happen with native code. Edit native part!
            default:
                Debug.Log("GRESKA. Lose prosledjena poruka f-ji OnCMSReady");
                break;
        }
    }

    //Example method.
    void ShowMessage(string msg)
    {
        Debug.Log("showMessage " + msg);
    }

    //2. Get value from server by putting option id and field id as parameter and it will
    //return string value. Method ReturnedValueFromServer will handle value that is returned.
    //Option ID 10 field is "CUSTOMER_TOP_RECORD_BM" ID 83 which represent money
    void ReturnedValueFromServer(string msg)
    {
        // Expects "value#optionID#fieldID", so the message needs at least two '#' characters or
        // reading index 1 or 2 throws. For example, "1500#10#83" gives value "1500", option "10"
        // and field "83".
        string[] tailArray = msg.Split('#');
        string value = tailArray[0];
        string option_ID = tailArray[1];
        string field_ID = tailArray[2];
        // Only option "10" with field "83" is recognized, and even that pair only logs the value;
        // nothing is stored or passed on.
        switch (option_ID)
        {
            case "10":
                switch (field_ID)
                {
                    case "83":
                        Debug.Log("Procitana vrednost sa servera je: "+value+" , za optionID: "+option_ID+" , za fieldID: "+field_ID);
                        break;
                    default:
                        Debug.Log("GRESKA. Lose prosledjena field_ID f-ji ReturnedValueFromServer iz Native dela");
                        break;
                }
                break;
            default:
                Debug.Log("GRESKA. Lose prosledjena option_ID f-ji ReturnedValueFromServer iz Native dela");
                break;
        }
    }

    /*
     *Banner
     */

    void BannerStatus(string message)
    {
        // The native side reports banner state as "Ready", "NotReady" or "BannerShown". Each case
        // keeps the native banner and the fallback ZenvirixBanner mutually exclusive.
        switch (message)
        {
            case "Ready":
                Debug.Log("BANNER READY");
                bannerReady = true;
                // On "Ready", the native banner with id 1 is shown and the visible flag is set
                // before the fallback is hidden.
                ShowBanner(1);
                GlobalVariables.isCMSBannerVisible = true;
                if (GameObject.Find("ZenvirixBanner") != null)
                {
                    GameObject.Find("ZenvirixBanner").GetComponent<ZenvirixBanner>().HideZenvirixBanner();
                }
                break;
            case "NotReady":
                Debug.Log("BANNER UNAVAILABLE");
                // On "NotReady", the native banner is hidden and the scene's top UI returns to its
                // fixed no-banner positions before the fallback banner is shown.
                HideBanner();
                SetTopButtonsAccordingToSceneNOTCMS();
                GlobalVariables.isCMSBannerVisible = false;
                if (GameObject.Find("ZenvirixBanner") != null){
                    GameObject.Find("ZenvirixBanner").GetComponent<ZenvirixBanner>().ShowZenvirixBanner();
                }

                break;
            case "BannerShown":
                // "BannerShown" sets the visible flag and hides the fallback without calling
                // ShowBanner again.
                GlobalVariables.isCMSBannerVisible = true;
                if (GameObject.Find("ZenvirixBanner") != null)
                {
                    GameObject.Find("ZenvirixBanner").GetComponent<ZenvirixBanner>().HideZenvirixBanner();
                }

                break;
            default:
                Debug.Log("GRESKA. Lose prosledjena poruka f-ji BannerStatus");
                break;
        }
    }

    /// <summary>
    /// Stores the height string exactly as received. A later float.Parse in
    /// SetTopButtonsAccordingToSceneCMS reads it, so a value such as "150" becomes 150 screen
    /// pixels.
    /// </summary>
    public void SetCMSBannerHeight(string msg)
    {
        bannerHeight = msg;
    }

    /// <summary>
    /// Switches to the fallback banner: it clears the native-banner flag and hides the native
    /// banner. It adjusts the top UI only when a ZenvirixBanner object exists in the scene. The
    /// whole step is skipped when the "RemoveAds" preference equals 77.
    /// </summary>
    void ShowZenvirixBanner()
    {
        if (PlayerPrefs.GetInt("RemoveAds") != 77)
        {
            GlobalVariables.isCMSBannerVisible = false;
            Instance.HideBanner();
            if (GameObject.Find("ZenvirixBanner") != null)
            {
                GameObject.Find("ZenvirixBanner").GetComponent<ZenvirixBanner>().ShowZenvirixBanner();
                SetTopButtonsAccordingToSceneNOTCMS();
            }
        }
    }

    void HideZenvirixBaner()
    {
        // The flag is set before SetTopButtonsAccordingToSceneCMS runs because that method does
        // nothing while isCMSBannerVisible is false.
        GlobalVariables.isCMSBannerVisible = true;
        if (GameObject.Find("ZenvirixBanner") != null)
        {
            GameObject.Find("ZenvirixBanner").GetComponent<ZenvirixBanner>().HideZenvirixBanner();
            SetTopButtonsAccordingToSceneCMS();
        }
    }

    /// <summary>
    /// Moves the current scene's top UI below the native banner. It does nothing unless the native
    /// banner is flagged visible, RemoveAds is not owned, and bannerHeight is not "0". Each case
    /// uses the same conversion: keep the element's current screen x, set screen y to Screen.height
    /// minus bannerHeight, convert back to world space 10 units in front of Camera.main, then shift
    /// anchoredPosition down by a fixed amount.
    /// </summary>
    void SetTopButtonsAccordingToSceneCMS()
    {
        
        if (GlobalVariables.isCMSBannerVisible && !GlobalVariables.RemoveAdsOwned)
        {
             // For build index 3, the progress bar's parent is moved. With Screen.height 1920 and
             // bannerHeight "150", its screen y becomes 1770, and then its anchored y drops by
             // another 78. Because y is set absolutely first, repeated calls do not stack the 78.
             if (Application.loadedLevel == 3  && bannerHeight!="0" )
             {
                Transform progressBar = CharacterLoadManager.characterLoadManager.progressBar.transform.parent;
                progressBar.position = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.WorldToScreenPoint(progressBar.position).x, Screen.height - float.Parse(bannerHeight), 10));
                progressBar.GetComponent<RectTransform>().anchoredPosition = new Vector2(progressBar.GetComponent<RectTransform>().anchoredPosition.x, progressBar.GetComponent<RectTransform>().anchoredPosition.y - 78);
             
            }

             // For build index 4, six ClothesManager elements are handled: the progress bar parent
             // and the pause, shower, vacume, camera-shot-back, screen-shot-back and switch-camera
             // buttons. Each is pinned to the banner's lower edge and then lowered by 100 anchored
             // units. All of them must be assigned on ClothesManager.instance, or the first null
             // one throws and the rest stay unmoved.
             if (Application.loadedLevel == 4 && bannerHeight != "0")
             {
                 ClothesManager.instance.progressBar.transform.parent.position = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.WorldToScreenPoint(ClothesManager.instance.progressBar.transform.parent.position).x, Screen.height - float.Parse(bannerHeight), 10));
                 ClothesManager.instance.progressBar.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(ClothesManager.instance.progressBar.transform.parent.GetComponent<RectTransform>().anchoredPosition.x, ClothesManager.instance.progressBar.transform.parent.GetComponent<RectTransform>().anchoredPosition.y - 100);
                 ClothesManager.instance.pauseButton.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.WorldToScreenPoint(ClothesManager.instance.pauseButton.transform.position).x, Screen.height - float.Parse(bannerHeight), 10));
                 ClothesManager.instance.pauseButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(ClothesManager.instance.pauseButton.GetComponent<RectTransform>().anchoredPosition.x, ClothesManager.instance.pauseButton.GetComponent<RectTransform>().anchoredPosition.y - 100);
                 ClothesManager.instance.showerButton.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.WorldToScreenPoint(ClothesManager.instance.showerButton.transform.position).x, Screen.height - float.Parse(bannerHeight), 10));
                 ClothesManager.instance.showerButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(ClothesManager.instance.showerButton.GetComponent<RectTransform>().anchoredPosition.x, ClothesManager.instance.showerButton.GetComponent<RectTransform>().anchoredPosition.y - 100);
                 ClothesManager.instance.vacumeButton.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.WorldToScreenPoint(ClothesManager.instance.vacumeButton.transform.position).x, Screen.height - float.Parse(bannerHeight), 10));
                 ClothesManager.instance.vacumeButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(ClothesManager.instance.vacumeButton.GetComponent<RectTransform>().anchoredPosition.x, ClothesManager.instance.vacumeButton.GetComponent<RectTransform>().anchoredPosition.y - 100);
                 ClothesManager.instance.cameraShotBackButton.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.WorldToScreenPoint(ClothesManager.instance.cameraShotBackButton.transform.position).x, Screen.height - float.Parse(bannerHeight), 10));
                 ClothesManager.instance.cameraShotBackButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(ClothesManager.instance.cameraShotBackButton.GetComponent<RectTransform>().anchoredPosition.x, ClothesManager.instance.cameraShotBackButton.GetComponent<RectTransform>().anchoredPosition.y - 100);
                 ClothesManager.instance.screenShotBackButton.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.WorldToScreenPoint(ClothesManager.instance.screenShotBackButton.transform.position).x, Screen.height - float.Parse(bannerHeight), 10));
                 ClothesManager.instance.screenShotBackButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(ClothesManager.instance.screenShotBackButton.GetComponent<RectTransform>().anchoredPosition.x, ClothesManager.instance.screenShotBackButton.GetComponent<RectTransform>().anchoredPosition.y - 100);
                 ClothesManager.instance.switchCameraButton.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.WorldToScreenPoint(ClothesManager.instance.switchCameraButton.transform.position).x, Screen.height - float.Parse(bannerHeight), 10));
                 ClothesManager.instance.switchCameraButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(ClothesManager.instance.switchCameraButton.GetComponent<RectTransform>().anchoredPosition.x, ClothesManager.instance.switchCameraButton.GetComponent<RectTransform>().anchoredPosition.y - 100);
             }

             // For build index 7, TopBar takes its screen x from its parent's position, not its
             // own. After conversion it is lowered by 0.5 world units instead of an anchored
             // offset. GameObject.Find returns null if no active "TopBar" exists.
             if (Application.loadedLevel == 7 && bannerHeight != "0")
             {
                 GameObject topBar = GameObject.Find("TopBar");
                 topBar.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.WorldToScreenPoint(topBar.transform.parent.position).x, Screen.height - float.Parse(bannerHeight), 10));
                 topBar.transform.position = new Vector3(topBar.transform.position.x, topBar.transform.position.y - 0.5f, topBar.transform.position.z);
             }
             if (Application.loadedLevel == 8 && bannerHeight != "0")
             {
                 // For build index 8, TimerHolder is pinned below the banner and lowered 110
                 // anchored units. ScoreHolder keeps its own x, and its y is derived from
                 // TimerHolder's new anchored y minus 14, so TimerHolder must be moved first.
                 GameObject timerHolder = GameObject.Find("TimerHolder");
                 timerHolder.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.WorldToScreenPoint(timerHolder.transform.position).x, Screen.height - float.Parse(bannerHeight), 10));
                 timerHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(timerHolder.GetComponent<RectTransform>().anchoredPosition.x, timerHolder.GetComponent<RectTransform>().anchoredPosition.y - 110);
                 GameObject scoreHolder = GameObject.Find("ScoreHolder");
                 scoreHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(scoreHolder.GetComponent<RectTransform>().anchoredPosition.x, timerHolder.GetComponent<RectTransform>().anchoredPosition.y - 14);
             }


        }
    }
    /// <summary>
    /// Puts the top UI back at fixed anchored positions for a layout without the native banner. It
    /// checks only RemoveAdsOwned, not isCMSBannerVisible. Because every position is absolute,
    /// calling it more than once gives the same layout.
    /// </summary>
    public void SetTopButtonsAccordingToSceneNOTCMS()
    {
        if (!GlobalVariables.RemoveAdsOwned)
        {
            if (Application.loadedLevel == 3 )
            {
                // Absolute value for build index 3, undoing the banner offset that
                // SetTopButtonsAccordingToSceneCMS applies.
                CharacterLoadManager.characterLoadManager.progressBar.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -207);
            }

            if (Application.loadedLevel == 4)
            {
                // Absolute anchored positions for the same ClothesManager elements handled in the
                // banner case.
                ClothesManager.instance.progressBar.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -200);
                ClothesManager.instance.pauseButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100, -200);
                ClothesManager.instance.showerButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(100, -200);
                ClothesManager.instance.vacumeButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(100, -200);
                ClothesManager.instance.cameraShotBackButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(120, -210);
                ClothesManager.instance.switchCameraButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100, -210);
                ClothesManager.instance.screenShotBackButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(120, -210);
            }
            if (Application.loadedLevel == 7)
            {
                // For build index 7, TopBar is reset by world position, matching the world-space
                // offset used in the banner case.
                GameObject.Find("TopBar").transform.position = new Vector3(0,6.61f, -9f);
            }

            if (Application.loadedLevel == 8)
            {
                // ScoreHolder and TimerHolder return to independent fixed positions instead of the
                // derived pair used with the banner.
                GameObject.Find("ScoreHolder").GetComponent<RectTransform>().anchoredPosition = new Vector2(-140, -239);
                GameObject.Find("TimerHolder").GetComponent<RectTransform>().anchoredPosition = new Vector2(201, -225);
            }

        }
        

    }

    /// <summary>
    /// Runs after each scene load on this persistent object, so the new scene's UI is moved under
    /// the banner whenever the banner flag and height allow it.
    /// </summary>
    void OnLevelWasLoaded()
    {
        SetTopButtonsAccordingToSceneCMS();
    }

    /// <summary>
    /// Keyboard shortcuts: M applies the banner layout, N applies the no-banner layout, and R calls
    /// ShopManager.Instance.RemoveAds.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.M))
        {
            SetTopButtonsAccordingToSceneCMS();
        }
        if (Input.GetKeyDown(KeyCode.N))
        {
            SetTopButtonsAccordingToSceneNOTCMS();
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            ShopManager.Instance.RemoveAds();
        }
        
    }

    /*
     * INTERSTITAIL AD STATUS
     */
    void RewardPlayerAfterVideoWatched(string ID)
    {
        // Runs the same unlock steps as the "Reward" case in VideoRewardStatus, and the ID
        // argument is not used. The item's lock type is cleared and "80" is written into
        // lockTypeVideo at the item's lockIndex. The values are then saved, and CheckIfAvailable
        // runs last so it sees the updated values.
        ClothesManager.videoRewarditem.itemLockType = 0;
        Instance.FlurryEvent("VideoWatched", "VideoAd", "1");
        GlobalVariables.lockTypeVideo[ClothesManager.videoRewarditem.lockIndex] = "80";
        GlobalVariables.SaveLockVideoTypeUnlockables();
        ClothesManager.videoRewarditem.CheckIfAvailable();
    }
    void VideoRewardStatus(string fullMessage)
    {
        // Expects "message#ID", and a message without '#' throws when index 1 is read. For
        // example, "Reward#5" unlocks the current ClothesManager.videoRewarditem.
        string[] tailArray = fullMessage.Split('#');
        string message = tailArray[0];
        string ID = tailArray[1];

        // Only ID "5" is handled; any other ID just logs. ClothesManager.videoRewarditem must be
        // set before "Ready" or "Reward" arrives.
        switch(ID)
        {
            case "5":
                switch (message)
                {
                    case "Ready":
                        // On "Ready", the pending item's SetVideoRewardAndPlay runs; on
                        // "NotReady", ClothesManager.instance.VideoUnavailable runs instead.
                        // "Started" and "Ended" only log.
                        ClothesManager.videoRewarditem.SetVideoRewardAndPlay();
                        Debug.Log("VIDEO IS READY ID " + ID);
                        break;
                    case "NotReady":
                        ClothesManager.instance.VideoUnavailable();
                        Debug.Log("VIDEO IS NOT READY ID " + ID);
                        break;
                    case "Started":
                        Debug.Log("VIDEO AD STARTED");
                        break;
                    case "Ended":
                        Debug.Log("VIDEO AD ENDED");
                        break;
                    case "Reward":
                        ClothesManager.videoRewarditem.itemLockType = 0;
                        Instance.FlurryEvent("VideoWatched", "VideoAd", "1");
                        GlobalVariables.lockTypeVideo[ClothesManager.videoRewarditem.lockIndex] = "80";
                        GlobalVariables.SaveLockVideoTypeUnlockables();
                        ClothesManager.videoRewarditem.CheckIfAvailable();
                        break;
                    default:
                        Debug.Log("Losa poruka prosledjena VideoADAlert-u za ID: " + ID);
                        break;
                }                
                break;
            default:
                Debug.Log("Lose prosledjen ID " + ID + " VideoADAlert-u");
                break;
        }
    }
    void ADstatus(string fullMessage)
    {
        // Uses the same "message#ID" format as the other status callbacks, but this one only logs
        // and changes no state.
        string[] tailArray = fullMessage.Split('#');
        string message = tailArray[0];
        string ID = tailArray[1];

        switch (message)
        {
            case "Ready":
                Debug.Log("Reklama sa ID: "+ID+" je spremna");
                break;
            case "NotReady":
                Debug.Log("Reklama sa ID: " + ID + " nije spremna");
                break;
            default:
                Debug.Log("GRESKA. Lose prosledjena poruka f-ji ADstatus");
                break;
        }
    }

    void InterstitialStatus(string fullMessage)
    {
        string[] tailArray = fullMessage.Split('#');
        string message = tailArray[0];
        string ID = tailArray[1];

        // "Ready" only logs for every ID. ID "3" is handled differently: on "NotReady" it calls
        // ShowExitInterstitial on the MenuManager attached to the "Canvas" object.
        switch (message)
        {
            case "Ready":
                Debug.Log("Interstitial sa ID-jem: " + ID + " je dostupan");
                break;
            case "NotReady":
                if (ID == "3")
                {
                    GameObject.Find("Canvas").GetComponent<MenuManager>().ShowExitInterstitial();
                }

                    Debug.Log("Interstitial sa ID-jem: " + ID + " nije dostupan");
                break;
            default:
                // With ID "3", any message other than "Ready" or "NotReady" quits the application
                // before the error is logged.
                if (ID == "3")
                {
                    Application.Quit();
                }

                Debug.Log("GRESKA. Lose prosledjena poruka f-ji InterstitialStatus");
                break;
        }
    }

    void StickeeStatus(string fullMessage)
    {
        string[] tailArray = fullMessage.Split('#');
        string message = tailArray[0];
        string ID = tailArray[1];

        // On "Ready", the ID is passed back to ShowStickeeAds, so "Ready#2" leads to a Java call
        // with "2". int.Parse runs outside any try, so a non-numeric ID throws here.
        switch (message)
        {
            case "Ready":
                Debug.Log("StickeeAd sa ID-jem: " + ID + " je dostupan");
                ShowStickeeAds(int.Parse(ID));
                break;
            case "NotReady":
                Debug.Log("StickeeAd sa ID-jem: " + ID + " nije dostupan");
                break;
            default:
                Debug.Log("GRESKA. Lose prosledjena poruka f-ji InterstitialStatus");
                break;
        }
    }

    void CurrentTime(string date)
    {
        // Only logs the received server time; nothing is stored.
        Debug.Log("Trenutno vreme na serveru je: "+date);
    }

    /*
     * Methods that represent communication with Android (Java)
     */
    public void IsBannerAvailable(int ID)
    {
        // Asks the native side whether banner id ID is available, sending the id as a decimal
        // string. Failures are caught and logged, so callers get no error signal.
        try
        {
            using(AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using(AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("IsBannerAvailable",ID.ToString());
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    /// <summary>
    /// OnCMSReady and BannerStatus call ShowBanner and HideBanner to switch the native banner on
    /// and off. HideBanner's Java call takes no argument.
    /// </summary>
    public void ShowBanner(int ID)
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("ShowBanner",ID.ToString());
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void HideBanner()
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("HideBanner");
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    /// <summary>
    /// The interstitial methods differ only in the Java method they name and pass the id as text.
    /// ShowStartInterstitial can be given START_INTERSTITIAL_ID once startInterstitialReady is
    /// true.
    /// </summary>
    public void IsInterstitialAvailable(int ID)
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("IsInterstitialAvailable",ID.ToString());
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void ShowInterstitial(int ID)
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("ShowInterstitial",ID.ToString());
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void ShowStartInterstitial(int ID)
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("ShowStartInterstitial",ID.ToString());
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void ShowExitInterstitial(int ID)
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("ShowExitInterstitial",ID.ToString());
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    /// <summary>
    /// The video reward pair: ask for availability, then show. VideoRewardStatus above reacts to
    /// the "Ready", "NotReady" and "Reward" messages for id 5.
    /// </summary>
    public void IsVideoRewardAvailable(int ID)
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("IsVideoRewardAvailable", ID.ToString());
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void ShowVideoReward(int ID)
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("ShowVideoReward", ID.ToString());
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    /// <summary>
    /// StickeeStatus calls this automatically on "Ready". HideStickeeAds and IsStickeeAdsAvailable
    /// below use the same pattern with their own Java method names.
    /// </summary>
    public void ShowStickeeAds(int ID)
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("ShowStickeeAds", ID.ToString());
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void HideStickeeAds(int ID)
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("HideStickeeAds", ID.ToString());
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void IsStickeeAdsAvailable(int ID)
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("IsStickeeAdsAvailable",ID.ToString());
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    /// <summary>
    /// Sends no arguments. CurrentTime above only logs the time string it receives.
    /// </summary>
    public void GetCurrentTimeFromServer()
    {
        try
        {
            using(AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using(AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("GetCurrentTimeFromServer");
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void GetValueFromServer(int serverOptionID,int serverFieldID)
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // The Java method name here is lowercase "getValueFromServer", and the two ids
                    // are sent as separate string arguments rather than joined with '#'.
                    joActivity.Call("getValueFromServer", serverOptionID.ToString(), serverFieldID.ToString());
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    /// <summary>
    /// Sends the ids stored by SetOptionIDByButton and SetFieldIDByButton. Both setters must run
    /// first, because a null field fails inside the try and is reported only as the generic log.
    /// </summary>
    public void GetValueFromServerByButton()
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("getValueFromServer", optionID.ToString(), fieldID.ToString());
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void SetOptionIDByButton(int option_ID)
    {
        // Stores the id as text, so 10 becomes "10", ready to be passed straight to the Java call.
        optionID = option_ID.ToString();
    }
    public void SetFieldIDByButton(int field_ID)
    {
        fieldID = field_ID.ToString();
    }

    /// <summary>
    /// Sends only the id; this class has no callback that reads a reply for this request.
    /// </summary>
    public void IsADreadyForActionForID(int ID)
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("IsADreadyForActionForID", ID.ToString());
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    /// <summary>
    /// CMSLoadingStarted and CMSLoadingHidden send no arguments and differ only in the Java method
    /// they name.
    /// </summary>
    public void CMSLoadingStarted()
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("CMSLoadingStarted");
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void CMSLoadingHidden()
    {
        try
        {
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("CMSLoadingHidden");
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

    public void HideFakeLoadingCallback(string message)
    {
        // The message argument is ignored; FakeLoading.Instance must exist when this callback
        // arrives.
        FakeLoading.Instance.SetShowFakeLoading();
    }

    public void SetStartInterstitialAvailability(string message)
    {
        // The message must be integer text, or int.Parse throws. "4" stores id 4 and sets the
        // ready flag. "0" or "-1" only clears the flag, so a previously stored id stays in
        // START_INTERSTITIAL_ID.
        if(int.Parse(message) > 0)
        {
            START_INTERSTITIAL_ID = int.Parse(message);
            startInterstitialReady = true;
        }
        else
        {
            startInterstitialReady = false;
        }
    }

    /// <summary>
    /// Sends no arguments and does not read or change startInterstitialReady or
    /// START_INTERSTITIAL_ID.
    /// </summary>
    public void StartInterstitialBeforeSplashFinished()
    {
        try
        {
            using(AndroidJavaClass jcPlayer=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using(AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    joActivity.Call("StartInterstitialBeforeSplashFinished");
                }
            }
        }
        catch
        {
            Debug.Log("Error Contacting Android!");
        }
    }

}
