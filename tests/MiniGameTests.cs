/*
 * Exercises the mini-games through the same scripted Game.Run commands: moving between
 * CharacterSelect, MiniGameSelect and the game scenes, the memory card game, the undressing game
 * and the obstacle game. Each test seeds Random.InitState with a fixed value so random choices and
 * layouts repeat between runs. Static state on the game managers, such as hit counts, points,
 * levels and the dead flag, is read and sometimes set directly. Small helpers do the play: Pair
 * turns over two cards, ClearLevel taps cats until the level number changes, and DodgeUntil and
 * GetHit tap screen sides based on where the next falling obstacle is.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Mini-game navigation, memory cards, undressing, obstacles.
    public class MiniGameTests
    {
        static string Text(string name) { return Game.Find(name).GetComponent<Text>().text; }
        static string Scene() { return Application.loadedLevelName; }
        /// <summary>
        /// Each cat on screen carries a CharacterMiniGame4 component.
        /// </summary>
        static GameObject[] Cats() { return Object.FindObjectsOfType<CharacterMiniGame4>().Select(c => c.gameObject).ToArray(); }
        /// <summary>
        /// Sorting by the number after the first four characters of each card's name keeps the card
        /// order stable between runs. A name without a number there makes int.Parse throw.
        /// </summary>
        static CardScript[] Cards() { return Object.FindObjectsOfType<CardScript>().OrderBy(c => int.Parse(c.name.Substring(4))).ToArray(); }

        // ----- navigation -----

        [Fact]
        public void RewardOfferPlaysARandomMiniGameCountsTheRewardAndBackLeadsToCharacterSelect()
        {
            // The fixed seed decides which mini-game the reward offer picks.
            Random.InitState(1);
            string data = Game.NewData();
            // PlayerPrefs are written after one start with this data and read by the following
            // start with the same data.
            Game.Start("MiniGameSelect", data);
            // Six saved characters plus CurrentLevel 6 are the state under which CharacterSelect
            // offers the mini-game reward popup after three seconds.
            for (int i = 0; i < 6; i++) PlayerPrefs.SetString("Character" + i, "1-0," + string.Join(",", Enumerable.Repeat("0-none", 13)));
            PlayerPrefs.SetInt("CurrentLevel", 6);
            Game.Start("CharacterSelect", data);
            Game.Run("wait 3");
            Assert.NotNull(Game.Find("MiniGameRewardPopup"));

            Game.Run("click PlayMiniGameButton", "wait 1");
            Assert.Contains(Scene(), new[] { "MiniGame_2", "MiniGame_3", "MiniGame_4" });
            // The reward is counted in both PlayerPrefs and GlobalVariables. ToMiniGameSelect at 0
            // makes leaving the game return to CharacterSelect.
            Assert.Equal(1, PlayerPrefs.GetInt("CurrentMiniGameReward"));
            Assert.Equal(1, GlobalVariables.currentMiniGameReward);
            Assert.Equal(0, PlayerPrefs.GetInt("ToMiniGameSelect"));

            // MiniGame_3 leaves by its own back button. The others leave through the settings
            // popup that Escape opens.
            if (Scene() == "MiniGame_3") Game.Run("wait 1.5", "click BackButton", "wait 1");
            else Game.Run("wait 3", "key Escape", "wait 1.5", "click SettingsPopup/HomeButton", "wait 1");
            Assert.Equal("CharacterSelect", Scene());
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void MiniGameSelectOpensTheChosenGameAndRetryAndBackButtonsLeadWhereTheyShould()
        {
            Random.InitState(2);
            Game.Start("MiniGameSelect");
            // The main menu's mini-games button: RunMiniGames records where the games go back to.
            Game.Find("MiniGames").GetComponent<RunMiniGames>().GoToMiniGameSelectScene();
            Game.Run("wait 1");
            Assert.Equal(1, PlayerPrefs.GetInt("ToMiniGameSelect"));

            // For games 2 and 4, Retry reloads the same scene, and Home returns to MiniGameSelect
            // because ToMiniGameSelect is now 1.
            foreach (int i in new[] { 2, 4 })
            {
                Game.Run("click MiniGame" + i + "Button", "wait 1");
                Assert.Equal("MiniGame_" + i, Scene());
                Game.Run("wait 3", "key Escape", "wait 1.5", "click SettingsPopup/RetryButton", "wait 1");
                Assert.Equal("MiniGame_" + i, Scene());
                Game.Run("wait 3", "key Escape", "wait 1.5", "click SettingsPopup/HomeButton", "wait 1");
                Assert.Equal("MiniGameSelect", Scene());
            }

            // The obstacle game's retry and back buttons show at the game over and are live after 1.4 s.
            Game.Run("click MiniGame1Button", "wait 1", "tap 540 960");
            // GetHit plays until the obstacle game sets its dead flag.
            GetHit();
            Game.Run("wait 1.5", "click RetryButton", "wait 1");
            Assert.Equal("MiniGame_1", Scene());
            // Retry clears the dead flag and shows the tap-to-start prompt again.
            Assert.False(ObstacleSpawner.dead);
            Assert.NotNull(Game.Find("TapToStart"));
            Game.Run("tap 540 960");
            GetHit();
            Game.Run("wait 1.5", "click BackButton", "wait 1");
            Assert.Equal("MiniGameSelect", Scene());
            Assert.Empty(Game.Errors());

            // On the select screen, back and Escape go home with an interstitial and forget the dressed count.
            GlobalVariables.petsDressedInCharacterSelect = 6;
            // Going home resets the dressed-pets count from 6 to 0 and requests an interstitial.
            Game.Run("wait 1.5", "click BackButton", "wait 1");
            Assert.Equal("MainScene", Scene());
            Assert.Equal(0, GlobalVariables.petsDressedInCharacterSelect);
            Assert.True(Game.Native("ShowInterstitial(6)"));
            // Loading the select screen directly and pressing Escape also leads home.
            Game.Run("load MiniGameSelect", "key Escape", "wait 1");
            Assert.Equal("MainScene", Scene());
        }

        // ----- memory cards -----

        static void Pair(CardScript a, CardScript b) { Game.Run("tap " + a.name, "tap " + b.name, "wait 1"); }

        [Fact]
        public void MemoryTenPairsWinWithAMessage()
        {
            Random.InitState(3);
            Game.Start("MiniGame_2");
            // Cards sharing an index form a pair, so tapping each group's two cards scores all ten
            // hits.
            foreach (var pair in Cards().GroupBy(c => c.index)) Pair(pair.First(), pair.Last());
            Assert.Equal(10, MemoryGameManager.hits);
            Assert.NotNull(Game.Find("FinishedGamePanel"));
            // The finish message is one of four.
            Assert.Contains(Text("FinishMessage"), new[] { "Great job!", "Well done!", "Congratulations!", "Awesome!" });
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void MemoryPairsStayMismatchesTurnBackAndOnlyTheTenthPairWins()
        {
            Random.InitState(4);
            Game.Start("MiniGame_2");
            CardScript[] cards = Cards();
            Sprite back = MemoryGameManager.memoryGameManager.backImage;
            // Ten distinct pictures appear, each on exactly two cards that also share an index.
            // Every card starts face down.
            Assert.Equal(10, cards.Select(c => c.image).Distinct().Count());
            Assert.All(cards, c => Assert.Equal(2, cards.Count(d => d.index == c.index && d.image == c.image)));
            Assert.All(cards, c => Assert.Equal(back, c.GetComponent<SpriteRenderer>().sprite));

            // A mismatch: both show their pictures, then turn back and can be turned again.
            CardScript a = cards[0], b = cards.First(c => c.index != a.index), third = cards.First(c => c != a && c != b);
            // While two unmatched cards are shown, a third tap is ignored. After a further second
            // both turn back and no hit is counted.
            Game.Run("tap " + a.name, "tap " + b.name, "tap " + third.name, "wait 0.2");
            Assert.Equal(a.image, a.GetComponent<SpriteRenderer>().sprite);
            Assert.Equal(back, third.GetComponent<SpriteRenderer>().sprite);
            Game.Run("wait 1");
            Assert.Equal(back, a.GetComponent<SpriteRenderer>().sprite);
            Assert.Equal(back, b.GetComponent<SpriteRenderer>().sprite);
            Assert.Equal(0, MemoryGameManager.hits);

            // A match: both stay done and vanish; tapping them again does nothing.
            CardScript mate = cards.First(c => c != a && c.index == a.index);
            // A matched pair is marked done and loses its sprite, and tapping a done card adds
            // nothing to clickedCards.
            Pair(a, mate);
            Assert.True(a.done && mate.done);
            Assert.Null(a.GetComponent<SpriteRenderer>().sprite);
            Assert.Equal(1, MemoryGameManager.hits);
            Game.Run("tap " + a.name);
            Assert.Empty(MemoryGameManager.clickedCards);

            // Escape pauses: taps are ignored until Escape closes the settings again.
            Game.Run("key Escape");
            Assert.True(MemoryGameManager.gamePaused);
            Assert.NotNull(Game.Find("SettingsPopup"));
            Game.Run("tap " + b.name);
            Assert.Empty(MemoryGameManager.clickedCards);
            Game.Run("key Escape");
            Assert.False(MemoryGameManager.gamePaused);
            Assert.Null(Game.Find("SettingsPopup"));

            // Nine pairs do not win; the tenth does.
            var rest = cards.Where(c => !c.done).GroupBy(c => c.index).ToArray();
            foreach (var pair in rest.Take(8)) Pair(pair.First(), pair.Last());
            Assert.Equal(9, MemoryGameManager.hits);
            Assert.Null(Game.Find("FinishedGamePanel"));
            Pair(rest[8].First(), rest[8].Last());
            Assert.NotNull(Game.Find("FinishedGamePanel"));
            Assert.Empty(Game.Errors());
        }

        // ----- undressing -----

        /// <summary>Taps the first cat of the level until it is gone.</summary>
        static void ClearOneCat()
        {
            GameObject cat = Cats()[0];
            // A destroyed Unity object compares as false, so the loop taps every 0.1 s until the
            // cat is gone.
            while (cat) { Player.Click(cat); Game.Run("wait 0.1"); }
        }

        static void ClearLevel()
        {
            // Clearing the first cat repeatedly until the level number changes clears the whole
            // level. The short wait lets the next layout appear.
            int level = UndressingGameManager.currentLevel;
            while (UndressingGameManager.currentLevel == level) ClearOneCat();
            Game.Run("wait 0.3");
        }

        [Fact]
        public void UndressingCountsDownScoresClearsALevelAndEndsWithTheScore()
        {
            Random.InitState(6);
            Game.Start("MiniGame_4");
            // Two seconds in, the countdown still shows and the timer is paused. By three seconds
            // it is gone and play has started with two cats.
            Game.Run("wait 2");
            Assert.True(Timer.instance.gamePaused);
            Assert.NotNull(Game.Find("CountDownHolder"));
            Game.Run("wait 1");
            Assert.False(Timer.instance.gamePaused);
            Assert.Null(Game.Find("CountDownHolder"));
            Assert.Equal(2, Cats().Length);

            // Clearing level 1 gives 2 points and moves to level 2, whose layout again has two
            // cats.
            ClearLevel();
            Assert.Equal(2, UndressingGameManager.currentLevel);
            Assert.Equal("2", Text("ScoreHolder/Points"));
            Assert.Equal("33", Text("Timer"));
            Assert.Equal(2, Cats().Length);

            // Waiting out the 33 seconds shown brings the timer to 0, removes the cats and shows
            // the score on the finish panel.
            Game.Run("wait 33");
            Assert.Equal("0", Text("Timer"));
            Assert.NotNull(Game.Find("FinishedGamePanel"));
            Assert.Equal("2", Text("FinishedGamePanel/Score"));
            Assert.Empty(Cats());
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void UndressingClickLimitPerLevelItemsOnAndOffPauseAndTimeOut()
        {
            Random.InitState(7);
            Game.Start("MiniGame_4");
            // Loaded a second time, as after the splash, so SoundManager has its saved settings and the beeps are heard.
            Game.Run("load MiniGame_4", "wait 3");

            // Level n uses layout n - 1 and raises the click limit every even level, up to 5.
            int[] limit = { 0, 2, 3, 3, 4, 4, 5, 5 };
            // Each level is checked and then cleared, with level 7 left standing for the tapping
            // checks below.
            for (int level = 1; level <= 7; level++)
            {
                Assert.Equal(level, UndressingGameManager.currentLevel);
                Assert.Equal(limit[level], UndressingGameManager.maxClicksOnLevel);
                // Level 1 has two cats, levels 2 to 6 have as many cats as the level number, and
                // level 7 is capped at six.
                Assert.Equal(level == 1 ? 2 : Mathf.Min(level, 6), Cats().Length);
                foreach (CharacterMiniGame4 cat in Object.FindObjectsOfType<CharacterMiniGame4>())
                {
                    // Clicks left lie between 1 and one below the level's limit. For level 1, with
                    // a limit of 2, every cat needs exactly one click and wears no items.
                    Assert.InRange(cat.numberOfClicksLeft, 1, limit[level] - 1);
                    // One item on per click but the last, each on a part of the Character.
                    Assert.Equal(cat.numberOfClicksLeft - 1, cat.items.Count);
                    Assert.All(cat.items, i => Assert.NotEqual(GlobalVariables.globalVariables.transparentSprite, i.sprite));
                    Assert.All(cat.items, i => Assert.True(i.transform.IsChildOf(cat.transform)));
                }
                if (level < 7) ClearLevel();
            }

            // Each tap takes the first item put on off, and scores; the last tap removes the cat.
            CharacterMiniGame4 dressed = Object.FindObjectsOfType<CharacterMiniGame4>().First(c => c.items.Count >= 2);
            Image first = dressed.items[0], second = dressed.items[1];
            int points = UndressingGameManager.points;
            Player.Click(dressed.gameObject);
            Game.Run("wait 0.1");
            Assert.Equal(GlobalVariables.globalVariables.transparentSprite, first.sprite);
            Assert.NotEqual(GlobalVariables.globalVariables.transparentSprite, second.sprite);
            // The removed item leaves the list, so the second item is now first. A puff effect
            // appears and is gone within 0.6 s.
            Assert.Equal(second, dressed.items[0]);
            Assert.Equal(points + 1, UndressingGameManager.points);
            Assert.NotNull(Object.FindObjectOfType<PuffDestroyer>());
            Game.Run("wait 0.6");
            Assert.Null(Object.FindObjectOfType<PuffDestroyer>());

            // Paused, taps do not score and the clock stands still.
            Game.Run("click PauseButton");
            // While paused, a tap adds no point and two seconds pass without the clock changing.
            float paused = Timer.instance.timeLeft;
            Player.Click(dressed.gameObject);
            Game.Run("wait 2");
            Assert.Equal(points + 1, UndressingGameManager.points);
            Assert.Equal(paused, Timer.instance.timeLeft);
            // The extra wait after resuming lets play restart before the timer is checked.
            Game.Run("click ResumeButton", "wait 1.1");
            Assert.False(Timer.instance.gamePaused);

            // Time out: the leftover cats go, the score shows, five beeps came before.
            Timer.instance.timeLeft = 5.5f;
            Game.Run("wait 6");
            Assert.Equal(5, Debug.messages.Count(m => m.Contains("beepSound plays")));
            Assert.Empty(Cats());
            Assert.Equal((points + 1).ToString(), Text("FinishedGamePanel/Score"));
            Assert.Empty(Game.Errors());
        }

        // ----- obstacles -----

        static Vector3 PlayerAt() { return Game.Find("Player").transform.position; }
        /// <summary>
        /// Builds a screen point on the left side (x 200) or right side (x 880) at height 960.
        /// </summary>
        static Vector3 Tapped(bool left) { return new Vector3(left ? 200 : 880, 960, 0); }

        /// <summary>The lowest falling obstacle above the given height.</summary>
        static GameObject Next(float above)
        {
            // Only active pooled obstacles above the height are considered, and the lowest is
            // returned, or null if there is none.
            return ObstacleSpawner.obstacleSpawner.obstaclePool.Where(o => o.activeInHierarchy && o.transform.position.y > above)
                .OrderBy(o => o.transform.position.y).FirstOrDefault();
        }

        /// <summary>Plays until the score is reached, tapping away from the next obstacle that can still hit the player.</summary>
        static void DodgeUntil(int points)
        {
            // The loop is capped at 600 steps of 0.1 s and stops early on reaching the score or on
            // death.
            for (int i = 0; i < 600 && ObstacleSpawner.points < points && !ObstacleSpawner.dead; i++)
            {
                GameObject next = Next(-4.1f);
                // An obstacle right of centre gets a tap on the left side, and one left of centre
                // gets a tap on the right.
                if (next != null) Player.Tap(Tapped(next.transform.position.x > 0));
                Game.Run("wait 0.1");
            }
        }

        /// <summary>Taps into the lane of the next obstacle until it hits the player.</summary>
        static void GetHit()
        {
            // This taps the obstacle's own side, the opposite of DodgeUntil. It allows up to 100
            // steps and then asserts that the hit happened.
            for (int i = 0; i < 100 && !ObstacleSpawner.dead; i++)
            {
                GameObject next = Next(-2f);
                if (next != null) Player.Tap(Tapped(next.transform.position.x < 0));
                Game.Run("wait 0.1");
            }
            Assert.True(ObstacleSpawner.dead);
        }

        [Fact]
        public void ObstaclesTapStartsObstaclesFallAndAHitEndsTheGame()
        {
            Random.InitState(5);
            Game.Start("MiniGame_1");
            Game.Run("wait 2");
            // The player starts in a lane at x of plus or minus 1.4, and no obstacle is active
            // before the first tap.
            Assert.Equal(1.4f, Mathf.Abs(PlayerAt().x));
            Assert.DoesNotContain(ObstacleSpawner.obstacleSpawner.obstaclePool, o => o.activeSelf);

            // The first tap starts the game and hides the prompt.
            Player.Tap(Tapped(PlayerAt().x > 0));
            Assert.True(ObstacleSpawner.gameStarted);
            Assert.Null(Game.Find("TapToStart"));
            Game.Run("wait 1.3");
            // After 1.3 s exactly one obstacle is active. Half a second later it is 2.5 units
            // lower, which is 5 units a second and matches the starting gameSpeed of 5 checked
            // below.
            GameObject falling = ObstacleSpawner.obstacleSpawner.obstaclePool.Single(o => o.activeSelf);
            float y = falling.transform.position.y;
            Game.Run("wait 0.5");
            Assert.Equal(y - 2.5f, falling.transform.position.y, 1);

            GetHit();
            Assert.Null(Game.Find("Player"));
            Assert.NotNull(Game.Find("RetryButton"));
            Assert.NotNull(Game.Find("BackButton"));
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void ObstaclesLaneChangePointsSpeedUpAtTenAndNoPointsAfterAHit()
        {
            Random.InitState(11);
            Game.Start("MiniGame_1");
            Game.Run("wait 2");
            bool left = PlayerAt().x < 0;
            // The starting tap, on the other half, does not change lanes; the next one does, a little each frame.
            Player.Tap(Tapped(!left));
            // The starting tap leaves the player in place. The second tap starts a gradual move
            // that is part way across at once and complete after 1.6 s.
            Assert.Equal(left ? -1.4f : 1.4f, PlayerAt().x, 3);
            Player.Tap(Tapped(!left));
            Assert.InRange(Mathf.Abs(PlayerAt().x), 0.1f, 1.39f);
            Game.Run("wait 1.6");
            Assert.Equal(left ? 1.4f : -1.4f, PlayerAt().x, 3);

            ObstacleSpawner spawner = ObstacleSpawner.obstacleSpawner;
            // At 9 points the speed is 5 with 1.2 s between spawns. At 10 points they become 6 and
            // 1 s.
            DodgeUntil(9);
            Assert.Equal(5f, spawner.gameSpeed);
            Assert.Equal(1.2f, spawner.spawningTime);
            DodgeUntil(10);
            Assert.Equal("10", Text("Points"));
            Assert.Equal(6f, spawner.gameSpeed, 3);
            Assert.Equal(1f, spawner.spawningTime, 3);
            Assert.False(ObstacleSpawner.dead);

            // Standing in the lane of the next obstacle ends the game; the rest fall without scoring.
            GetHit();
            // After the hit the score stays frozen for four seconds, and no active obstacle is
            // left above a height of 5.
            int points = ObstacleSpawner.points;
            Game.Run("wait 4");
            Assert.Equal(points, ObstacleSpawner.points);
            Assert.DoesNotContain(spawner.obstaclePool, o => o.activeSelf && o.transform.position.y > 5);
            Assert.Empty(Game.Errors());
        }
    }
}
