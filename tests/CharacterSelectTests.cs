/*
 * Runs xUnit scenarios on the character select screen. Each one saves PlayerPrefs into a fresh
 * data folder, starts a scene with Game.Start and drives it with Game.Run commands such as click,
 * wait, load, key and drag. It then reads scene objects by name and the static GlobalVariables.
 * The helpers at the top build those saved states: Saved writes typed prefs, AllDressed gives all
 * six characters an outfit, and ReturnFromSavedLevel sets what a finished level leaves before
 * going through LoadingScene. The lengths of the waits matter, since several asserts check a state
 * before and after a given delay.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Character select, LoadingScene, level progress and the CharacterSelect step of the tutorial.
    public class CharacterSelectTests
    {
        /// <summary>
        /// Fourteen 0-none entries; the six-dressed test checks that a cleared character's pref
        /// ends up as exactly this string.
        /// </summary>
        const string Undressed = "0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none";
        /// <summary>
        /// Fourteen entries, each a number, a dash and a sprite name; the first test shows 26-eyes4
        /// dressing the left eye with eyes4 and the right with eyes5.
        /// </summary>
        const string HatAndDress = "1-hat2,2-glasses1,0-none,8-dress3,0-none,0-none,11-shoes0,12-jewels4,21-blush2,22-lipstick1,23-eyebrows2,24-eyelashes2,25-mascara4,26-eyes4";
        /// <summary>
        /// AllDressed gives this to odd-numbered characters and HatAndDress to even ones; the first
        /// test checks its hair, shirt, jacket and pants entries.
        /// </summary>
        const string HairAndJacket = "20-hair3,0-none,0-none,3-tShirt1,7-jacket2,9-pants0,0-none,0-none,0-none,0-none,23-eyebrows0,24-eyelashes0,0-none,26-eyes0";

        /// <summary>A data folder holding these saved PlayerPrefs.</summary>
        static string Saved(params (string key, object value)[] prefs)
        {
            // The folder is reset before any pref is written, so the values set below are what the
            // following Game.Start reads from it.
            string dir = Game.NewData();
            Player.Reset(dir);
            foreach (var (key, value) in prefs)
            {
                // The boxed type picks the setter: an int such as 2 goes to SetInt and a float
                // such as 0.4f to SetFloat. Any other value is cast to string, so a double like
                // 0.4 would throw InvalidCastException.
                if (value is int i) PlayerPrefs.SetInt(key, i);
                else if (value is float f) PlayerPrefs.SetFloat(key, f);
                else PlayerPrefs.SetString(key, (string)value);
            }
            return dir;
        }

        static (string, object)[] AllDressed(params (string, object)[] more)
        {
            // Character0 to Character5 come first and the extra pairs after them, so a later
            // ("Character5", Undressed) is written last and leaves five characters dressed.
            return Enumerable.Range(0, 6).Select(i => ("Character" + i, (object)(i % 2 == 0 ? HatAndDress : HairAndJacket))).Concat(more).ToArray();
        }

        /// <summary>What Level leaves when its Save button is pressed (SaveButton.SaveGame and CheckProgress, after
        /// CharacterSelectClicked zeroed the dressed count and GlobalVariables recorded Level as the last scene), then its load
        /// of LoadingScene, which goes on to CharacterSelect.</summary>
        static void ReturnFromSavedLevel(int index, string outfit, float points)
        {
            // The LoadingScene test asserts 4 as the value held after Level loads, so the
            // LoadingScene load below heads back to CharacterSelect.
            GlobalVariables.lastLoadedLevel = 4;
            GlobalVariables.selectedCharacterIndex = index;
            GlobalVariables.petsDressedInCharacterSelect = 0;
            // Sets the static field named levelCharacter plus the index; GetField gives null for
            // an index without such a field, and SetValue then throws.
            typeof(GlobalVariables).GetField("levelCharacter" + index).SetValue(null, outfit);
            PlayerPrefs.SetString("Character" + index, outfit);
            GlobalVariables.lastLevelPoints = points;
            // Worked case from the reward test: progress 0.8 plus 0.5 points is 1.3, which reaches
            // 1, so progress becomes about 0.3 and level 1 becomes level 2.
            GlobalVariables.currentLevelProgress += points;
            // Copied before the wrap below, so it keeps the unwrapped sum, 1.3 in that case.
            GlobalVariables.levelProgressForGraphics = GlobalVariables.currentLevelProgress;
            if (GlobalVariables.currentLevelProgress >= 1)
            {
                GlobalVariables.currentLevelProgress -= 1;
                GlobalVariables.currentLevel += 1;
            }
            // Saved after the wrap, so the prefs hold the new level and the remainder.
            PlayerPrefs.SetInt("CurrentLevel", GlobalVariables.currentLevel);
            PlayerPrefs.SetFloat("CurrentLevelProgress", GlobalVariables.currentLevelProgress);
            // The short wait is enough for LoadingScene to move on, as the LoadingScene test also
            // shows.
            Game.Run("load LoadingScene", "wait 0.05");
            Assert.Equal("CharacterSelect", Application.loadedLevelName);
        }

        static CharacterLoadManager Manager { get { return CharacterLoadManager.characterLoadManager; } }
        static Character Char(int i) { return Game.Find("SelectCharacter" + i).GetComponent<Character>(); }
        /// <summary>
        /// The CharacterSelection sits on the second child of each SelectCharacter object; changing
        /// that child order in the scene breaks every Selection call.
        /// </summary>
        static CharacterSelection Selection(int i) { return Char(i).transform.GetChild(1).GetComponent<CharacterSelection>(); }
        /// <summary>
        /// Throws if the part has no Image or its sprite is null, so an assert using it fails with
        /// an exception rather than a mismatch.
        /// </summary>
        static string SpriteOf(GameObject part) { return part.GetComponent<Image>().sprite.name; }
        /// <summary>
        /// Present means active here: true exactly when Game.Find returns an object for the name.
        /// </summary>
        static bool Active(string name) { return Game.Find(name) != null; }
        /// <summary>
        /// Reads the CanvasGroup flag itself, not Selectable.IsInteractable, so only this one
        /// group's setting is checked.
        /// </summary>
        static bool MenuInteractable() { return Game.Find("CharacterSelectMenu").GetComponent<CanvasGroup>().interactable; }
        static float Fill() { return Manager.progressBar.fillAmount; }
        static string Label() { return Manager.currentLevel.text; }

        [Fact]
        public void SavedOutfitsDressTheirCharactersFadedAndNotSelectable()
        {
            // Two saved outfits at indices 1 and 4, level 2 at 0.4 progress, tutorial done; the
            // screen is reached from MainScene's play button.
            Game.Start("MainScene", Saved(("Character1", HatAndDress), ("Character4", HairAndJacket), ("CurrentLevel", 2), ("CurrentLevelProgress", 0.4f), ("Tutorial", 1)));
            Game.Run("click ButtonPlay", "wait 1");

            Assert.Equal("CharacterSelect", Application.loadedLevelName);
            Assert.Equal(new[] { "hat2", "dress3", "shoes0", "eyes4", "eyes5" }, new[] { Char(1).hat, Char(1).dress, Char(1).shoes, Char(1).leftEye, Char(1).rightEye }.Select(SpriteOf));
            Assert.Equal(new[] { "hair3", "tShirt1", "jacket2", "pants0" }, new[] { Char(4).hair, Char(4).shirt, Char(4).vestcoat, Char(4).pants }.Select(SpriteOf));
            Assert.Equal("transparent", SpriteOf(Char(0).hat));
            for (int i = 0; i < 6; i++)
            {
                bool dressed = i == 1 || i == 4;
                Assert.Equal(dressed, Selection(i).characterDressed);
                Assert.Equal(dressed, Active("SelectCharacter" + i + "/DoneImage"));
                // Red channel of the hat colour to three places: 0.7 marks the faded dressed
                // characters, 1 the rest.
                Assert.Equal(dressed ? 0.7f : 1f, Char(i).hat.GetComponent<Image>().color.r, 3);
            }
            Assert.Equal(2, GlobalVariables.petsDressedInCharacterSelect);
            Assert.Equal("LVL 2", Label());
            Assert.Equal(0.4f, Fill(), 3);

            // A dressed character's button leaves the player in CharacterSelect with no loading
            // animation, even two seconds later.
            Game.Run("click SelectCharacter1/CharacterSelectionButton", "wait 2");
            Assert.Equal("CharacterSelect", Application.loadedLevelName);
            Assert.False(Active("LoadingAnimationHolder"));
        }
        [Fact]
        public void AnUndressedCharacterLoadsLevelThroughLoadingScene()
        {
            Game.Start("CharacterSelect", Saved(("Tutorial", 1)));
            // The arrival animation starts at once; the scene changes only between 1.2 and 1.5
            // seconds after the click.
            Game.Run("click SelectCharacter3/CharacterSelectionButton");
            Assert.Equal("LoadingGameplayArriving", Game.Find("LoadingAnimationHolder").GetComponent<Animator>().state);
            Assert.True(Game.Logged("FacebookNativeAd.CancelLoading()"));
            Game.Run("wait 1.2");
            Assert.Equal("CharacterSelect", Application.loadedLevelName);
            Game.Run("wait 0.3");

            Assert.True(Game.Logged("[scene] LoadingScene"));
            Assert.Equal("Level", Application.loadedLevelName);
            // The chosen index is kept and the dressed count reset to 0 for the level.
            Assert.Equal(3, GlobalVariables.selectedCharacterIndex);
            Assert.Equal(0, GlobalVariables.petsDressedInCharacterSelect);
        }

        [Fact]
        public void LoadingSceneGoesOnToLevelFromCharacterSelectAndBackFromLevel()
        {
            Game.Start("CharacterSelect");
            Game.Run("load LoadingScene");
            Assert.Equal("LoadingScene", Application.loadedLevelName);
            // The canvas scaler setting depends on the scene left: 1 coming from CharacterSelect,
            // 0.5 coming back from Level below.
            Assert.Equal(1f, Game.Find("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight);
            Game.Run("wait 0.05");
            Assert.Equal("Level", Application.loadedLevelName);
            Assert.Equal(4, GlobalVariables.lastLoadedLevel);

            Game.Run("load LoadingScene");
            Assert.Equal(0.5f, Game.Find("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight);
            Game.Run("wait 0.05");
            Assert.Equal("CharacterSelect", Application.loadedLevelName);
            Assert.Equal("LoadingGameplayDeparting", Game.Find("LoadingAnimationHolder").GetComponent<Animator>().state);
            Game.Run("wait 1");
            Assert.True(Game.Logged("popupDepart plays"));
            Assert.False(Active("LoadingAnimationHolder"));

            Game.Start("LoadingScene");
            Game.Run("wait 1");
            Assert.Equal("LoadingScene", Application.loadedLevelName);
        }

        [Fact]
        public void ReturningFromASavedLevelFillsTheBarWrapsAtTheLevelUpAndShowsTheReward()
        {
            // Level 1 at 0.8, then a level worth 0.5 points for character 2: the sum 1.3 wraps to
            // level 2 with about 0.3 left.
            Game.Start("CharacterSelect", Saved(("CurrentLevel", 1), ("CurrentLevelProgress", 0.8f), ("Tutorial", 1)));
            ReturnFromSavedLevel(2, HatAndDress, 0.5f);

            Assert.Equal("LVL 1", Label());
            // Right after the return the bar and label still show the old level and progress, and
            // the menu stays locked while the bar animates.
            Assert.InRange(Fill(), 0.8f, 0.82f);
            Assert.False(MenuInteractable());
            Assert.True(Selection(2).characterDressed);
            // By 0.8 seconds the bar has passed the top: label LVL 2, the level-up animation, and
            // the fill restarted below 0.3.
            Game.Run("wait 0.8");
            Assert.Equal("LVL 2", Label());
            Assert.True(Game.Logged("levelUp plays"));
            Assert.Equal("LevelUp", Game.Find("LevelHolder").GetComponent<Animator>().state);
            Assert.InRange(Fill(), 0f, 0.3f);
            // Escape during the level-up does not leave the screen.
            Game.Run("key Escape");
            Assert.Equal("CharacterSelect", Application.loadedLevelName);

            // The fill settles near the remainder 0.3; then the unlock popup for level 2 shows its
            // reward image, a native level-up event for level 2 is recorded and the menu is
            // unlocked.
            Game.Run("wait 3");
            Assert.InRange(Fill(), 0.299f, 0.312f);
            Assert.True(Active("LevelUnlockedPopup"));
            Assert.Equal("levelReward2", Game.Find("LevelUnlockImage").GetComponent<Image>().sprite.name);
            Assert.True(Game.Native("FlurryEvent(LevelUp#Level#2)"));
            Assert.True(MenuInteractable());
            Game.Run("click CloseLevelUnlocked");
            Assert.False(Active("LevelUnlockedPopup"));
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void TheTutorialPicksTheFirstCharacterAndHintsPointAtTheCurrentOne()
        {
            // Started without Saved prefs: no hint hand appears, and the tutorial button takes
            // character 0 into Level.
            Game.Start("CharacterSelect");
            Game.Run("wait 5");
            Assert.False(Active("HintHand"));
            Game.Run("click TutorialButton", "wait 1.5");
            Assert.Equal("Level", Application.loadedLevelName);
            Assert.Equal(0, GlobalVariables.selectedCharacterIndex);

            Game.Start("CharacterSelect", Saved(("Tutorial", 1), ("Character0", HatAndDress)));
            // With the tutorial done, the swipe hint shows at (90, -60) after about four seconds.
            // A drag on the content hides it, and four seconds later, with the second character
            // current, the click hint shows at (0, -160).
            Game.Run("wait 4.1");
            Assert.False(Active("TutorialHolder"));
            Assert.Equal("HandSwipeHint", Game.Find("HintHand").GetComponent<Animator>().state);
            Assert.Equal(new Vector3(90, -60, 0), Game.Find("ShowHintHolder").transform.localPosition);
            Game.Run("drag CharactersContent 140 960");
            Assert.False(Active("HintHand"));
            Game.Run("wait 4.1");
            Assert.Equal(1, Game.Find("Characters").GetComponent<ScrollRectSnapController>().currentCharacter);
            Assert.Equal("HandClickHint", Game.Find("HintHand").GetComponent<Animator>().state);
            Assert.Equal(new Vector3(0, -160, 0), Game.Find("ShowHintHolder").transform.localPosition);
        }

        [Fact]
        public void SavedOutfitEntriesDressTheirPartsAndOnlyClothingFieldsCountAsDressed()
        {
            // Eight clothing entries; the six face entries appended for Character0 make fourteen.
            string clothes = "1-hat5,2-glasses9,0-none,3-tShirt1,7-jacket2,10-skirt4,11-shoes3,0-none,";
            Game.Start("CharacterSelect", Saved(
                ("Character0", clothes + "21-blush2,22-lipstick1,23-eyebrows2,24-eyelashes4,25-mascara6,26-eyes2"),
                ("Character2", "0-none,0-none,0-none,0-none,0-none,0-none,0-none,0-none,21-blush2,0-none,23-eyebrows2,24-eyelashes2,0-none,26-eyes2"),
                ("Character4", "0-none,0-none,0-none,0-none,0-none,0-none,0-none,12-jewels1,0-none,0-none,0-none,0-none,0-none,0-none")));

            Character c = Char(0);
            // As asserted, 2-glasses9 leaves the glasses transparent, and the dress, which has no
            // entry in the list, stays transparent too.
            Assert.Equal(new[] { "hat5", "transparent", "tShirt1", "jacket2", "skirt4", "shoes3", "transparent" },
                new[] { c.hat, c.glasses, c.shirt, c.vestcoat, c.skirt, c.shoes, c.dress }.Select(SpriteOf));
            // Paired face parts take the named sprite on the left and the next number on the
            // right: eyebrows2 gives eyebrows2 and eyebrows3.
            Assert.Equal(new[] { "blush2", "lipstick1", "eyebrows2", "eyebrows3", "eyelashes4", "eyelashes5", "mascara6", "mascara7", "eyes2", "eyes3" },
                new[] { c.blush, c.lipstick, c.eyebrowLeft, c.eyebrowRight, c.eyeLashLeft, c.eyeLashRight, c.mascaraLeft, c.mascaraRight, c.leftEye, c.rightEye }.Select(SpriteOf));
            Assert.Equal("blush2", SpriteOf(Char(2).blush));
            // Character2 has only face entries and stays undressed, while Character4's lone
            // 12-jewels1 makes it dressed, so the count is 2.
            Assert.Equal(new[] { true, false, false, false, true, false }, Enumerable.Range(0, 6).Select(i => Selection(i).characterDressed));
            Assert.Equal(2, GlobalVariables.petsDressedInCharacterSelect);
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void OnlyTheRewardLevelsShowTheirUnlockPopupAndEscapeClosesItFirst()
        {
            Game.Start("CharacterSelect");
            // The levels from 0 to 21 that should show an unlock popup; each shows the levelReward
            // sprite of its own number.
            int[] rewardLevels = { 1, 2, 3, 4, 5, 7, 9, 11, 14, 17, 20 };
            for (int level = 0; level <= 21; level++)
            {
                GlobalVariables.currentLevel = level;
                // Called directly for each level; Escape must close the popup before the next
                // level is tried.
                Manager.CheckLevelAndShowLevelRewardMenu();
                Assert.Equal(rewardLevels.Contains(level), Active("LevelUnlockedPopup"));
                if (!rewardLevels.Contains(level)) continue;
                Assert.Equal("levelReward" + level, Game.Find("LevelUnlockImage").GetComponent<Image>().sprite.name);
                Game.Run("key Escape");
                Assert.False(Active("LevelUnlockedPopup"));
            }
            Assert.Equal("CharacterSelect", Application.loadedLevelName);
            // With no popup open, Escape leaves for MainScene within a second.
            Game.Run("key Escape", "wait 1");
            Assert.Equal("MainScene", Application.loadedLevelName);

            // Escape on the mini-game reward popup gives the menu back, and on the unlock popup of a reward level with six
            // dressed runs the clear that waited for it, as their close buttons do.
            Game.Start("CharacterSelect", Saved(AllDressed()));
            Game.Run("wait 1.1", "key Escape");
            Assert.False(Active("MiniGameRewardPopup"));
            Assert.True(MenuInteractable());
            // Five dressed at level 2 with 0.9 progress; returning with the sixth adds 0.2 to
            // reach 1.1, so level 3, a reward level, shows its unlock popup, and Escape closes it
            // before the clear runs.
            Game.Start("CharacterSelect", Saved(AllDressed(("Character5", Undressed), ("CurrentLevel", 2), ("CurrentLevelProgress", 0.9f))));
            ReturnFromSavedLevel(5, HairAndJacket, 0.2f);
            Game.Run("wait 6", "key Escape", "wait 1.1");
            Assert.False(Selection(0).characterDressed);
            Assert.True(Active("MiniGameRewardPopup"));
        }

        [Fact]
        public void SixDressedCharactersAreClearedAndAMiniGameRewardOffered()
        {
            // Six dressed from the start: the count is 6 and the menu is locked, and an early
            // Escape does not leave the screen.
            Game.Start("CharacterSelect", Saved(AllDressed(("CurrentMiniGameReward", 1))));
            Assert.Equal(6, GlobalVariables.petsDressedInCharacterSelect);
            Assert.False(MenuInteractable());
            Game.Run("key Escape", "wait 1.1");
            Assert.Equal("CharacterSelect", Application.loadedLevelName);

            // After the clear, every character shows the empty sprites and the default eyes (eyes0
            // and eyes1), loses its done mark and fade, and its pref reads Undressed.
            for (int i = 0; i < 6; i++)
            {
                Character c = Char(i);
                Assert.Equal(new[] { "transparent", "transparent", "transparent", "transparent", "eyes0", "eyes1" }, new[] { c.hat, c.hair, c.lipstick, c.mascaraLeft, c.leftEye, c.rightEye }.Select(SpriteOf));
                Assert.False(Selection(i).characterDressed);
                Assert.False(Active("SelectCharacter" + i + "/DoneImage"));
                Assert.Equal(1f, c.hat.GetComponent<Image>().color.r, 3);
                Assert.Equal(Undressed, PlayerPrefs.GetString("Character" + i));
            }
            // The clear also reaches the static outfit of character 5.
            Assert.Equal(Undressed, GlobalVariables.levelCharacter5);
            Assert.Equal(0, GlobalVariables.petsDressedInCharacterSelect);
            Assert.True(Active("MiniGameRewardPopup"));
            // The popup image is numbered by CurrentMiniGameReward, 1 here.
            Assert.Equal("miniGameReward1", Game.Find("MiniGameRewardImage").GetComponent<Image>().sprite.name);
            Game.Run("click CloseMiniGameReward");
            Assert.True(MenuInteractable());

            // No reward left: nothing offered, the menu comes back.
            Game.Start("CharacterSelect", Saved(AllDressed(("CurrentMiniGameReward", 4))));
            Game.Run("wait 1.1");
            Assert.False(Selection(0).characterDressed);
            Assert.False(Active("MiniGameRewardPopup"));
            Assert.True(MenuInteractable());

            // The sixth saved at a level up to a reward level: the clear waits for the reward popup to close.
            Game.Start("CharacterSelect", Saved(AllDressed(("Character5", Undressed), ("CurrentLevel", 2), ("CurrentLevelProgress", 0.9f))));
            // Same setup as the Escape case above; here the close button of the unlock popup does
            // what Escape did.
            ReturnFromSavedLevel(5, HairAndJacket, 0.2f);
            Game.Run("wait 6");
            Assert.True(Active("LevelUnlockedPopup"));
            Assert.True(Selection(0).characterDressed);
            Game.Run("click CloseLevelUnlocked", "wait 1.1");
            Assert.False(Selection(0).characterDressed);
            Assert.True(Active("MiniGameRewardPopup"));
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void WithoutALevelUpTheBarClimbsToTheNewProgressWithoutWrapping()
        {
            // 0.2 plus 0.3 is 0.5, below 1, so there is no wrap: the menu stays interactive and
            // the bar climbs straight from 0.2 to about 0.5 within five seconds.
            Game.Start("CharacterSelect", Saved(("CurrentLevel", 2), ("CurrentLevelProgress", 0.2f), ("Tutorial", 1)));
            ReturnFromSavedLevel(0, HatAndDress, 0.3f);
            Assert.InRange(Fill(), 0.2f, 0.22f);
            Assert.True(MenuInteractable());
            Game.Run("wait 5");
            Assert.InRange(Fill(), 0.5f, 0.512f);
            Assert.Equal("LVL 2", Label());
            Assert.False(Game.Logged("levelUp plays"));
            Assert.False(Active("LevelUnlockedPopup"));
        }
    }
}
