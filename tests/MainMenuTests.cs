/*
 * Drives the start and main menu by script commands to Game.Run (wait, click, key, load) and then
 * checks the loaded scene, logged Debug messages, recorded native and Android calls, PlayerPrefs
 * and UI objects found by path. Menu and MenuReady build the starting state. The daily reward
 * popup arrives on the first start of a day, so MenuReady collects it before later clicks reach
 * the menu. Tests that pass one Game.NewData string to several starts see what earlier starts
 * saved. This is how the day counter, settings and reminders are checked across restarts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The start, the main menu, its popups and the rules they rest on.
    public class MainMenuTests
    {
        /// <summary>The main menu loaded directly, with the day's reward (if any) arrived.</summary>
        static void Menu(string data = null)
        {
            // Starting in MainScene skips the intro and splash, and the two-second wait gives the
            // daily reward panel time to slide in.
            Game.Start("MainScene", data);
            Game.Run("wait 2");
        }

        /// <summary>The main menu with the daily reward collected and gone.</summary>
        static void MenuReady()
        {
            Menu();
            // Waiting 1.5 s after collecting lets the reward panel slide away so it no longer sits
            // over the menu buttons.
            Game.Run("click ButtonCollect", "wait 1.5");
        }

        static string Text(string name) { return Game.Find(name).GetComponent<Text>().text; }
        static string Sprite(string name) { return Game.Find(name).GetComponent<Image>().sprite.name; }
        /// <summary>
        /// The reward popup stays in the scene when hidden, so it counts as shown only while its
        /// panel sits below the origin.
        /// </summary>
        static bool RewardShown() { return Game.Find("PopUpDailyReward/Panel").transform.localPosition.y < 0; }
        /// <summary>
        /// Every other popup is destroyed when closed, so Find returning an object means it is
        /// open.
        /// </summary>
        static bool Open(string popup) { return popup == "PopUpDailyReward" ? RewardShown() : Game.Find(popup) != null; }
        /// <summary>
        /// Counts log lines containing the text, so a step's sounds can be compared before and
        /// after it.
        /// </summary>
        static int Count(string part) { return Debug.messages.Count(m => m.Contains(part)); }

        [Fact]
        public void StartPlaysTheIntroThenSplashThenTheMainMenuWithMusicAndButtons()
        {
            Game.Start();
            Game.Run("wait 2");
            // Two seconds in the game is still on Intro. Two more reach MainScene by way of
            // Splash, as the ordered scene log below confirms.
            Assert.Equal("Intro", Application.loadedLevelName);
            Game.Run("wait 2");
            Assert.Equal("MainScene", Application.loadedLevelName);
            Assert.Equal(new[] { "[scene] Intro", "[scene] Splash", "[scene] MainScene" }, Debug.messages.Where(m => m.StartsWith("[scene]")));
            // The native loading indicator must be both shown and hidden during the start.
            Assert.True(Game.Native("CMSLoadingStarted") && Game.Native("CMSLoadingHidden"));
            Assert.True(Game.Logged("plays buttonsArriveMainScene") && Game.Logged("plays menuMusic"));
            Assert.NotNull(Game.Find("ButtonPlay"));
            Assert.NotNull(Game.Find("ZenvirixBanner/Banner"));
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void TheStartInterstitialIsAskedForOncePerRun()
        {
            Menu();
            // Reloading MainScene in the same run must not request the start interstitial again,
            // so exactly one matching call is expected.
            Game.Run("load MainScene", "wait 1");
            Assert.Equal(1, AndroidJavaObject.calls.Count(c => c.Contains("ShowStartInterstitial(2)")));
        }

        [Fact]
        public void PlayFadesToBlackAndLoadsCharacterSelect()
        {
            MenuReady();
            Game.Run("click ButtonPlay");
            // Right after the click the fade runs while MainScene is still loaded. CharacterSelect
            // loads within the next second.
            Assert.Equal("FadeToBlack", Game.Find("BlackTransition").GetComponent<Animator>().state);
            Assert.Equal("MainScene", Application.loadedLevelName);
            Game.Run("wait 1");
            Assert.Equal("CharacterSelect", Application.loadedLevelName);
        }

        [Fact]
        public void TheFirstStartOfADayShowsAndSavesTheDaysReward()
        {
            Menu();
            Assert.True(RewardShown());
            // With fresh data the first reward icon is shown, and the day counter and Rewarded
            // flag are saved as 1 at once.
            Assert.Equal("dailyReward0", Sprite("RewardImage"));
            Assert.Equal("DailyRewardDay", Game.Find("Day").GetComponent<Animator>().state);
            Assert.Equal(1, PlayerPrefs.GetInt("CurrentDay"));
            Assert.Equal(1, PlayerPrefs.GetInt("Rewarded"));
            Game.Run("click ButtonCollect", "wait 1.5");
            Assert.False(RewardShown());
        }

        [Fact]
        public void OneDailyRewardADayAndNoneAfterTheLastIcon()
        {
            // One data string across three starts keeps PlayerPrefs between them.
            string data = Game.NewData();
            Menu(data);
            // A second start on the same day shows no reward and leaves CurrentDay at 1.
            Menu(data);
            Assert.False(RewardShown());
            Assert.Equal(1, PlayerPrefs.GetInt("CurrentDay"));

            // A past LastDay makes the next start count as a new day, so the reward advances to
            // dailyReward1 and CurrentDay to 2.
            PlayerPrefs.SetString("LastDay", "2000-01-01");
            Menu(data);
            Assert.True(RewardShown());
            Assert.Equal("dailyReward1", Sprite("RewardImage"));
            Assert.Equal(2, PlayerPrefs.GetInt("CurrentDay"));

            // With CurrentDay at 5 and a new day, no popup appears, CurrentDay stays 5 and
            // Rewarded is saved as 0.
            PlayerPrefs.SetInt("CurrentDay", 5);
            PlayerPrefs.SetString("LastDay", "2000-01-01");
            Menu(data);
            Assert.False(RewardShown());
            Assert.Equal(5, PlayerPrefs.GetInt("CurrentDay"));
            Assert.Equal(0, PlayerPrefs.GetInt("Rewarded"));
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void TheShopWithoutBillingSaysUnavailableAndEscapeClosesIt()
        {
            MenuReady();
            Game.Run("click ButtonShop");
            // Without billing, every purchasable button shows Unavailable as its price and no
            // Owned marker.
            foreach (string button in new[] { "ButtonRemoveAds", "ButtonAllItems", "ButtonSpecialOffer" })
            {
                Assert.Equal("Unavailable", Text(button + "/Price"));
                Assert.Null(Game.Find(button + "/Owned"));
            }
            Game.Run("click ButtonRemoveAds");
            Assert.StartsWith("Service unavailable", Text("PopUpDialog/Message"));
            // A purchase attempt shows the dialog and never reaches the native BuyInApp call.
            Assert.False(Game.Native("BuyInApp"));
            Game.Run("click PopUpDialog/ButtonClose");
            Assert.Null(Game.Find("PopUpDialog"));

            Game.Run("click ButtonRestore");
            Assert.StartsWith("Service unavailable", Text("PopUpDialog/Message"));
            // After the dialog is closed, Escape closes the shop itself. Nothing is unlocked:
            // RemoveAds stays 0 and the first lock entry stays "0".
            Game.Run("click PopUpDialog/ButtonClose", "key Escape");
            Assert.Null(Game.Find("PopUpShop"));
            Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
            Assert.Equal("0", GlobalVariables.lockTypeInapp[0]);
        }

        [Fact]
        public void SettingsTogglesSwitchSaveAndSilenceMusicAndSound()
        {
            MenuReady();
            AudioSource music = Game.Find("menuMusic").GetComponent<AudioSource>();
            Game.Run("click ButtonSettings");
            Assert.True(music.isPlaying);
            Assert.Equal("musicOn", Sprite("ButtonMusic"));
            // Turning both toggles off stops the menu music, swaps both sprites and saves 0 for
            // each pref.
            Game.Run("click ButtonMusic", "click ButtonSound");
            Assert.False(music.isPlaying);
            Assert.Equal("musicOff", Sprite("ButtonMusic"));
            Assert.Equal("soundOff", Sprite("ButtonSound"));
            Assert.Equal(0, PlayerPrefs.GetInt("MusicOn"));
            Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
            // With sound off, closing and reopening settings must add no button click sounds.
            int clicks = Count("plays buttonClick");
            Game.Run("click PopUpSettings/ButtonClose", "click ButtonSettings");
            Assert.Equal(clicks, Count("plays buttonClick"));

            // Turning music back on resumes playback and saves 1.
            Game.Run("click ButtonMusic");
            Assert.True(music.isPlaying);
            Assert.Equal(1, PlayerPrefs.GetInt("MusicOn"));
        }

        [Fact]
        public void SettingsSwitchedOffStayOffAfterARestartWithTheSameData()
        {
            string data = Game.NewData();
            // A null scene runs the full intro, so four seconds are needed to reach the menu
            // before the settings are changed.
            Game.Start(null, data);
            Game.Run("wait 4", "click ButtonCollect", "wait 1.5", "click ButtonSettings", "click ButtonMusic", "click ButtonSound");
            // The restart uses the same data, so saved settings keep the menu music and the button
            // arrival sound from being logged.
            Game.Start(null, data);
            Game.Run("wait 4");
            Assert.Equal("MainScene", Application.loadedLevelName);
            Assert.False(Game.Logged("plays menuMusic"));
            Assert.False(Game.Logged("plays buttonsArriveMainScene"));
            Game.Run("click ButtonSettings");
            Assert.Equal("musicOff", Sprite("ButtonMusic"));
            Assert.Equal("soundOff", Sprite("ButtonSound"));
        }

        [Fact]
        public void BackKeyClosesThePopupThenShowsTheExitPopupThenQuits()
        {
            MenuReady();
            // The first Escape only closes the shop, and no exit popup appears yet.
            Game.Run("click ButtonShop", "key Escape");
            Assert.Null(Game.Find("PopUpShop"));
            Assert.Null(Game.Find("PopUpInterstitial"));
            // With no popup left, Escape asks native code for the exit interstitial and opens
            // PopUpInterstitial. The short wait lets it appear.
            Game.Run("key Escape", "wait 0.1");
            Assert.True(Game.Native("ShowExitInterstitial(3)"));
            Assert.NotNull(Game.Find("PopUpInterstitial"));
            Assert.False(Player.quit);
            // Escape while the exit popup is open quits the player.
            Game.Run("key Escape");
            Assert.True(Player.quit);
        }

        [Fact]
        public void BackKeyClosesOnePopupAPressInItsOrder()
        {
            Menu();
            // Menu rather than MenuReady keeps the daily reward showing, so six popups are
            // stacked: Remove Ads opens a dialog from inside the shop, and More Games opens the
            // offer wall.
            Game.Run("click ButtonRate", "click ButtonShop", "click ButtonSettings", "click ButtonMoreGames", "click ButtonRemoveAds");
            string[] order = { "PopUpDailyReward", "PopUpRate", "PopUpShop", "PopUpSettings", "PopUpOfferWall", "PopUpDialog" };
            Assert.All(order, p => Assert.True(Open(p)));
            for (int i = 0; i < order.Length; i++)
            {
                // The wait lets the reward panel finish sliding before it is checked.
                Game.Run("key Escape", "wait 1.5");
                // After press i only the popups later in the list remain open. For example, after
                // the second press the reward and rate popups are closed while the shop through
                // the dialog are still open, so Escape closes them oldest first.
                for (int j = 0; j < order.Length; j++) Assert.Equal(j > i, Open(order[j]));
            }
            Assert.Null(Game.Find("PopUpInterstitial"));
            Game.Run("key Escape", "wait 0.1");
            Assert.NotNull(Game.Find("PopUpInterstitial"));
            Assert.False(Player.quit);
            // Closing the exit popup with its close button also quits.
            Game.Run("click PopUpInterstitial/ButtonClose");
            Assert.True(Player.quit);
        }

        [Fact]
        public void InterstitialAndOfferWallLinksOpenTheirMarketPage()
        {
            MenuReady();
            Game.Run("click ButtonMoreGames", "click ButtonOfferApp");
            Assert.Equal("market://details?id=com.example.offerapp", Player.openedUrls.Last());
            // Changing appLink on the component changes the page the next click opens, so the link
            // is read at click time.
            Game.Find("ButtonOfferApp").GetComponent<OfferWallLink>().appLink = "https://example.com/app";
            Game.Run("click ButtonOfferApp");
            Assert.Equal("https://example.com/app", Player.openedUrls.Last());

            // The first Escape closes the offer wall and the second opens the exit popup, whose
            // get-app button opens its own market page.
            Game.Run("key Escape", "key Escape", "wait 0.1", "click ButtonGetApp");
            Assert.Equal("market://details?id=com.example.exitapp", Player.openedUrls.Last());
        }

        [Fact]
        public void RemindersAreScheduledAndOnLaterStartsCancelledFirst()
        {
            string data = Game.NewData();
            Game.Start("MainScene", data);
            // On the first start with fresh data nothing is cancelled and three reminders are
            // sent.
            Assert.False(Game.Native("CancelNotification"));
            Assert.Equal(3, AndroidJavaObject.calls.Count(c => c.Contains("SendNotification")));

            Game.Start("MainScene", data);
            // On a later start the three ids are cancelled before the same three are sent again.
            // Their delays of 86400, 172800 and 345600 seconds are 1, 2 and 4 days.
            var calls = AndroidJavaObject.calls.Where(c => c.Contains("Notification(")).ToList();
            Assert.Equal(new[] {
                "[android] CancelNotification(11223310)", "[android] CancelNotification(11223311)", "[android] CancelNotification(11223312)",
                "[android] SendNotification(86400, Your pet is waiting for you!, 11223310)",
                "[android] SendNotification(172800, Your pet is waiting for you!, 11223311)",
                "[android] SendNotification(345600, Your pet is waiting for you!, 11223312)" }, calls);
        }
    }
}
