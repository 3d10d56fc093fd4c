using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    // The first scenes: the intro clip, the splash (persistent objects and fake loading) and the main menu with its popups.
    public static partial class Scenes
    {
        public const string InterstitialAppLink = "https://play.google.com/store/apps/details?id=com.example.exitapp";
        public const string OfferWallAppLink = "https://play.google.com/store/apps/details?id=com.example.offerapp";

        public static void Intro()
        {
            Build.MainCamera();
            Image logo = Build.Img("Intro", null, "intro");
            logo.gameObject.AddComponent<IntroLoading>();
            Animator anim = logo.gameObject.AddComponent<Animator>();
            anim.AddClip("Intro", 3f).AddEvent(3f, "LoadSpashScreen");
            anim.Play("Intro");
        }

        public static void Splash()
        {
            Persistent();
            Build.MainCamera();
            Build.Img("FakeLoading", null, "fakeLoading").gameObject.AddComponent<FakeLoading>();
        }

        public static void MainScene()
        {
            Persistent();
            Build.MainCamera();
            GameObject canvasObject = Build.Obj<Canvas>("Canvas").gameObject;
            canvasObject.AddComponent<CanvasScaler>();
            MenuManager menu = canvasObject.AddComponent<MenuManager>();
            Transform canvas = canvasObject.transform;

            GameObject main = Build.Popup("MainMenu", canvas, true);
            menu.currentMenu = main.GetComponent<Menu>();
            menu.mainNativeAd = NativeAd(main.transform);

            GameObject daily = DailyRewardPopup(canvas);
            GameObject rate = Popup("PopUpRate", canvas, menu);
            GameObject offerWall = Popup("PopUpOfferWall", canvas, menu);
            Button offerApp = Build.Btn("ButtonOfferApp", offerWall.transform);
            OfferWallLink offer = offerApp.gameObject.AddComponent<OfferWallLink>();
            offer.appLink = OfferWallAppLink;
            offerApp.onClick.AddListener(offer.GetApp);

            GameObject settings = Popup("PopUpSettings", canvas, menu);
            SoundSettings sound = settings.AddComponent<SoundSettings>();
            sound.musicOnSprite = Build.Art("musicOn"); sound.musicOffSprite = Build.Art("musicOff");
            sound.soundOnSprite = Build.Art("soundOn"); sound.soundOffSprite = Build.Art("soundOff");
            sound.musicButton = Build.Btn("ButtonMusic", settings.transform, sound.ToggleMusic).GetComponent<Image>();
            sound.soundButton = Build.Btn("ButtonSound", settings.transform, sound.ToggleSound).GetComponent<Image>();
            menu.settingsNativeAd = NativeAd(settings.transform);

            GameObject shop = ShopPopup(canvas);
            ShopManager shopManager = canvasObject.GetComponent<ShopManager>();

            // The in-house exit interstitial: closing it quits once the back key has asked to (ButtonSoundEvent).
            GameObject interstitial = Popup("PopUpInterstitial", canvas, menu);
            InterstitialLink link = interstitial.AddComponent<InterstitialLink>();
            link.appLink = InterstitialAppLink;
            Build.Btn("ButtonGetApp", interstitial.transform, link.GetApp);
            ButtonSoundEvent exit = interstitial.transform.Find("ButtonClose").gameObject.AddComponent<ButtonSoundEvent>();
            interstitial.transform.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(exit.PlayButtonMainSceneExit);
            menu.interstitialPopup = interstitial;

            Button playButton = MenuButton("ButtonPlay", main.transform);
            PlayButton play = playButton.gameObject.AddComponent<PlayButton>();
            playButton.onClick.AddListener(() => playButton.GetComponent<ButtonSoundEvent>().DisableButtonForTimeDelay(1f));
            playButton.onClick.AddListener(play.PlayButtonClicked);
            MenuButton("ButtonShop", main.transform, () => menu.ShowPopUpMenu(shop), shopManager.SetPricesInShop);
            MenuButton("ButtonSettings", main.transform, () => menu.ShowPopUpMenu(settings), () => menu.settingsNativeAd.LoadAdWithDelay(0.5f));
            MenuButton("ButtonMoreGames", main.transform, () => menu.ShowPopUpMenu(offerWall));
            MenuButton("ButtonRate", main.transform, () => menu.ShowPopUpMenu(rate));
            MenuButton("ButtonMiniGames", main.transform, canvasObject.AddComponent<RunMiniGames>().GoToMiniGameSelectScene);

            play.menuManager = canvasObject;
            play.dailyRewardPopup = daily;
            play.interstitialPopup = interstitial;
            play.ratePopup = rate;
            play.removeAdsBoughtPopup = shopManager.removeAdsBoughtPopup;
            play.allItemsBoughtPopup = shopManager.allItemsBoughtPopup;
            play.specialOfferBoughtPopup = shopManager.specialOfferBoughtPopup;
            play.shopPopup = shop;
            play.settingsPopup = settings;
            play.offerwallPopup = offerWall;
            play.dialogPopup = shopManager.dialogPopup;

            GameObject banner = Build.Obj<ZenvirixBanner>("ZenvirixBanner", canvas).gameObject;
            Build.Img("Banner", banner.transform, "zenvirixBanner", false);

            TransitionControler transition = Build.Obj<TransitionControler>("TransitionControler", canvas);
            transition.transitionImage = Fade("BlackTransition", transition.transform, "FadeToBlack", 0.5f);
            transition.whiteTransitionImage = Fade("WhiteTransition", transition.transform, "FadeToWhiteAndBack", 1f);

            Build.Obj<NotifficationsManager>("NotifficationsManager");
        }

        /// <summary>
        /// The shop popup under the canvas that holds MenuManager: ShopManager on the canvas, its three buttons
        /// (price label child 0, owned marker child 1), restore and close; the three bought popups, the dialog
        /// (MenuManager's and ZenvirixAndroidInApps') and the ZenvirixAndroidInApps object. Level reuses it.
        /// </summary>
        internal static GameObject ShopPopup(Transform canvas)
        {
            MenuManager menu = canvas.GetComponent<MenuManager>();
            ShopManager shop = canvas.gameObject.AddComponent<ShopManager>();
            shop.menuManager = canvas.gameObject;

            shop.dialogPopup = Popup("PopUpDialog", canvas, menu);
            menu.dialogPopup = shop.dialogPopup;
            menu.dialogTitle = Build.Txt("Title", shop.dialogPopup.transform);
            menu.dialogMessage = Build.Txt("Message", shop.dialogPopup.transform);
            ZenvirixAndroidInApps inApps = Build.Obj<ZenvirixAndroidInApps>("ZenvirixAndroidInApps");
            inApps.dialogPopup = shop.dialogPopup;
            inApps.dialogMessage = menu.dialogMessage;

            shop.removeAdsBoughtPopup = Popup("PopUpRemoveAdsBought", canvas, menu);
            shop.allItemsBoughtPopup = Popup("PopUpAllItemsBought", canvas, menu);
            shop.specialOfferBoughtPopup = Popup("PopUpSpecialOfferBought", canvas, menu);

            shop.shopPopup = Popup("PopUpShop", canvas, menu);
            shop.removeAdsButton = ShopButton("ButtonRemoveAds", shop, "remove_ads");
            shop.allItemsButton = ShopButton("ButtonAllItems", shop, "unlock_all_items");
            shop.specialOfferButton = ShopButton("ButtonSpecialOffer", shop, "special_offer");
            MenuButton("ButtonRestore", shop.shopPopup.transform, shop.RestorePurchases);
            return shop.shopPopup;
        }

        static GameObject ShopButton(string name, ShopManager shop, string inAppId)
        {
            Button b = MenuButton(name, shop.shopPopup.transform, () => shop.AttemptToBuyInapp(inAppId));
            SmallWaitButtonInteraction wait = b.gameObject.AddComponent<SmallWaitButtonInteraction>();
            b.onClick.AddListener(() => wait.InteractionDelayed(1f));
            Build.Txt("Price", b.transform);
            Build.Img("Owned", b.transform, "owned", false);
            return b.gameObject;
        }

        /// <summary>A button that plays the click sound (ButtonSoundEvent), then does its actions.</summary>
        static Button MenuButton(string name, Transform parent, params UnityAction[] actions)
        {
            Button b = Build.Btn(name, parent);
            b.onClick.AddListener(b.gameObject.AddComponent<ButtonSoundEvent>().PlayButtonClickSound);
            foreach (UnityAction a in actions) b.onClick.AddListener(a);
            return b;
        }

        /// <summary>A popup of the menu with a close button.</summary>
        static GameObject Popup(string name, Transform canvas, MenuManager menu)
        {
            GameObject p = Build.Popup(name, canvas);
            MenuButton("ButtonClose", p.transform, () => menu.ClosePopUpMenu(p));
            return p;
        }

        /// <summary>The daily reward: always active; its first child, the panel, slides below y=0 while it is shown.</summary>
        static GameObject DailyRewardPopup(Transform canvas)
        {
            Vector3 hidden = new Vector3(0, 2000, 0), shown = new Vector3(0, -100, 0);
            DailyReward daily = Build.Obj<DailyReward>("PopUpDailyReward", canvas);
            Transform panel = Build.Img("Panel", daily.transform, "dailyRewardPanel").transform;
            panel.localPosition = hidden;
            daily.anim = daily.gameObject.AddComponent<Animator>();
            daily.anim.AddClip("DailyRewardArrival", 1f).AddMove(1f, "Panel", shown);
            daily.anim.AddClip("DailyRewardDeparting", 1f).AddMove(1f, "Panel", hidden);
            daily.rewardImage = Build.Img("RewardImage", panel);
            daily.animDay = Build.Img("Day", panel, "dailyRewardDay").gameObject.AddComponent<Animator>();
            daily.animDay.AddClip("DailyRewardDay", 1f);
            daily.dailyRewardIcons = Build.Arts("dailyReward", 5);
            Build.Btn("ButtonCollect", panel, daily.CloseDailyReward);
            return daily.gameObject;
        }

        static FacebookNativeAd NativeAd(Transform parent)
        {
            FacebookNativeAd ad = Build.Obj<FacebookNativeAd>("NativeAd", parent);
            ad.tag = "NativeAd";
            return ad;
        }

        static GameObject Fade(string name, Transform parent, string clip, float seconds)
        {
            Image image = Build.Img(name, parent, name, false);
            image.gameObject.AddComponent<Animator>().AddClip(clip, seconds);
            return image.gameObject;
        }
    }
}
