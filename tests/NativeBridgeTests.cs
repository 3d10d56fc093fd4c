/*
 * Drives MainScene and the Level through scripted clicks, waits and key presses, and plays the
 * native layer by sending its messages with Send. Each test then checks PlayerPrefs,
 * GlobalVariables, which objects are shown and the Android calls that were recorded. Menu and
 * Level set the starting screen. Tests that pass the same data string to a later Start or Level
 * see what the earlier steps saved. Clicking a buy button only records a BuyInApp call; the
 * InAppBought result code decides what happens. Code 0 applies the purchase, and codes -1 and 7
 * open an error dialog.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Ads, the native bridge and purchases: purchases delivered by the test's own native
    // messages (InAppBought, PriceForAllInApps, OnInAppLoad), as billing never pays.
    public class NativeBridgeTests
    {
        /// <summary>
        /// The exact LockTypeInapp string that unlock_all_items and special_offer save. Three tests
        /// compare against it, so a change in how the shop saves that list must change it here.
        /// </summary>
        const string AllItemsSaved = "78,15,13,54,69,71";

        /// <summary>The main menu with the day's reward collected and gone.</summary>
        static void Menu(string data = null)
        {
            // The first wait lets the daily reward appear before ButtonCollect is clicked, and the
            // last one lets it close.
            Game.Start("MainScene", data);
            Game.Run("wait 2", "click ButtonCollect", "wait 1.5");
        }

        /// <summary>The level (tutorial done, a fixed mission) on its dress-up screen.</summary>
        static void Level(string data = null)
        {
            Game.Start("MainScene", data);
            // Tutorial is set to 1 so the Level skips its tutorial.
            PlayerPrefs.SetInt("Tutorial", 1);
            // Seed 3 fixes the mission and the lock types that later asserts rely on: hat4 in-app
            // (3), glasses2 at 1 and glasses3 at 2.
            Random.InitState(3);
            Game.Run("load Level", "wait 1", "click PlayContinueMissionButton", "wait 1");
        }

        /// <summary>A message of the native layer, as it sends it: to the named object, at the start of the next frame.</summary>
        static void Send(string method, string arg, string to = "ZenvirixAndroidInApps")
        {
            // Without the wait the asserts would run before the handler for the queued message;
            // 0.1 s covers the next frame. The default target receives purchase messages, while ad
            // and banner messages name their own object.
            Player.SendNative(to, method, arg);
            Game.Run("wait 0.1");
        }

        static string Text(string name) { return Game.Find(name).GetComponent<Text>().text; }
        /// <summary>
        /// Counting matching log lines lets a test take a count before a step and compare after it,
        /// as with hides + 1 for one HideBanner call.
        /// </summary>
        static int Count(string part) { return Debug.messages.Count(m => m.Contains(part)); }
        /// <summary>
        /// First throws if no CategoryItem has that name, so a renamed item fails the test at this
        /// lookup.
        /// </summary>
        static CategoryItem Item(string name) { return Player.AllObjects().Select(g => g.GetComponent<CategoryItem>()).First(i => i != null && i.name == name); }
        /// <summary>
        /// The enabled flag of the Image on the item's first child is what these tests treat as its
        /// lock icon.
        /// </summary>
        static bool LockShown(string item) { return Item(item).transform.GetChild(0).GetComponent<Image>().enabled; }

        /// <summary>The items of the lists the shop frees (ClothesManager's clothing and make-up lists).</summary>
        static List<CategoryItem> ShopItems()
        {
            ClothesManager cm = ClothesManager.instance;
            // Eleven lists, flattened into one, so a test can pick every item of a given lock type
            // across all categories.
            return new[] { cm.head, cm.glasses, cm.body1, cm.body2, cm.legs, cm.feet, cm.jewelry, cm.blush, cm.eyebrows, cm.eyelashes, cm.eyes }
                .SelectMany(l => l).ToList();
        }

        /// <summary>
        /// The recorded Android calls are filtered down to interstitial requests so their order and
        /// number can be compared exactly.
        /// </summary>
        static string[] Interstitials() { return AndroidJavaObject.calls.Where(c => c.Contains("Interstitial(")).ToArray(); }

        [Fact]
        public void AdsGoThroughTheNativeLayerAndFallBackToTheInHouseOnes()
        {
            Game.Start();
            Game.Run("wait 4");
            Assert.Equal("MainScene", Application.loadedLevelName);
            // With no Ready banner status yet, the banner object stays on screen and the CMS flag
            // stays false.
            Assert.True(Game.Native("IsBannerAvailable(1)"));
            Assert.NotNull(Game.Find("ZenvirixBanner/Banner"));
            Assert.False(GlobalVariables.isCMSBannerVisible);

            // Escape on the menu, after the reward closes, opens PopUpInterstitial.
            Game.Run("click ButtonCollect", "wait 1.5", "key Escape", "wait 0.1");
            Assert.NotNull(Game.Find("PopUpInterstitial"));

            PlayerPrefs.SetInt("Tutorial", 1);
            Random.InitState(3);
            Game.Run("load Level", "wait 1");
            Assert.NotNull(Game.Find("ZenvirixBanner/Banner"));
            Game.Run("click PlayContinueMissionButton", "wait 1", "click HatCategory", "click hat3", "wait 0.1");
            // Clicking the video-locked hat3 asks the native layer for a reward video. The item is
            // unlocked at once (lock type 0) and the saved LockTypeVideo string changes.
            Assert.True(Game.Native("IsVideoRewardAvailable(5)") && Game.Native("ShowVideoReward(5)"));
            Assert.Equal(0, Item("hat3").itemLockType);
            Assert.False(LockShown("hat3"));
            Assert.StartsWith("80,0,", PlayerPrefs.GetString("LockTypeVideo"));

            // A NotReady status for the same placement number as ShowVideoReward(5) opens the
            // VideoUnavailable popup.
            Send("VideoRewardStatus", "NotReady#5", "ZenvirixCMS");
            Assert.NotNull(Game.Find("VideoUnavailable"));

            Game.Run("click CloseVideoUnavailable");
            // The banner is hidden while the shot is taken and back once the popup shows; the 0.1
            // s and 0.5 s waits sample each state.
            Game.Find("Canvas").GetComponent<TakeScreenShotAndSave>().TakeShot();
            Game.Run("wait 0.1");
            Assert.Null(Game.Find("ZenvirixBanner/Banner"));
            Game.Run("wait 0.5");
            Assert.NotNull(Game.Find("CameraScreenShotPopup"));
            Assert.NotNull(Game.Find("ZenvirixBanner/Banner"));

            Game.Run("click ClosePictureButton", "click PauseButton", "click HomeButton", "click YesButton", "wait 3");
            Assert.Equal("CharacterSelect", Application.loadedLevelName);
            Game.Run("key Escape", "wait 1");
            Assert.Equal("MainScene", Application.loadedLevelName);
            // Order and count are both checked, so one extra or missing interstitial request
            // anywhere in the trip fails the test.
            Assert.Equal(new[] { "[android] ShowStartInterstitial(2)", "[android] ShowExitInterstitial(3)", "[android] ShowInterstitial(6)", "[android] ShowInterstitial(6)" },
                Interstitials());
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void BannerMessagesSwitchBetweenTheNativeAndTheInHouseBannerAndMoveTheLevelLayout()
        {
            Menu();
            // Ready shows the native banner and removes the banner object; NotReady brings the
            // object back.
            Send("BannerStatus", "Ready", "ZenvirixCMS");
            Assert.True(Game.Native("ShowBanner(1)"));
            Assert.True(GlobalVariables.isCMSBannerVisible);
            Assert.Null(Game.Find("ZenvirixBanner/Banner"));
            Send("BannerStatus", "NotReady", "ZenvirixCMS");
            Assert.NotNull(Game.Find("ZenvirixBanner/Banner"));

            Level();
            RectTransform bar = (RectTransform)ClothesManager.instance.progressBar.transform.parent;
            // The height arrives first and the hide comes next, yet the layout stays put. Only the
            // NotReady status moves the bar and pause button down to y -200.
            Send("SetCMSBannerHeight", "150", "ZenvirixCMS");
            Send("HideZenvirixBaner", "", "ZenvirixCMS");
            Assert.Null(Game.Find("ZenvirixBanner/Banner"));
            Assert.NotEqual(-200, bar.anchoredPosition.y);
            Send("BannerStatus", "NotReady", "ZenvirixCMS");
            Assert.Equal(new Vector2(0, -200), bar.anchoredPosition);
            Assert.Equal(new Vector2(-100, -200), ClothesManager.instance.pauseButton.GetComponent<RectTransform>().anchoredPosition);
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void RemoveAdsDeliveredIsSavedAs77RemovesBannerAndNativeAdsAndMovesTheLevelLayout()
        {
            // The same data is reused at the restart below so the saved RemoveAds value is read
            // back.
            string data = Game.NewData();
            Menu(data);
            Game.Run("click ButtonShop");
            // The baseline count lets the assert below prove that the purchase adds exactly one
            // HideBanner call.
            int hides = Count("HideBanner()");
            Send("InAppBought", "remove_ads#0");
            // Remove-ads ownership is stored as 77 rather than as a plain flag.
            Assert.Equal(77, PlayerPrefs.GetInt("RemoveAds"));
            Assert.True(GlobalVariables.RemoveAdsOwned);
            Assert.Equal(hides + 1, Count("HideBanner()"));
            Assert.True(Game.Native("HideStickeeAds(4)"));
            Assert.Null(Game.Find("ZenvirixBanner/Banner"));
            Assert.True(Game.Logged("FacebookNativeAd.RemoveAdCompletly()"));
            Assert.NotNull(Game.Find("PopUpRemoveAdsBought"));
            Assert.Equal("", Text("ButtonRemoveAds/Price"));
            Assert.NotNull(Game.Find("ButtonRemoveAds/Owned"));
            // Buying remove_ads alone marks only its own button owned, not the bundle.
            Assert.Null(Game.Find("ButtonSpecialOffer/Owned"));
            // A second delivery of the same purchase must not log the analytics event again, so
            // the count stays at 1.
            Send("InAppBought", "remove_ads#0");
            Assert.Equal(1, Count("FlurryEvent(RemoveAdsBought#RemoveAds#1)"));

            Game.Run("load Level", "wait 1");
            Assert.Null(Game.Find("ZenvirixBanner/Banner"));
            // With ads removed, the level layout uses y -100 instead of the -200 it takes when a
            // banner shows.
            Assert.Equal(-100, ClothesManager.instance.progressBar.transform.parent.GetComponent<RectTransform>().anchoredPosition.y);
            Assert.Equal(-100, ClothesManager.instance.pauseButton.GetComponent<RectTransform>().anchoredPosition.y);

            // A restart on the saved data makes no banner or interstitial calls, and Escape on the
            // menu quits at once.
            Game.Start(null, data);
            Game.Run("wait 4", "click ButtonCollect", "wait 1", "key Escape");
            Assert.False(Game.Native("IsBannerAvailable") || Game.Native("Interstitial("));
            Assert.True(Player.quit);
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void UnlockAllItemsBoughtInTheMainMenuFreesTheInAppItemsOfTheLevel()
        {
            string data = Game.NewData();
            Menu(data);
            Game.Run("click ButtonShop");
            Send("InAppBought", "unlock_all_items#0");
            Assert.Equal(AllItemsSaved, PlayerPrefs.GetString("LockTypeInapp"));
            Assert.True(GlobalVariables.AllItemsOwned);
            Assert.NotNull(Game.Find("PopUpAllItemsBought"));
            Assert.NotNull(Game.Find("ButtonAllItems/Owned"));
            Assert.True(Game.Native("FlurryEvent(AllItemsBought#AllItems#1)"));
            // Unlocking items leaves ad removal untouched.
            Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));

            Level(data);
            // Only in-app items (lock type 3) are freed; glasses3 and glasses2 keep their lock
            // types 2 and 1.
            Assert.Equal(0, Item("hat4").itemLockType);
            Assert.False(LockShown("hat4"));
            Assert.Equal(2, Item("glasses3").itemLockType);
            Assert.Equal(1, Item("glasses2").itemLockType);
        }

        [Fact]
        public void UnlockAllItemsBoughtInTheLevelFreesItsInAppItemsAtOnce()
        {
            Level();
            // The lock-type-3 items are collected before the purchase so the assert below can
            // check that each one drops to 0.
            List<CategoryItem> inApp = ShopItems().Where(i => i.itemLockType == 3).ToList();
            Assert.Contains(Item("hat4"), inApp);
            Assert.True(LockShown("hat4"));
            // Clicking a locked in-app item opens PopUpShop instead of dressing the character.
            Game.Run("click HatCategory", "click hat4");
            Assert.NotNull(Game.Find("PopUpShop"));

            Send("InAppBought", "unlock_all_items#0");
            Assert.All(inApp, i => Assert.Equal(0, i.itemLockType));
            Assert.False(LockShown("hat4"));
            Assert.Equal(AllItemsSaved, PlayerPrefs.GetString("LockTypeInapp"));
            Assert.NotNull(Game.Find("PopUpAllItemsBought"));
            Assert.Equal(1, Item("glasses2").itemLockType);
            Assert.Equal(2, Item("glasses3").itemLockType);

            // Escape closes only the bought popup and leaves the shop open under it.
            Game.Run("key Escape");
            Assert.Null(Game.Find("PopUpAllItemsBought"));
            Assert.NotNull(Game.Find("PopUpShop"));
            Game.Run("click PopUpShop/ButtonClose", "click HatCategory", "click hat4");
            // After closing the shop, the same click now dresses the character in hat4.
            Assert.Equal("hat4", ClothesManager.instance.selectedCharacter.GetComponent<Character>().hat.GetComponent<Image>().sprite.name);
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void TheBundleRemovesAdsAndUnlocksAllItemsAsOnePurchase()
        {
            Menu();
            Game.Run("click ButtonShop");
            Send("InAppBought", "special_offer#0");
            Assert.Equal(77, PlayerPrefs.GetInt("RemoveAds"));
            Assert.Equal(AllItemsSaved, PlayerPrefs.GetString("LockTypeInapp"));
            Assert.True(GlobalVariables.SpecialOfferOwned);
            Assert.NotNull(Game.Find("PopUpSpecialOfferBought"));
            // The bundle shows its own popup, not the all-items one.
            Assert.Null(Game.Find("PopUpAllItemsBought"));
            foreach (string button in new[] { "ButtonRemoveAds", "ButtonAllItems", "ButtonSpecialOffer" })
                Assert.NotNull(Game.Find(button + "/Owned"));
            Assert.True(Game.Native("FlurryEvent(SpecialOfferBought#SpecialOffer#1)"));
            // The bundle logs only its own event, not the events of the two purchases it contains.
            Assert.False(Game.Native("RemoveAdsBought") || Game.Native("AllItemsBought"));

            // A repeat delivery of the bundle must not play the unlock sound again.
            int sounds = Count("plays itemsUnlocked");
            Send("InAppBought", "special_offer#0");
            Assert.Equal(sounds, Count("plays itemsUnlocked"));
        }

        [Fact]
        public void RestorePurchasesAppliesWhatTheStoreReportsOwned()
        {
            Menu();
            // Entries are split by "!" and fields by "#": product id, price text and owned flag.
            // Here only remove_ads is reported owned.
            Send("PriceForAllInApps", "remove_ads#$0.99#true!unlock_all_items#$1.99#false!special_offer#$2.49#false");
            Game.Run("click ButtonShop");
            Assert.Equal("$0.99", Text("ButtonRemoveAds/Price"));
            Assert.Equal("$2.49", Text("ButtonSpecialOffer/Price"));
            // Restore applies only what the store reported owned: ads are removed while
            // unlock_all_items keeps its price.
            Game.Run("click ButtonRestore");
            Assert.Equal("Purchases restored!", Text("PopUpDialog/Message"));
            Assert.Equal(77, PlayerPrefs.GetInt("RemoveAds"));
            Assert.Equal("0", GlobalVariables.lockTypeInapp[0]);
            Assert.Equal("$1.99", Text("ButtonAllItems/Price"));
            // A second restore with nothing new to apply answers "Service unavailable".
            Game.Run("click PopUpDialog/ButtonClose", "click ButtonRestore");
            Assert.StartsWith("Service unavailable", Text("PopUpDialog/Message"));

            Level();
            // Only special_offer is owned this time, and restoring it both removes ads and frees
            // the in-app items of the open level.
            Send("PriceForAllInApps", "remove_ads#$0.99#false!unlock_all_items#$1.99#false!special_offer#$2.49#true");
            ShopManager.Instance.RestorePurchases();
            Assert.Equal("Purchases restored!", Text("PopUpDialog/Message"));
            Assert.Equal(77, PlayerPrefs.GetInt("RemoveAds"));
            Assert.Equal(AllItemsSaved, PlayerPrefs.GetString("LockTypeInapp"));
            Assert.Equal(0, Item("hat4").itemLockType);
            Assert.False(LockShown("hat4"));
            // Here a repeat restore answers "You already bought" instead.
            ShopManager.Instance.RestorePurchases();
            Assert.StartsWith("You already bought", Text("PopUpDialog/Message"));
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void AFailedPurchaseSaysWhyAndNothingUnlocksWithoutABoughtMessage()
        {
            Level();
            // The load result and prices arrive before the shop opens, so the buttons show prices.
            Send("OnInAppLoad", "1#ok");
            Send("PriceForAllInApps", "remove_ads#$0.99#false!unlock_all_items#$1.99#false!special_offer#$2.49#false");
            Game.Run("click HatCategory", "click hat4");
            Assert.Equal("$1.99", Text("ButtonAllItems/Price"));
            // The three clicks only record BuyInApp calls; with no InAppBought message nothing
            // changes.
            Game.Run("click ButtonRemoveAds", "click ButtonAllItems", "click ButtonSpecialOffer", "wait 2");
            Assert.Equal(new[] { "[android] BuyInApp(remove_ads)", "[android] BuyInApp(unlock_all_items)", "[android] BuyInApp(special_offer)" },
                AndroidJavaObject.calls.Where(c => c.Contains("BuyInApp")));
            Assert.Null(Game.Find("PopUpDialog"));
            Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
            Assert.Equal("0", GlobalVariables.lockTypeInapp[0]);
            Assert.Equal(3, Item("hat4").itemLockType);
            Assert.NotNull(Game.Find("ZenvirixBanner/Banner"));

            // Code -1 opens a "No internet" dialog and applies nothing.
            Send("InAppBought", "unlock_all_items#-1");
            Assert.StartsWith("No internet", Text("PopUpDialog/Message"));
            Game.Run("key Escape");
            Assert.Null(Game.Find("PopUpDialog"));
            // Code 7 opens a "Service unavailable" dialog, and the asserts below confirm no lock
            // or ad state changed.
            Send("InAppBought", "remove_ads#7");
            Assert.StartsWith("Service unavailable", Text("PopUpDialog/Message"));
            Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
            Assert.Equal(3, Item("hat4").itemLockType);
            Assert.Empty(Game.Errors());
        }
    }
}
