using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    // The mini-game select screen and three mini-games: obstacles (MiniGame_1), memory cards (MiniGame_2), undressing (MiniGame_4).
    public static partial class Scenes
    {
        public static void MiniGameSelect()
        {
            Persistent();
            Build.MainCamera();
            Transform c = MiniGameCanvas().transform;
            Build.Img("Background", c, "miniGameSelectBackground");
            RunMiniGames run = Build.Obj<RunMiniGames>("MiniGames", c);
            for (int i = 1; i <= 4; i++)
            {
                int game = i;
                Build.Btn("MiniGame" + i + "Button", run.transform, () => run.GoToMiniGame(game));
            }
            c.gameObject.AddComponent<MiniGameselect>();
            RetryBtn("BackButton", c, r => r.BackToHome);
            Transition(c);
        }

        /// <summary>Obstacles: tap left or right to change lanes; obstacles fall from the spawner to the destroyer below.</summary>
        public static void MiniGame_1()
        {
            Persistent();
            Build.MainCamera();
            Transform c = MiniGameCanvas().transform;
            Build.Obj<SpriteRenderer>("Road").sprite = Build.Art("road");

            ObstacleSpawner s = Build.Obj<ObstacleSpawner>("ObstacleSpawner");
            s.transform.localPosition = new Vector3(0, 6, 0);
            s.gameSpeed = 5f;
            s.spawningTime = 1.2f;
            Transform pool = Build.Obj("Obstacles").transform;
            s.obstaclePool = new GameObject[6];
            for (int i = 0; i < s.obstaclePool.Length; i++)
            {
                GameObject o = WorldObject("Obstacle" + i, pool, "obstacle", new Vector2(1, 1));
                o.AddComponent<ObstacleScript>();
                o.SetActive(false);
                s.obstaclePool[i] = o;
            }

            GameObject player = WorldObject("Player", null, "player", new Vector2(1, 1));
            player.tag = "Player";
            player.transform.localPosition = new Vector3(0, -3, 0);
            Game1CharacterControls controls = player.AddComponent<Game1CharacterControls>();
            controls.leftPosition = new Vector3(-1.4f, -3, 0);
            controls.rightPosition = new Vector3(1.4f, -3, 0);

            GameObject destroyer = WorldObject("ObstacleDestroyer", null, null, new Vector2(8, 1));
            destroyer.tag = "ObstacleDestroyer";
            destroyer.transform.localPosition = new Vector3(0, -6, 0);

            s.pointsText = Build.Txt("Points", c, "0");
            s.tapToStartText = Build.Txt("TapToStart", c, "Tap to start").gameObject;
            s.buttons = new[]
            {
                RetryBtn("RetryButton", c, r => r.RestartLevel, false).gameObject,
                RetryBtn("BackButton", c, r => r.BackToMiniGamesSelect, false).gameObject
            };
            Transition(c);
        }

        /// <summary>Memory cards: twenty world cards in a 4 x 5 grid, ten pairs drawn from twelve pictures.</summary>
        public static void MiniGame_2()
        {
            Persistent();
            Build.MainCamera();
            MenuManager menu = MiniGameCanvas();
            Transform c = menu.transform;
            Build.Img("Background", c, "memoryBackground");

            MemoryGameManager m = Build.Obj<MemoryGameManager>("MemoryGameManager");
            m.size = 20;
            m.menuManager = menu.gameObject;
            m.cardBacks = Build.Arts("cardBack", 3);
            m.listOfAllSprites = new List<Sprite>(Build.Arts("cardImage", 12));
            m.selectedSprites = new List<Sprite>();
            Transform cards = Build.Obj("Cards").transform;
            m.cards = new CardScript[20];
            for (int i = 0; i < 20; i++)
            {
                GameObject card = WorldObject("Card" + i, cards, null, new Vector2(1.1f, 1.4f));
                card.transform.localPosition = new Vector3(-1.8f + 1.2f * (i % 4), 3.2f - 1.6f * (i / 4), 0);
                Animator anim = card.AddComponent<Animator>();
                anim.AddClip("TurnFront", 0.3f).AddEvent(0.15f, "TurnToImage");
                anim.AddClip("TurnBack", 0.3f).AddEvent(0.15f, "TurnToBack");
                anim.AddClip("DoneAnimation", 0.4f).AddEvent(0.4f, "Paired");
                m.cards[i] = card.AddComponent<CardScript>();
            }

            m.settingsPopup = SettingsPanel(c, () => { m.UnpauseGame(); menu.ClosePopUpMenu(m.settingsPopup); });
            Build.Btn("PauseButton", c, () => { m.PauseGame(); menu.ShowPopUpMenu(m.settingsPopup); });
            m.finishedGamePanel = FinishPanel(c, out m.finishMessage);
            Transition(c);
        }

        /// <summary>Undressing: cats in the level's layout, a tap takes one item off, the last tap removes the cat.</summary>
        public static void MiniGame_4()
        {
            Persistent();
            Build.MainCamera();
            MenuManager menu = MiniGameCanvas();
            Transform c = menu.transform;
            Build.Img("Background", c, "undressingBackground");

            Timer timer = Build.Txt("Timer", Build.Img("TimerHolder", c, "timerHolder").transform).gameObject.AddComponent<Timer>();
            UndressingGameManager m = Build.Obj<UndressingGameManager>("UndressingGameManager", c);
            m.menuManager = menu.gameObject;
            m.timer = timer;
            m.pointsText = Build.Txt("Points", Build.Img("ScoreHolder", c, "scoreHolder").transform, "0");
            m.gameCharacters = Build.Obj("GameCharacters", c);
            m.cats = new[] { Cat("Cat") };
            // Layout n places the cats of level n + 1 (level 1 places its two in code); 2 to 6 cats a level.
            Transform layouts = Build.Obj("Layouts", c, false).transform;
            m.layouts = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                m.layouts[i] = Build.Obj("Layout" + (i + 1), layouts);
                int count = Mathf.Min(i + 1, 6);
                for (int k = 0; k < count; k++)
                    Build.Obj("Place" + k, m.layouts[i].transform).transform.localPosition = new Vector3(-250 + 500 * (k % 2), 300 - 250 * (k / 2), 0);
            }

            GameObject puff = Build.Obj("SmokePuff");
            Animation puffAnim = Build.Img("Puff", puff.transform, "smokePuff").gameObject.AddComponent<Animation>();
            puffAnim.clip = "Puff";
            puffAnim.AddClip("Puff", 0.5f).AddEvent(0.5f, "DestroyPuff");
            puffAnim.gameObject.AddComponent<PuffDestroyer>();
            m.smokePuff = Build.Prefab(puff);

            Build.Img("HandAnimationHolder", c, "hand").gameObject.AddComponent<Animator>().AddClip("HandFade", 0.5f);
            m.countDownHolder = Build.Obj("CountDownHolder", c);
            Build.Txt("CountDown", m.countDownHolder.transform, "3 2 1");

            Button pause = Build.Btn("PauseButton", c);
            PauseButtonSettings pauseSettings = pause.gameObject.AddComponent<PauseButtonSettings>();
            m.pauseButton = pause.gameObject;
            m.settingsPanel = SettingsPanel(c, () => { menu.ClosePopUpMenu(m.settingsPanel); pauseSettings.UnpauseGame(); });
            pause.onClick.AddListener(() => { pauseSettings.PauseGame(); menu.ShowPopUpMenu(m.settingsPanel); });
            m.finishedGamePanel = FinishPanel(c, out m.finishMessage);
            m.score = Build.Txt("Score", m.finishedGamePanel.transform);
            Transition(c);
        }

        // ----- parts the mini-game scenes share -----

        static MenuManager MiniGameCanvas()
        {
            GameObject c = Build.Obj("Canvas");
            c.AddComponent<Canvas>();
            return c.AddComponent<MenuManager>();
        }

        /// <summary>The fade that RunMiniGames, RetryButton and PlayAMiniGameButton play before a load.</summary>
        static void Transition(Transform canvas)
        {
            TransitionControler t = Build.Obj<TransitionControler>("TransitionControler", canvas);
            t.transitionImage = Build.Img("TransitionImage", canvas, "black", false).gameObject;
            t.transitionImage.AddComponent<Animator>().AddClip("FadeToBlack", 0.5f);
            t.whiteTransitionImage = Build.Img("WhiteTransitionImage", canvas, "white", false).gameObject;
            t.whiteTransitionImage.AddComponent<Animator>().AddClip("FadeToWhiteAndBack", 1f);
        }

        /// <summary>A button with its own RetryButton, whose method it calls.</summary>
        static Button RetryBtn(string name, Transform parent, System.Func<RetryButton, UnityAction> call, bool active = true)
        {
            Button b = Build.Btn(name, parent, null, active);
            b.onClick.AddListener(call(b.gameObject.AddComponent<RetryButton>()));
            return b;
        }

        /// <summary>A world object hit through Camera.main: sprite and a 2D trigger collider.</summary>
        static GameObject WorldObject(string name, Transform parent, string sprite, Vector2 size)
        {
            GameObject g = Build.Obj(name, parent);
            g.AddComponent<SpriteRenderer>().sprite = sprite == null ? null : Build.Art(sprite);
            BoxCollider2D box = g.AddComponent<BoxCollider2D>();
            box.size = size;
            box.isTrigger = true;
            return g;
        }

        /// <summary>The pause/settings popup: music and sound toggles, resume, restart and back to where the game came from.</summary>
        static GameObject SettingsPanel(Transform canvas, UnityAction resume)
        {
            GameObject p = Build.Popup("SettingsPopup", canvas);
            SoundSettings s = p.AddComponent<SoundSettings>();
            s.musicOnSprite = Build.Art("musicOn"); s.musicOffSprite = Build.Art("musicOff");
            s.soundOnSprite = Build.Art("soundOn"); s.soundOffSprite = Build.Art("soundOff");
            s.musicButton = Build.Btn("MusicButton", p.transform, s.ToggleMusic).GetComponent<Image>();
            s.soundButton = Build.Btn("SoundButton", p.transform, s.ToggleSound).GetComponent<Image>();
            Build.Btn("ResumeButton", p.transform, resume);
            RetryBtn("RetryButton", p.transform, r => r.RestartLevel);
            RetryBtn("HomeButton", p.transform, r => r.BackToMiniGamesSelect);
            return p;
        }

        /// <summary>The end-of-game popup: message, play again and back.</summary>
        static GameObject FinishPanel(Transform canvas, out Text message)
        {
            GameObject p = Build.Popup("FinishedGamePanel", canvas);
            message = Build.Txt("FinishMessage", p.transform);
            RetryBtn("RetryButton", p.transform, r => r.RestartLevel);
            RetryBtn("HomeButton", p.transform, r => r.BackToMiniGamesSelect);
            return p;
        }

        /// <summary>The undressing game's cat prefab: a Character with all its parts, a Button that calls CharacterClicked.</summary>
        static GameObject Cat(string name)
        {
            GameObject cat = CharacterParts(name, null).gameObject;
            cat.transform.Find("Body/Colliders").gameObject.SetActive(false);
            CharacterMiniGame4 game = cat.AddComponent<CharacterMiniGame4>();
            cat.AddComponent<Animator>().AddClip("CharacterClicked", 0.3f);
            cat.AddComponent<Button>().onClick.AddListener(game.CharacterClicked);
            return Build.Prefab(cat);
        }
    }
}
