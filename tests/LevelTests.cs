/*
 * Drives the dress-up level end to end through the Game and Player helpers. Each test starts the
 * Level scene with a fixed seed so the mission drawn is known, then clicks, drags or calls item
 * methods directly. It then checks sprites, slot arrays, progress fill, saved PlayerPrefs and
 * recorded native calls. StartLevel must run first in every test because it reloads the level
 * after seeding. Tests read and overwrite static state on ClothesManager and GlobalVariables, so
 * they rely on running one at a time, as the assembly attribute in Game.cs sets.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The dress-up level (with its shop and tutorial steps) and the rules it rests on.
    // Missions are random: seed 35 draws tShirt5, pants0, shoes0, jewels0; seed 43 draws dress0, jacket1, pants1, shoes0.
    public class LevelTests
    {
        /// <summary>
        /// Reads ClothesManager.instance on every use, so it follows the manager of the latest
        /// level load instead of keeping one from an earlier start.
        /// </summary>
        static ClothesManager CM { get { return ClothesManager.instance; } }
        /// <summary>
        /// The Character component of the currently selected character, the figure that items are
        /// put on once Play mission has been pressed.
        /// </summary>
        static Character Dressed { get { return CM.selectedCharacter.GetComponent<Character>(); } }

        /// <summary>Level loaded directly (the tutorial done unless asked), the mission drawn with the seed, then Play mission.</summary>
        static void StartLevel(int seed, bool tutorialDone = true, bool play = true, string data = null, int character = 0)
        {
            // A first load of Level with a short wait. The mission drawn here is not the one the
            // tests check, because the level is loaded again below after the seed is set.
            Game.Start("Level", data);
            Game.Run("wait 0.1");
            // Set before the reload so the reloaded level skips the tutorial. When tutorialDone is
            // false the flag is left as the new data folder has it, and the tutorial test reads it
            // as 0 until the last step.
            if (tutorialDone) PlayerPrefs.SetInt("Tutorial", 1);
            // Chooses which character the reloaded level uses; with index 2 the tests expect
            // missionCharacters[2] and character2 to be used.
            GlobalVariables.selectedCharacterIndex = character;
            // Seeding right before "load Level" makes the mission draw repeatable: seed 35 and
            // seed 43 give the missions listed above the class.
            UnityEngine.Random.InitState(seed);
            Game.Run("load Level", "wait 0.1");
            // With play false the level stays on the mission panel, so the mission display can be
            // checked before dressing up.
            if (play) Game.Run("click PlayContinueMissionButton", "wait 0.5");
        }

        /// <summary>
        /// Takes the first CategoryItem among Player.AllObjects whose name matches; LINQ First
        /// throws InvalidOperationException if no item has that name.
        /// </summary>
        static CategoryItem Item(string name)
        {
            return Player.AllObjects().Select(g => g.GetComponent<CategoryItem>()).First(i => i != null && i.name == name);
        }

        /// <summary>An item's button pressed (CategoryItem.OnClick, as its onClick does), wherever its holder is.</summary>
        static void Wear(params string[] names)
        {
            // Calls OnClick directly, so the item's category holder never has to be opened. A
            // frame runs after each item so its effect settles before the next is worn.
            foreach (string n in names) { Item(n).OnClick(); Player.Frame(); }
        }

        /// <summary>
        /// Name of the sprite on the part's Image; in these tests a part with nothing on shows
        /// "transparent".
        /// </summary>
        static string Art(GameObject part) { return part.GetComponent<Image>().sprite.name; }
        /// <summary>
        /// Turns a slot array into names with "-" for each empty slot, so whole arrays can be
        /// compared as strings.
        /// </summary>
        static string[] Slots(CategoryItem[] slots) { return slots.Select(i => i == null ? "-" : i.name).ToArray(); }
        /// <summary>
        /// True when Game.Find returns an object for the name; the tests use it as the shown or
        /// hidden check for panels and buttons.
        /// </summary>
        static bool Active(string name) { return Game.Find(name) != null; }

        /// <summary>
        /// Drags the vacuum or the cloth onto a collider of the character without touching another: along its row to a lane
        /// beside the character (screen x 80 or 1000), up the lane above the head, over to the target's side, down its lane
        /// to the target's row and across onto it.
        /// </summary>
        static void DragOnto(string tool, GameObject collider)
        {
            GameObject t = Game.Find(tool);
            // from is the tool's screen point; p is the collider's world position projected
            // through the main camera into screen space.
            Vector3 from = Player.ScreenPoint(t), p = Camera.main.WorldToScreenPoint(collider.transform.position);
            // Points left of x 500 use the lane at 80 and all others the lane at 1000, e.g. a tool
            // at x 300 goes to lane 80 and a target at x 620 to lane 1000.
            float Lane(float x) { return x < 500 ? 80 : 1000; }
            // Five waypoints: sideways to the tool's lane, up that lane to y 1900, across to the
            // target's lane, down to the target's height, then onto the target. Each move is a
            // separate Player.Drag step.
            foreach (Vector3 to in new[] { new Vector3(Lane(from.x), from.y), new Vector3(Lane(from.x), 1900), new Vector3(Lane(p.x), 1900), new Vector3(Lane(p.x), p.y), p })
                Player.Drag(t, to);
            // Gives the removal time to finish; the vacuum test checks that the part's animator is
            // back to Idle after this wait.
            Game.Run("wait 0.6");
        }

        [Fact]
        public void MissionOnTheMissionCharacterAndPlayMissionOpensTheDressUp()
        {
            // Character 2 with play false keeps the mission panel up, so the mission characters
            // can be inspected before dressing up.
            StartLevel(35, play: false, character: 2);
            // Seed 35 draws these four items in this order.
            Assert.Equal(new[] { "tShirt5", "pants0", "shoes0", "jewels0" }, ClothesManager.resultItems.Select(i => i.name));
            // Ten category flags, with ones at positions 3, 6, 8 and 9; the same pattern is
            // checked on the category animators below.
            Assert.Equal("0001001011", string.Concat(ClothesManager.resultCategories));
            Character mission = CM.missionCharacters[2].GetComponent<Character>();
            // The mission character wears the mission items, and its hat stays transparent because
            // this mission has no hat.
            Assert.Equal(new[] { "tShirt5", "pants0", "shoes0", "jewels0", "transparent" }, new[] { mission.shirt, mission.pants, mission.shoes, mission.jewel, mission.hat }.Select(Art));
            // The copy shown in the pause popup wears the same mission shirt.
            Assert.Equal("tShirt5", Art(CM.missionCharactersPause[2].GetComponent<Character>().shirt));
            // Mission items animate in their list and other items do not, e.g. tShirt5 does and
            // tShirt0 does not.
            Assert.True(Item("tShirt5").GetComponent<Animator>().enabled);
            Assert.False(Item("tShirt0").GetComponent<Animator>().enabled);
            // A category's animator is on exactly where the mission flag string has a one.
            Assert.Equal(new[] { false, false, false, true, false, false, true, false, true, true }, CM.categoriesGameobjects.Select(c => c.GetComponent<Animator>().enabled));
            // Only the mission character of the selected index is shown.
            Assert.False(Active("MissionCharacter0"));
            Assert.True(Active("MissionCharacter2"));

            // Play mission swaps the mission panel for the dress-up panel.
            Game.Run("click PlayContinueMissionButton", "wait 0.5");
            Assert.False(Active("MissionPanel"));
            Assert.True(Active("DressUpPanel"));
            // character2 becomes the selected character, matching the index chosen in StartLevel;
            // character0 stays hidden.
            Assert.Same(CM.character2, CM.selectedCharacter);
            Assert.True(CM.character2.activeInHierarchy);
            Assert.False(CM.character0.activeInHierarchy);
            // The camera sits at x 200 once dressing up starts.
            Assert.Equal(200f, Camera.main.transform.position.x);
            // The level background is one of the sprites in backgroundsList.
            Assert.Contains(CM.backgroundObjectSprite.sprite, CM.backgroundsList);
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void DressUpThroughTheCategoryBarUntilTheFinishPanel()
        {
            StartLevel(35);
            // Body1Category opens the body sub-menu, and TShirtCategory then shows the shirt items
            // and the BackButton.
            Game.Run("click Body1Category", "click TShirtCategory");
            Assert.True(Active("tShirt5"));
            Assert.True(Active("BackButton"));
            // A shirt outside the mission is worn, but its child 0 stays inactive, the fill stays
            // 0 and only the itemClicked sound plays.
            Game.Run("click tShirt0");
            Assert.Equal("tShirt0", Art(Dressed.shirt));
            Assert.False(Dressed.shirt.transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal(0f, ClothesManager.newFillAmountForProgressBar);
            Assert.True(Game.Logged("plays itemClicked"));
            Assert.False(Game.Logged("plays correctElementSelected"));

            // The mission shirt turns child 0 on and sets the fill to 0.25, one hit out of four
            // mission items.
            Game.Run("click tShirt5");
            Assert.Equal("tShirt5", Art(Dressed.shirt));
            Assert.True(Dressed.shirt.transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal(0.25f, ClothesManager.newFillAmountForProgressBar);
            Assert.True(Game.Logged("plays correctElementSelected"));
            // Index 3's category animator is on in the mission check above and turns off once its
            // mission item is worn.
            Assert.False(CM.categoriesGameobjects[3].GetComponent<Animator>().enabled);
            // The bar's fillAmount moves toward the target over time; after one second it has
            // reached 0.25 to two places.
            Game.Run("wait 1");
            Assert.Equal(0.25f, CM.progressBar.fillAmount, 2);

            // Clicking the worn item again takes it off: the part goes transparent, slot 3 empties
            // and the fill drops back to 0.
            Game.Run("click tShirt5");
            Assert.Equal("transparent", Art(Dressed.shirt));
            Assert.Null(ClothesManager.currentItems[3]);
            Assert.Equal(0f, ClothesManager.newFillAmountForProgressBar);

            // Wears the shirt again, then Back and Escape bring the bar back to Root and hide the
            // BackButton.
            Game.Run("click tShirt5", "click BackButton", "key Escape");
            Assert.True(Active("Root"));
            Assert.False(Active("BackButton"));
            // Pants and shoes make three of four hits, and the FinishButton is still hidden.
            Game.Run("click PantsCategory", "click pants0", "click BackButton", "click ShoesCategory", "click shoes0", "click BackButton");
            Assert.False(Active("FinishButton"));
            // jewels0 completes the mission, so the fill is 1 and the FinishButton shows.
            Game.Run("click JewelCategory", "click jewels0");
            Assert.Equal(1f, ClothesManager.newFillAmountForProgressBar);
            Assert.True(Active("FinishButton"));
            // After 1.5 s the bar plays ProgressBarFull and the finish panel replaces the dress-up
            // panel, with BackFromFinishButton disabled.
            Game.Run("wait 1.5");
            Assert.Equal("ProgressBarFull", CM.progressBar.transform.parent.GetComponent<Animator>().state);
            Assert.True(Active("LevelFinishPanel"));
            Assert.False(Active("DressUpPanel"));
            Assert.False(Game.Find("BackFromFinishButton").GetComponent<Button>().enabled);
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void MakeUpZoomsShowsTheShowerAndGoesBackToTheDefaultLook()
        {
            StartLevel(35);
            // Opening a makeup sub-menu zooms the character with the MakeUp animation and shows
            // the shower instead of the vacuum.
            Game.Run("click MakeUpCategory", "click EyebrowsCategory");
            Assert.Equal("MakeUp", Game.Find("CharacterZoom").GetComponent<Animator>().state);
            Assert.True(Active("ShowerButton"));
            Assert.False(Active("VacumButton"));
            // One eyebrow item fills both sides, eyebrows2 on the left and eyebrows3 on the right,
            // and takes makeup slot 2.
            Game.Run("click eyebrows2");
            Assert.Equal(new[] { "eyebrows2", "eyebrows3" }, new[] { Dressed.eyebrowLeft, Dressed.eyebrowRight }.Select(Art));
            Assert.Same(Item("eyebrows2"), ClothesManager.currentMakeUp[2]);
            // Clicking the same eyebrows again puts back eyebrows0 and eyebrows1, and slot 2 holds
            // defaultEyebrows rather than null.
            Game.Run("click eyebrows2");
            Assert.Equal(new[] { "eyebrows0", "eyebrows1" }, new[] { Dressed.eyebrowLeft, Dressed.eyebrowRight }.Select(Art));
            Assert.Same(CM.defaultEyebrows, ClothesManager.currentMakeUp[2]);
            // Two Back clicks and a clothing category switch the tool back to the vacuum.
            Game.Run("click BackButton", "click BackButton", "click HatCategory");
            Assert.True(Active("VacumButton"));
            Assert.False(Active("ShowerButton"));

            // A category with no sub-menu only switches the mode, and the bar stays where it is.
            Item("MakeUpCategory").forwardHolder = null;
            // With forwardHolder cleared just before, the category click still turns the shower on
            // but opens no sub-menu, so Root stays shown.
            Game.Run("click BackButton", "click MakeUpCategory");
            Assert.True(Active("ShowerButton"));
            Assert.True(Active("Root"));
            Assert.False(Active("BackButton"));
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void HatAndHairShirtAndDressPantsAndSkirtShareASlot()
        {
            StartLevel(35);
            // Hat and hair share one part: wearing hair0 after hat0 leaves the hat transparent.
            Wear("hat0", "hair0");
            Assert.Equal(new[] { "transparent", "hair0" }, new[] { Dressed.hat, Dressed.hair }.Select(Art));
            // hat1 then replaces the hair the same way.
            Wear("hat1");
            Assert.Equal(new[] { "hat1", "transparent" }, new[] { Dressed.hat, Dressed.hair }.Select(Art));
            // A dress replaces the shirt and turns off the shirt collider.
            Wear("shirt0", "dress0");
            Assert.Equal(new[] { "transparent", "dress0" }, new[] { Dressed.shirt, Dressed.dress }.Select(Art));
            Assert.False(Dressed.shirtCollider.GetComponent<BoxCollider2D>().enabled);
            // blouse0 goes on the shirt part and removes the dress.
            Wear("blouse0");
            Assert.Equal(new[] { "blouse0", "transparent" }, new[] { Dressed.shirt, Dressed.dress }.Select(Art));
            // A skirt replaces pants in the same way.
            Wear("pants0", "skirt0");
            Assert.Equal(new[] { "transparent", "skirt0" }, new[] { Dressed.pants, Dressed.skirt }.Select(Art));
            // pants1 removes the skirt, and jacket0 replaces vestcoat0 on the vestcoat part.
            Wear("pants1", "vestcoat0", "jacket0");
            Assert.Equal(new[] { "pants1", "transparent", "jacket0" }, new[] { Dressed.pants, Dressed.skirt, Dressed.vestcoat }.Select(Art));
            // Eight clothing slots: 0 holds the hat or hair, 3 the shirt or dress, 4 the vestcoat
            // or jacket and 5 the pants or skirt; slots 1, 2, 6 and 7 are empty here.
            Assert.Equal(new[] { "hat1", "-", "-", "blouse0", "jacket0", "pants1", "-", "-" }, Slots(ClothesManager.currentItems));
        }

        [Fact]
        public void HitsCountWornMissionItemsAndTheFillComesFromTheTable()
        {
            StartLevel(35);
            // Seven items, each worn in the slot at the same index in slot below: hat 0, glasses
            // 1, shirt 3, vestcoat 4, pants 5, shoes 6, jewels 7.
            CategoryItem[] pool = new[] { "hat0", "glasses0", "shirt0", "vestcoat0", "pants0", "shoes0", "jewels0" }.Select(Item).ToArray();
            int[] slot = { 0, 1, 3, 4, 5, 6, 7 };
            float[][] table =
            {
                new[] { 0f, 0.5f }, new[] { 0f, 0.33f, 0.66f }, new[] { 0f, 0.25f, 0.5f, 0.75f }, new[] { 0f, 0.2f, 0.4f, 0.6f, 0.8f },
                new[] { 0f, 0.17f, 0.34f, 0.5f, 0.66f, 0.82f }, new[] { 0f, 0.14f, 0.28f, 0.42f, 0.56f, 0.7f, 0.85f },
            };
            // For each mission size from 2 to 7, the mission is the first count pool items and the
            // first hits items are worn, so hits runs from 0 up to count minus 1.
            for (int count = 2; count <= 7; count++)
                for (int hits = 0; hits < count; hits++)
                {
                    ClothesManager.resultItems = pool.Take(count).ToList();
                    ClothesManager.currentItems = new CategoryItem[8];
                    for (int i = 0; i < hits; i++) ClothesManager.currentItems[slot[i]] = pool[i];
                    // a worn item outside the mission counts nothing
                    if (hits < 7 && hits == count - 1) ClothesManager.currentItems[slot[6]] = Item("jewels1");
                    Assert.Equal(hits, CM.CheckHowManuHits());
                    // Set to -1 first so the check proves SetProgressBar wrote a new value.
                    ClothesManager.newFillAmountForProgressBar = -1;
                    // The fill is worked out from the shared static state, so any item's
                    // SetProgressBar can be used; eyes0 is used here.
                    Item("eyes0").SetProgressBar();
                    // Looks up row count minus 2 at column hits, e.g. count 5 with 2 hits gives
                    // 0.4 and count 6 with 3 hits gives 0.5.
                    Assert.Equal(table[count - 2][hits], ClothesManager.newFillAmountForProgressBar);
                }

            // a count outside the table leaves the fill as it was
            ClothesManager.resultItems = pool.Take(1).ToList();
            ClothesManager.currentItems = new CategoryItem[8];
            // A one-item mission fully worn has no row in the table, so the 0.3 set next must
            // survive SetProgressBar.
            ClothesManager.currentItems[0] = pool[0];
            ClothesManager.newFillAmountForProgressBar = 0.3f;
            Item("eyes0").SetProgressBar();
            Assert.Equal(0.3f, ClothesManager.newFillAmountForProgressBar);
        }

        [Fact]
        public void TheLastCorrectItemFinishesAndTheFinishedOutfitIsKept()
        {
            // Seed 43 draws dress0, jacket1, pants1 and shoes0.
            StartLevel(43);
            Wear("dress0", "jacket1", "pants1");
            // Three of the four mission items give 0.75, and the finish button stays hidden.
            Assert.Equal(0.75f, ClothesManager.newFillAmountForProgressBar);
            Assert.False(CM.finishButton.activeSelf);
            // Without a full bar, waiting does not end the level.
            Game.Run("wait 2");
            Assert.True(Active("DressUpPanel"));

            // The last mission item brings the fill to 1 and shows the finish button.
            Wear("shoes0");
            Assert.Equal(1f, ClothesManager.newFillAmountForProgressBar);
            Assert.True(CM.finishButton.activeSelf);
            // After 1.3 s the finish panel is up.
            Game.Run("wait 1.3");
            Assert.True(Active("LevelFinishPanel"));

            // Once finished, clothes clicks change nothing: hat0 is not put on and a second shoes0
            // click does not take shoes off. The blush makeup is still applied.
            Wear("hat0", "shoes0", "blush0");
            Assert.Equal(new[] { "transparent", "shoes0", "blush0" }, new[] { Dressed.hat, Dressed.shoes, Dressed.blush }.Select(Art));
            // Escape does not close the finish panel.
            Game.Run("key Escape");
            Assert.True(Active("LevelFinishPanel"));
        }

        [Fact]
        public void LevelVideoAndInAppLocks()
        {
            // One data folder is shared by the three starts in this test, so unlocks saved in the
            // first are seen later.
            string data = Game.NewData();
            StartLevel(35, data: data);
            Game.Run("click HatCategory");
            // hat2 is level-locked: its label reads LVL2 and clicking it leaves the hat
            // transparent.
            Assert.Equal("LVL2", Game.Find("hat2/LockText").GetComponent<Text>().text);
            Game.Run("click hat2");
            Assert.Equal("transparent", Art(Dressed.hat));

            // hat3 is video-locked and labelled FREE.
            Assert.Equal("FREE", Game.Find("hat3/LockText").GetComponent<Text>().text);
            // The click asks the native layer whether video 5 is available and shows it. After the
            // wait the item is unlocked, its label is cleared and its lock image is hidden.
            Game.Run("click hat3", "wait 0.2");
            Assert.True(Game.Native("IsVideoRewardAvailable(5)"));
            Assert.True(Game.Native("ShowVideoReward(5)"));
            Assert.Equal(0, Item("hat3").itemLockType);
            Assert.Equal("", Game.Find("hat3/LockText").GetComponent<Text>().text);
            Assert.False(Game.Find("hat3/Lock").GetComponent<Image>().enabled);
            // The unlock is saved as "80" at the item's lockIndex in the comma-separated
            // LockTypeVideo pref.
            Assert.Equal("80", PlayerPrefs.GetString("LockTypeVideo").Split(',')[Item("hat3").lockIndex]);
            Game.Run("click hat3");
            Assert.Equal("hat3", Art(Dressed.hat));

            // hat4 opens the shop instead of being worn.
            Game.Run("click hat4");
            Assert.True(Active("PopUpShop"));
            Assert.Equal("hat3", Art(Dressed.hat));

            // when the native layer has no video: the video-unavailable popup, which the back key closes without pausing
            Game.Run("key Escape");
            // Sends VideoRewardStatus with NotReady#5 through Player.SendNative, as the native
            // layer would report it.
            Player.SendNative("ZenvirixCMS", "VideoRewardStatus", "NotReady#5");
            Game.Run("wait 0.1");
            Assert.True(Active("VideoUnavailable"));
            // Escape closes the VideoUnavailable popup and does not open the pause popup.
            Game.Run("key Escape");
            Assert.False(Active("VideoUnavailable"));
            Assert.False(Active("PausePopup"));

            // A restart on the same data keeps hat3 unlocked, while hat2 stays level-locked (type
            // 1).
            StartLevel(35, data: data);
            Assert.Equal(0, Item("hat3").itemLockType);
            Assert.Equal(1, Item("hat2").itemLockType);
            // With CurrentLevel 2 saved, the next start unlocks hat2 and clears its LVL label.
            PlayerPrefs.SetInt("CurrentLevel", 2);
            StartLevel(35, data: data);
            Assert.Equal(0, Item("hat2").itemLockType);
            Assert.Equal("", Item("hat2").transform.Find("LockText").GetComponent<Text>().text);
        }

        [Fact]
        public void EachLockTypeOpensByItsOwnRule()
        {
            StartLevel(35);
            CategoryItem level = Item("glasses2"), video = Item("glasses3"), inApp = Item("glasses4");
            // The level lock stays (type 1) at level 1 and opens (type 0) at level 2.
            GlobalVariables.currentLevel = 1;
            level.CheckIfAvailable();
            Assert.Equal(1, level.itemLockType);
            GlobalVariables.currentLevel = 2;
            level.CheckIfAvailable();
            Assert.Equal(0, level.itemLockType);

            // A video entry of "1" leaves the item video-locked (type 2); "80" unlocks it.
            GlobalVariables.lockTypeVideo[video.lockIndex] = "1";
            video.CheckIfAvailable();
            Assert.Equal(2, video.itemLockType);
            GlobalVariables.lockTypeVideo[video.lockIndex] = "80";
            video.CheckIfAvailable();
            Assert.Equal(0, video.itemLockType);

            // An in-app item reports type 3 with image child 0 shown and child 1 hidden. An entry
            // of "78" unlocks it and hides child 0.
            inApp.CheckIfAvailable();
            Assert.Equal(3, inApp.itemLockType);
            Assert.True(inApp.transform.GetChild(0).GetComponent<Image>().enabled);
            Assert.False(inApp.transform.GetChild(1).GetComponent<Image>().enabled);
            GlobalVariables.lockTypeInapp[inApp.lockIndex] = "78";
            inApp.CheckIfAvailable();
            Assert.Equal(0, inApp.itemLockType);
            Assert.False(inApp.transform.GetChild(0).GetComponent<Image>().enabled);

            // a locked item is not put on
            Wear("glasses5");
            // Forcing lock type 1 on glasses1 makes the next Wear leave glasses5 on.
            Item("glasses1").itemLockType = 1;
            Wear("glasses1");
            Assert.Equal("glasses5", Art(Dressed.glasses));
        }

        [Fact]
        public void InAppItemOpensTheShopWhereBuyingSaysServiceUnavailable()
        {
            StartLevel(35);
            // An in-app shoe opens the shop and is not worn.
            Game.Run("click ShoesCategory", "click shoes4");
            Assert.True(Active("PopUpShop"));
            Assert.Equal("transparent", Art(Dressed.shoes));
            // Prices read Unavailable in this run.
            Assert.Equal("Unavailable", Game.Find("ButtonRemoveAds/Price").GetComponent<Text>().text);
            // Buying all items brings up a dialog starting "Service unavailable" after about a
            // second.
            Game.Run("click ButtonAllItems", "wait 1.1");
            Assert.True(Active("PopUpDialog"));
            Assert.StartsWith("Service unavailable", Game.Find("PopUpDialog/Message").GetComponent<Text>().text);
            // The first Escape closes only the dialog, and the second closes the shop; the shoes
            // stay in-app locked.
            Game.Run("key Escape");
            Assert.False(Active("PopUpDialog"));
            Assert.True(Active("PopUpShop"));
            Game.Run("key Escape");
            Assert.False(Active("PopUpShop"));
            Assert.Equal(3, Item("shoes4").itemLockType);
        }

        [Fact]
        public void VacuumTakesClothesOffAndTheShowerCleansMakeUpAndHair()
        {
            StartLevel(35);
            // Wears hat0, then opens the hair category so the vacuum button is available.
            Game.Run("click HatCategory", "click hat0", "click BackButton", "click HairCategory");
            // The first vacuum click turns it on, shows the gray overlay and plays vacumeTurnOn.
            Game.Run("click VacumButton");
            Assert.True(ClothesManager.vacumeOn);
            Assert.True(Active("GrayImage"));
            Assert.True(Game.Logged("plays vacumeTurnOn"));
            // Dragging onto the hat collider takes the hat off, empties slot 0 and returns the
            // part's animator to Idle.
            DragOnto("Vacuum", Dressed.hatCollider);
            Assert.Equal("transparent", Art(Dressed.hat));
            Assert.Null(ClothesManager.currentItems[0]);
            Assert.True(Game.Logged("plays clothVacuumed"));
            Assert.Equal("Idle", Dressed.hat.transform.parent.GetComponent<Animator>().state);
            // A second click turns the vacuum off and hides it.
            Game.Run("click VacumButton");
            Assert.False(ClothesManager.vacumeOn);
            Assert.False(Active("Vacuum"));

            // hair1 goes into slot 0, which it shares with the hat; eyebrows2 and blush1 are then
            // applied before the shower is turned on.
            Game.Run("click hair1", "click BackButton", "click MakeUpCategory", "click EyebrowsCategory", "click eyebrows2", "click BackButton");
            Game.Run("click BlushCategory", "click blush1", "click BackButton", "click ShowerButton");
            Assert.True(ClothesManager.showerOn);
            // The cloth on an eyebrow restores the default eyebrows rather than emptying makeup
            // slot 2.
            DragOnto("CleaningCloth", Dressed.eyebrowLeftCollider);
            Assert.Equal(new[] { "eyebrows0", "eyebrows1" }, new[] { Dressed.eyebrowLeft, Dressed.eyebrowRight }.Select(Art));
            Assert.Same(CM.defaultEyebrows, ClothesManager.currentMakeUp[2]);
            Assert.True(Game.Logged("plays makeupCleaned"));
            // Cleaning the blush makes it transparent and empties makeup slot 0.
            DragOnto("CleaningCloth", Dressed.blushCollider);
            Assert.Equal("transparent", Art(Dressed.blush));
            Assert.Null(ClothesManager.currentMakeUp[0]);
            // The cloth also removes hair, clearing clothing slot 0.
            DragOnto("CleaningCloth", Dressed.hairCollider);
            Assert.Equal("transparent", Art(Dressed.hair));
            Assert.Null(ClothesManager.currentItems[0]);
            Game.Run("click ShowerButton");
            Assert.False(Active("CleaningCloth"));
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void TheVacuumClearsTheSlotOfWhatItTouchesAndTheProgressFollows()
        {
            StartLevel(35);
            // Wears three of the four mission items (tShirt5 is left off) plus three others, so
            // the fill is 0.75.
            Wear("glasses0", "shirt0", "vestcoat0", "pants0", "shoes0", "jewels0");
            Assert.Equal(0.75f, ClothesManager.newFillAmountForProgressBar);
            Game.Run("click VacumButton");
            (GameObject collider, int slot)[] order =
            {
                (Dressed.shoesCollider, 6), (Dressed.vestcoatCollider, 4), (Dressed.glassesCollider, 1),
                (Dressed.shirtCollider, 3), (Dressed.pantsCollider, 5), (Dressed.jewelCollider, 7),
            };
            // Each drag must empty exactly the touched part's slot and leave the other slots as
            // they were.
            foreach (var (collider, slot) in order)
            {
                string[] before = Slots(ClothesManager.currentItems);
                DragOnto("Vacuum", collider);
                before[slot] = "-";
                Assert.Equal(before, Slots(ClothesManager.currentItems));
                // Removing shoes first leaves two of four hits, giving 0.5.
                if (slot == 6) Assert.Equal(0.5f, ClothesManager.newFillAmountForProgressBar);
            }
            // With every item gone the fill ends at 0 and all six parts are transparent.
            Assert.Equal(0f, ClothesManager.newFillAmountForProgressBar);
            Assert.True(new[] { Dressed.glasses, Dressed.shirt, Dressed.vestcoat, Dressed.pants, Dressed.shoes, Dressed.jewel }.All(p => Art(p) == "transparent"));
        }

        [Fact]
        public void ResetBackgroundsAndZoom()
        {
            StartLevel(35);
            Wear("hat0", "tShirt5", "pants0", "blush0", "eyebrows2", "eyes2");
            // Reset takes every clothing slot off and sets makeup back to the defaults. Makeup
            // slots 2, 3 and 5 hold eyebrows0, eyelashes0 and eyes0, and slots 0, 1 and 4 are
            // empty. The bar is back at 0.
            Game.Run("click ResetButton");
            Assert.True(new[] { Dressed.hat, Dressed.shirt, Dressed.pants, Dressed.blush }.All(p => Art(p) == "transparent"));
            Assert.Equal(new[] { "eyebrows0", "eyes0", "eyes1" }, new[] { Dressed.eyebrowLeft, Dressed.leftEye, Dressed.rightEye }.Select(Art));
            Assert.All(ClothesManager.currentItems, Assert.Null);
            Assert.Equal(new[] { "-", "-", "eyebrows0", "eyelashes0", "-", "eyes0" }, Slots(ClothesManager.currentMakeUp));
            Assert.Equal(0f, CM.progressBar.fillAmount);

            // The index wraps both ways: Right from 3 gives 0, and Left twice from 0 goes through
            // 3 to 2, which shows levelBackground2.
            CM.selectedBackground = 3;
            Game.Run("click BackgroundRight", "wait 0.3");
            Assert.Equal(0, CM.selectedBackground);
            Assert.Equal("levelBackground0", CM.backgroundObjectSprite.sprite.name);
            Game.Run("click BackgroundLeft", "wait 0.3", "click BackgroundLeft", "wait 0.3");
            Assert.Equal("levelBackground2", CM.backgroundObjectSprite.sprite.name);

            // The first pinch leaves the scale at 0.5. After PinchToZoom is enabled, a pinch gives
            // 0.6 and a larger pinch keeps it between 0.6 and 0.7.
            Game.Run("pinch 50");
            Assert.Equal(0.5f, CM.selectedCharacter.transform.localScale.x);
            CM.characterCamera.GetComponent<PinchToZoom>().enabled = true;
            Game.Run("pinch 50");
            Assert.Equal(0.6f, CM.selectedCharacter.transform.localScale.x, 3);
            Game.Run("pinch 200");
            Assert.InRange(CM.selectedCharacter.transform.localScale.x, 0.6f, 0.7f);
        }

        [Fact]
        public void SaveKeepsTheOutfitAndTheProgressAndShowsThemInCharacterSelect()
        {
            StartLevel(35);
            // Wears the whole mission and waits for the finish panel before saving.
            Wear("tShirt5", "pants0", "shoes0", "jewels0");
            Game.Run("wait 1.5", "click SaveButton");
            // Fourteen comma-separated entries, each a number and a name, with "0-none" where
            // nothing is worn; positions 3, 5, 6 and 7 match the clothing slots used.
            Assert.Equal("0-none,0-none,0-none,3-tShirt5,0-none,9-pants0,11-shoes0,12-jewels0,0-none,0-none,0-none,0-none,0-none,0-none",
                PlayerPrefs.GetString("Character0"));
            // A full mission saved at level 0 moves CurrentLevel to 1 with progress 0.
            Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
            Assert.Equal(0f, PlayerPrefs.GetFloat("CurrentLevelProgress"), 3);
            // Saving shows interstitial 8, and the level then changes to CharacterSelect, where
            // SelectCharacter0 wears the saved outfit.
            Assert.True(Game.Native("ShowInterstitial(8)"));
            Game.Run("wait 1.5", "wait 0.1");
            Assert.Equal("CharacterSelect", Application.loadedLevelName);
            Character select = Game.Find("SelectCharacter0").GetComponent<Character>();
            Assert.Equal(new[] { "tShirt5", "pants0", "shoes0", "jewels0" }, new[] { select.shirt, select.pants, select.shoes, select.jewel }.Select(Art));
        }

        [Fact]
        public void APartOfTheMissionCanBeFinishedAndSavedForItsFill()
        {
            StartLevel(35);
            Wear("tShirt5", "hat0");
            // Turning the vacuum on and off brings up the FinishButton, even with only one of the
            // four mission items worn.
            Game.Run("click VacumButton", "click VacumButton");
            Assert.True(Active("FinishButton"));
            Game.Run("click FinishButton");
            Assert.True(Active("LevelFinishPanel"));
            // Back from the finish panel returns to dressing up.
            Game.Run("click BackFromFinishButton");
            Assert.True(Active("DressUpPanel"));
            Game.Run("wait 1", "click FinishButton", "click SaveButton");
            // One of four hits saves as progress 0.25, and the level stays 0.
            Assert.Equal(0.25f, PlayerPrefs.GetFloat("CurrentLevelProgress"), 2);
            Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel"));
            // hat0 is stored in entry 0 and tShirt5 in entry 3.
            Assert.StartsWith("1-hat0,0-none,0-none,3-tShirt5,", PlayerPrefs.GetString("Character0"));
        }

        [Fact]
        public void TheOutfitStringAndTheLevelSteps()
        {
            StartLevel(35);
            Wear("hair0", "glasses1", "dress0", "blush0", "eyebrows2");
            SaveButton save = Player.AllObjects().Select(g => g.GetComponent<SaveButton>()).First(b => b != null);
            // SaveGame writes the outfit string to GlobalVariables.levelCharacter0. Entries 8 to
            // 13 follow the makeup slots: blush0 from slot 0 is at 8, and eyebrows2 from slot 2 is
            // at 10.
            save.SaveGame();
            Assert.Equal("20-hair0,2-glasses1,0-none,8-dress0,0-none,0-none,0-none,0-none,21-blush0,0-none,23-eyebrows2,0-none,0-none,0-none",
                GlobalVariables.levelCharacter0);

            (int level, float points)[] steps = { (0, 0.73f), (1, 0.73f), (2, 0.365f), (5, 0.365f), (6, 0.73f / 3), (11, 0.73f / 3), (12, 0.1825f), (19, 0.1825f), (20, 0.146f) };
            // With the same 0.734 fill, the points depend only on the level band: 0–1 gives 0.73,
            // 2–5 gives 0.365, 6–11 gives 0.73/3, 12–19 gives 0.1825 and 20 gives 0.146, that is
            // 0.73 divided by 1 to 5.
            foreach (var (level, points) in steps)
            {
                GlobalVariables.currentLevel = level;
                // Progress is reset on each step so that only the level changes the result.
                GlobalVariables.currentLevelProgress = 0;
                CM.progressBar.fillAmount = 0.734f;
                save.CheckProgress();
                Assert.Equal(points, GlobalVariables.lastLevelPoints, 4);
            }
            // A full bar at level 3 adds 0.5: 0.9 + 0.5 = 1.4. This carries over into CurrentLevel
            // 4 with 0.4 left.
            GlobalVariables.currentLevel = 3;
            GlobalVariables.currentLevelProgress = 0.9f;
            CM.progressBar.fillAmount = 1;
            save.CheckProgress();
            Assert.Equal(1.4f, GlobalVariables.levelProgressForGraphics, 4);
            Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevel"));
            Assert.Equal(0.4f, PlayerPrefs.GetFloat("CurrentLevelProgress"), 4);
        }

        [Fact]
        public void LeaveWithoutSavingPauseSoundAndHome()
        {
            StartLevel(35, play: false);
            // Changing character from the mission panel shows interstitial 6, then loads
            // CharacterSelect without saving Character0.
            Game.Run("click ChangeCharacterButton");
            Assert.True(Game.Native("ShowInterstitial(6)"));
            Game.Run("wait 1.5");
            Assert.Equal("CharacterSelect", Application.loadedLevelName);
            Assert.False(PlayerPrefs.HasKey("Character0"));

            StartLevel(35);
            // Escape opens the pause popup, and a second Escape closes it.
            Game.Run("key Escape");
            Assert.True(Active("PausePopup"));
            Game.Run("key Escape");
            Assert.False(Active("PausePopup"));

            // The pause popup shows PauseCharacter0 wearing the mission shirt.
            Game.Run("click PauseButton", "wait 1.1");
            Assert.True(Active("PauseCharacter0"));
            Assert.Equal("tShirt5", Art(Game.Find("PauseCharacter0").GetComponent<Character>().shirt));
            // Both toggles save 0, switch the sound sprite to soundOff and stop the menu music.
            Game.Run("click SoundButton", "click MusicButton");
            Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
            Assert.Equal(0, PlayerPrefs.GetInt("MusicOn"));
            Assert.Equal("soundOff", Game.Find("SoundButton").GetComponent<Image>().sprite.name);
            Assert.False(Game.Find("SoundManager/menuMusic").GetComponent<AudioSource>().isPlaying);
            // Resume hides the pause popup and the pause copy of the mission character.
            Game.Run("click ResumeButton");
            Assert.False(Active("PausePopup"));
            Assert.False(CM.missionCharactersPause[0].activeSelf);

            // Home asks for confirmation first; Escape closes only that question and leaves the
            // pause popup up.
            Game.Run("click PauseButton", "click HomeButton");
            Assert.True(Active("LoseProgressPopUp"));
            Game.Run("key Escape");
            Assert.False(Active("LoseProgressPopUp"));
            Assert.True(Active("PausePopup"));
            // Yes returns to CharacterSelect and nothing is saved.
            Game.Run("click HomeButton", "click YesButton", "wait 1.5");
            Assert.Equal("CharacterSelect", Application.loadedLevelName);
            Assert.False(PlayerPrefs.HasKey("Character0"));
        }

        [Fact]
        public void TutorialDrivesTheRealButtonsThenHintsPointAtTheNextOne()
        {
            // Seed 43 with the tutorial not done keeps the mission panel up, ready for the first
            // tutorial tap.
            StartLevel(43, tutorialDone: false, play: false);
            // The invariant culture makes the wait text use a "." decimal point whatever the
            // machine's locale.
            void Tap(float wait) { Game.Run("click TutorialButton", "wait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
            // Each tap performs the next real step: it opens dressing up, then the category
            // holding dress0, then wears the dress.
            Tap(0.6f);
            Assert.True(Active("DressUpPanel"));
            Tap(0.6f);
            Assert.True(Active("dress0"));
            Tap(0.6f);
            Assert.Equal("dress0", Art(Dressed.dress));
            // The next tap goes back to Root, and the following one turns the vacuum on and starts
            // the dragging hint.
            Tap(0.6f);
            Assert.True(Active("Root"));
            Tap(1f);
            Assert.True(ClothesManager.vacumeOn);
            Assert.Equal("TutorialDraggingAnimation", Game.Find("TutorialHolder").GetComponent<Animator>().state);
            // Vacuuming the dress moves the holder to TutorialIdle.
            DragOnto("Vacuum", Dressed.dressCollider);
            Assert.Equal("TutorialIdle", Game.Find("TutorialHolder").GetComponent<Animator>().state);
            // Later taps turn the vacuum off and then open pause, with Tutorial still 0. The last
            // tap closes pause, saves Tutorial as 1 and hides the holder.
            Tap(0.6f);
            Assert.False(ClothesManager.vacumeOn);
            Tap(0.6f);
            Assert.True(Active("PausePopup"));
            Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
            Tap(1.6f);
            Assert.False(Active("PausePopup"));
            Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
            Assert.False(Active("TutorialHolder"));

            // After 2.1 s idle, the hint hand sits under PauseButton and plays HandClickHint.
            Game.Run("wait 2.1");
            Assert.Equal("PauseButton", Game.Find("ShowHintHolder").transform.parent.name);
            Assert.Equal("HandClickHint", Game.Find("HintHand").GetComponent<Animator>().state);
            Assert.Empty(Game.Errors());
        }
    }
}
