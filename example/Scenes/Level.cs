using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    // The dress-up level: the mission screen, the category bar and its items with their locks, the characters, vacuum and
    // shower, the finish panel (save), pause, the video and shop popups, the tutorial and the hints.
    public static partial class Scenes
    {
        /// <summary>An item holder of the category bar: the name ClothesManager.Awake switches on, the catalogue, the item type.</summary>
        static readonly (string holder, string art, int type)[] levelItemHolders =
        {
            ("Hat", "hat", 1), ("Hair", "hair", 20), ("Glasses", "glasses", 2), ("TShirt", "tShirt", 3), ("Shirt", "shirt", 4),
            ("Blouse", "blouse", 5), ("Dress", "dress", 8), ("Vestcoat", "vestcoat", 6), ("Jacket", "jacket", 7), ("Pants", "pants", 9),
            ("Skirt", "skirt", 10), ("Shoes", "shoes", 11), ("Jewelry", "jewels", 12), ("Blush", "blush", 21), ("Lipstick", "lipstick", 22),
            ("Eyebrows", "eyebrows", 23), ("Eyelashes", "eyelashes", 24), ("Mascara", "mascara", 25), ("Eyes", "eyes", 26),
        };

        /// <summary>The category buttons of the root, in the order of ClothesManager.categoriesGameobjects, then make-up.</summary>
        static readonly (string button, string[] holders)[] levelRootCategories =
        {
            ("HairCategory", new[] { "Hair" }), ("GlassesCategory", new[] { "Glasses" }), ("HatCategory", new[] { "Hat" }),
            ("Body1Category", new[] { "TShirt", "Shirt", "Blouse" }), ("Body2Category", new[] { "Vestcoat", "Jacket" }),
            ("DressCategory", new[] { "Dress" }), ("PantsCategory", new[] { "Pants" }), ("SkirtCategory", new[] { "Skirt" }),
            ("ShoesCategory", new[] { "Shoes" }), ("JewelCategory", new[] { "Jewelry" }),
            ("MakeUpCategory", new[] { "Blush", "Lipstick", "Eyebrows", "Eyelashes", "Mascara", "Eyes" }),
        };

        /// <summary>The claimed-by-day and won-in-a-mini-game items (ClothesManager hides the ones not earned yet).</summary>
        static readonly string[] levelDailyRewards = { "hat5", "glasses5", "dress5", "shoes5", "jewels5" };
        static readonly string[] levelMiniGameRewards = { "shirt5", "skirt5", "hair5", "pants5" };

        /// <summary>Where each collider sits on a character (local units of the character, whose scale is 0.5 of 0.01).</summary>
        static readonly Dictionary<string, Vector2> levelColliderPlaces = new Dictionary<string, Vector2>
        {
            { "Hat", new Vector2(0, 700) }, { "Glasses", new Vector2(0, 520) }, { "Jewel", new Vector2(0, 330) },
            { "Shirt", new Vector2(-150, 150) }, { "Vestcoat", new Vector2(150, 150) }, { "Dress", new Vector2(0, -50) },
            { "Skirt", new Vector2(-150, -250) }, { "Pants", new Vector2(150, -250) }, { "Shoes", new Vector2(0, -650) },
            { "Hair", new Vector2(0, 760) }, { "EyeBrowLeft", new Vector2(-120, 580) }, { "LashLeft", new Vector2(120, 580) },
            { "EyeLeft", new Vector2(-120, 470) }, { "Blush", new Vector2(120, 470) }, { "Lipstick", new Vector2(0, 380) },
        };

        /// <summary>What the parts of the Level builder hand each other.</summary>
        sealed class LevelScene
        {
            public ClothesManager cm;
            public MenuManager menu;
            public Transform canvas;
            public GameObject missionPanel, dressUpPanel, finishPanel, pausePanel, shopPopup, videoPopup, videoUnavailable;
            public GameObject thinkingCharacter, pauseButton, finishButton, saveButton, backButton, resumeButton;
            public HomeButton home;
            public PlayMission play;
            public readonly Dictionary<string, CategoryItem> items = new Dictionary<string, CategoryItem>();
            public readonly Dictionary<string, CategoryItem> categories = new Dictionary<string, CategoryItem>();
            public LevelShots shots;
        }

        /// <summary>The screenshot and camera-shot panels.</summary>
        sealed class LevelShots
        {
            public GameObject screenShotPanel, cameraShotPanel, screenShotPopup, screenShotButton, cameraShotButton;
            public GameObject takeScreenShotButton, takeCameraShotButton, screenShotBackButton, cameraShotBackButton, switchCameraButton;
        }

        public static void Level()
        {
            Persistent();
            // The main camera looks at the characters: it starts on the mission side (x 0) and PlayMission moves it to x 200.
            Camera camera = Build.MainCamera();
            camera.gameObject.AddComponent<PinchToZoom>().orthoZoomSpeed = 0.002f;
            // ClothesManager wakes first: its Awake gathers the (still active) items before the holders lay out and hide.
            LevelScene s = new LevelScene { cm = Build.Obj<ClothesManager>("ClothesManager") };
            s.cm.characterCamera = camera.gameObject;

            s.menu = Build.Obj<MenuManager>("Canvas");
            s.menu.gameObject.AddComponent<Canvas>();
            s.menu.gameObject.AddComponent<CanvasScaler>();
            s.canvas = s.menu.transform;
            s.cm.menuManager = s.menu.gameObject;

            LevelMissionPanel(s);
            LevelDressUpPanel(s);
            LevelCategoryBar(s);
            LevelCharacters(s);
            LevelVacuumAndCloth(s, camera);
            LevelFinishPanel(s);
            s.shots = LevelShotPanels(s);
            LevelPausePopup(s);
            LevelPopups(s);
            LevelTutorialAndHints(s);
        }

        // ----- mission screen -----

        /// <summary>The first menu: the thinking character wearing the mission, Play mission and the change-character button.</summary>
        static void LevelMissionPanel(LevelScene s)
        {
            s.missionPanel = Build.Popup("MissionPanel", s.canvas, true);
            s.menu.currentMenu = s.missionPanel.GetComponent<Menu>();
            s.thinkingCharacter = Build.Img("ThinkingCharacter", s.missionPanel.transform, "thinkingBubble").gameObject;
            s.cm.missionCharacters = new GameObject[6];
            s.cm.nakedMissionCharacters = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                s.cm.missionCharacters[i] = LevelCharacter("MissionCharacter" + i, s.thinkingCharacter.transform).gameObject;
                s.cm.nakedMissionCharacters[i] = LevelCharacter("NakedMissionCharacter" + i, s.missionPanel.transform).gameObject;
            }

            Animator holder = Build.Obj<Animator>("PlayMissionButtonAnimationHolder", s.missionPanel.transform);
            holder.transform.localPosition = new Vector3(0, -700, 0);
            PlayMission play = s.play = LevelButton("PlayContinueMissionButton", holder.transform).gameObject.AddComponent<PlayMission>();
            play.GetComponent<Button>().onClick.AddListener(play.PlayMissionClicked);

            // The back key on this screen does the same (BackToChangeCharacter.Update).
            BackToChangeCharacter change = LevelButton("ChangeCharacterButton", s.missionPanel.transform).gameObject.AddComponent<BackToChangeCharacter>();
            change.GetComponent<Button>().onClick.AddListener(change.OnClick);

            // The curtain between scenes: departs when the level has loaded, arrives before leaving it.
            Animator loading = Build.Obj<Animator>("LoadingAnimationHolder", s.canvas);
            loading.gameObject.AddComponent<LoadingScreenEvents>();
            Build.Img("LoadingImage", loading.transform, "loading");
            loading.AddClip("LoadingGameplayArriving", 0.5f);
            loading.AddClip("LoadingGameplayDeparting", 0.8f).AddEvent(0f, "PlayDepartingSound").AddEvent(0.8f, "SetObjectInactive");
            s.cm.loadingAnimationHolder = loading.gameObject;

            TransitionControler transition = Build.Obj<TransitionControler>("TransitionControler", s.canvas);
            transition.transitionImage = Build.Img("BlackTransition", transition.transform, "black", false).gameObject;
            transition.transitionImage.AddComponent<Animator>().AddClip("FadeToBlack", 0.5f);
            transition.whiteTransitionImage = Build.Img("WhiteTransition", transition.transform, "white", false).gameObject;
            transition.whiteTransitionImage.AddComponent<Animator>().AddClip("FadeToWhiteAndBack", 0.5f);
        }

        // ----- dress-up screen -----

        /// <summary>
        /// The dress-up menu: progress bar, back and arrows of the category bar, vacuum, shower, finish, pause, reset and the
        /// background arrows. It is active when the scene wakes (ClothesManager counts only active items) and its animator's
        /// default state "Closed" puts it away on the first frame (Menu.ResetObject), until PlayMission shows it.
        /// </summary>
        static void LevelDressUpPanel(LevelScene s)
        {
            GameObject panel = s.play.dressUpMenu = s.dressUpPanel = Build.Popup("DressUpPanel", s.canvas, true);
            panel.GetComponent<Animator>().AddClip("Closed", 0f).AddEvent(0f, "ResetObject");
            panel.GetComponent<Animator>().Play("Closed");
            panel.AddComponent<PauseBackButton>();
            s.cm.categoryItemSelectPanel = panel;
            s.cm.spacing = 20;
            s.cm.itemSize = 100;

            Image frame = Build.Img("ProgressBar", panel.transform, "progressBarFrame");
            frame.gameObject.AddComponent<Animator>().AddClip("ProgressBarFull", 1f);
            s.cm.progressBar = Build.Img("ProgressBarFill", frame.transform, "progressBarFill");

            BackToPreviousCategory back = LevelButton("BackButton", panel.transform, false).gameObject.AddComponent<BackToPreviousCategory>();
            back.GetComponent<Button>().onClick.AddListener(back.OnCLick);
            s.backButton = s.cm.backToPreviousCategoryButton = back.gameObject;
            s.cm.leftArrow = Build.Img("LeftArrow", panel.transform, "arrowLeft");
            s.cm.rightArrow = Build.Img("RightArrow", panel.transform, "arrowRight");

            FinishButton finish = LevelButton("FinishButton", panel.transform, false).gameObject.AddComponent<FinishButton>();
            s.finishButton = s.cm.finishButton = finish.gameObject;
            Button pause = LevelButton("PauseButton", panel.transform);
            Build.Img("PauseIcon", pause.transform, "pauseIcon");
            s.pauseButton = s.cm.pauseButton = pause.gameObject;
            GameObject gray = Build.Img("GrayImage", panel.transform, "gray", false).gameObject;

            VacumScript Tool(string name, bool active)
            {
                VacumScript tool = LevelButton(name, panel.transform, active).gameObject.AddComponent<VacumScript>();
                Build.Img("Icon", tool.transform);
                tool.GetComponent<Button>().onClick.AddListener(tool.ToggleVacumeButtonPressed);
                tool.vacumeOn = Build.Art("vacuumOn"); tool.vacumeOff = Build.Art("vacuumOff");
                tool.showerOn = Build.Art("showerOn"); tool.showerOff = Build.Art("showerOff");
                tool.grayImageForDisablingItemClick = gray;
                tool.backButton = back.gameObject;
                tool.finishButton = finish.gameObject;
                tool.pauseButton = pause.gameObject;
                tool.pauseIcon = pause.transform.GetChild(0).gameObject;
                return tool;
            }
            s.cm.vacumeButton = Tool("VacumButton", true).gameObject;
            s.cm.showerButton = Tool("ShowerButton", false).gameObject;

            ResetClothes reset = LevelButton("ResetButton", panel.transform).gameObject.AddComponent<ResetClothes>();
            reset.GetComponent<Button>().onClick.AddListener(reset.OnClick);
            BackgroundChange backgrounds = Build.Obj<BackgroundChange>("BackgroundButtons", panel.transform);
            LevelButton("BackgroundLeft", backgrounds.transform, true, backgrounds.LeftBackgroundChange);
            LevelButton("BackgroundRight", backgrounds.transform, true, backgrounds.RightBackgroundChange);
        }

        /// <summary>
        /// The category bar: a scroll rect whose children are the holders. The root holds the ten mission categories (the
        /// order of categoriesGameobjects: hair, glasses, hat, body 1, body 2, dress, pants, skirt, shoes, jewel) and make-up;
        /// body 1, body 2 and make-up open sub-menus; every other button opens an item holder named as ClothesManager switches.
        /// </summary>
        static void LevelCategoryBar(LevelScene s)
        {
            ClothesManager cm = s.cm;
            cm.head = new List<CategoryItem>(); cm.glasses = new List<CategoryItem>(); cm.body1 = new List<CategoryItem>();
            cm.body2 = new List<CategoryItem>(); cm.legs = new List<CategoryItem>(); cm.feet = new List<CategoryItem>();
            cm.jewelry = new List<CategoryItem>(); cm.blush = new List<CategoryItem>(); cm.lipstick = new List<CategoryItem>();
            cm.eyebrows = new List<CategoryItem>(); cm.eyelashes = new List<CategoryItem>(); cm.mascara = new List<CategoryItem>();
            cm.eyes = new List<CategoryItem>();

            cm.iconsMask = Build.Img("IconsMask", s.dressUpPanel.transform, "iconsMask").gameObject;
            cm.iconsMask.transform.localPosition = new Vector3(0, -800, 0);
            ScrollRect scroll = cm.scrollRectObject = Build.Obj<ScrollRect>("CategoryScroll", cm.iconsMask.transform);
            ((RectTransform)scroll.transform).sizeDelta = new Vector2(800, 150);

            CategoryHolder Holder(string name, bool isRoot, bool isItemHolder)
            {
                CategoryHolder h = Build.Obj<CategoryHolder>(name, scroll.transform);
                h.holderName = name;
                h.isRoot = isRoot;
                h.isItemHolder = isItemHolder;
                ((RectTransform)h.transform).sizeDelta = new Vector2(100, 150);
                return h;
            }
            CategoryHolder root = Holder("Root", true, false);
            cm.currentCategoryHolderRect = (RectTransform)root.transform;

            int videoIndex = 0;
            Dictionary<string, CategoryHolder> holders = new Dictionary<string, CategoryHolder>();
            foreach (var (holderName, art, type) in levelItemHolders)
            {
                CategoryHolder h = holders[holderName] = Holder(holderName, false, true);
                bool pairs = type == 23 || type == 24 || type == 25 || type == 26;
                Sprite[] catalogue = LevelCatalogue(art);
                int count = pairs || type == 21 ? catalogue.Length / 2 : catalogue.Length;
                for (int i = 0; i < count; i++)
                {
                    Sprite sprite = catalogue[pairs ? 2 * i : i];
                    int lockType = LevelLockType(type, i, count);
                    int lockIndex = lockType == 1 ? (count == MakeUpPairs ? 3 : 2) : lockType == 2 ? videoIndex++ : 0;
                    s.items[sprite.name] = LevelItem(h.transform, sprite, pairs ? catalogue[2 * i + 1] : null, type, lockType, lockIndex);
                }
            }
            cm.defaultEyebrows = s.items["eyebrows0"];
            cm.defaultEyelashes = s.items["eyelashes0"];
            cm.defaultEyes = s.items["eyes0"];
            cm.dailyRewardItems = System.Array.ConvertAll(levelDailyRewards, n => s.items[n]);
            cm.miniGameRewardItems = System.Array.ConvertAll(levelMiniGameRewards, n => s.items[n]);

            // The sub-menus of body 1, body 2 and make-up, then the buttons of the root.
            CategoryHolder SubMenu(string name, string tag, string[] opens)
            {
                CategoryHolder sub = Holder(name, false, false);
                foreach (string holderName in opens) LevelCategory(s, holderName + "Category", sub.transform, tag, holders[holderName].gameObject);
                return sub;
            }
            CategoryHolder body1 = SubMenu("Body1", "DressUp", levelRootCategories[3].holders);
            CategoryHolder body2 = SubMenu("Body2", "DressUp", levelRootCategories[4].holders);
            CategoryHolder makeUp = SubMenu("MakeUp", "MakeUp", levelRootCategories[10].holders);

            cm.categoriesGameobjects = new GameObject[10];
            for (int i = 0; i < levelRootCategories.Length; i++)
            {
                var (button, opens) = levelRootCategories[i];
                GameObject forward = i == 3 ? body1.gameObject : i == 4 ? body2.gameObject : i == 10 ? makeUp.gameObject : holders[opens[0]].gameObject;
                CategoryItem category = LevelCategory(s, button, root.transform, i == 10 ? "MakeUp" : "DressUp", forward);
                if (i < 10) cm.categoriesGameobjects[i] = category.gameObject;
            }
        }

        /// <summary>
        /// The lock of an item. Of the six of a clothing category: two free, one for level 2, one video (its own entry of
        /// lockTypeVideo), one in-app (lockTypeInapp[0]), the last free (a reward item where it is one). Of the four of a
        /// make-up category: the first (the default look of brows, lashes and eyes) and the second free, one video, one
        /// in-app (for blush one for level 3).
        /// </summary>
        // ShopManager's unlock-all leaves lipstick (22) and mascara (25) out, so they have no in-app item.
        static int LevelLockType(int type, int i, int count)
        {
            if (count == MakeUpPairs) return type == 21 && i == 3 ? 1 : type == 25 && i == 3 ? 0 : new[] { 0, 0, 2, 3 }[i];
            return type == 22 && i == 4 ? 0 : new[] { 0, 0, 1, 2, 3, 0 }[i];
        }

        /// <summary>The catalogue's sprites (Build.Art gives the same sprite per name as GlobalVariables holds, which wakes after this).</summary>
        static Sprite[] LevelCatalogue(string art)
        {
            bool pairs = art == "blush" || art == "eyebrows" || art == "eyelashes" || art == "mascara" || art == "eyes";
            return Build.Arts(art, pairs ? MakeUpPairs * 2 : ItemsPerCategory);
        }

        /// <summary>
        /// An item button named after its sprite: Image, a highlight Animator (off until it is part of the mission), the lock
        /// children CheckIfAvailable reads (lock image, icon image, text) and the button calling CategoryItem.OnClick.
        /// </summary>
        static CategoryItem LevelItem(Transform holder, Sprite sprite, Sprite right, int type, int lockType, int lockIndex)
        {
            CategoryItem item = Build.Obj<CategoryItem>(sprite.name, holder);
            item.gameObject.AddComponent<Image>();
            item.categoryItemName = string.Empty;
            item.categoryItemSprite = item.spriteForObject = sprite;
            item.spriteForObject2 = right;
            item.isItem = true;
            item.itemType = type;
            item.itemLockType = lockType;
            item.lockIndex = lockIndex;
            LevelHighlight(item.gameObject);
            Build.Img("Lock", item.transform, "lock");
            Build.Img("LockIcon", item.transform, lockType == 2 ? "videoIcon" : "diamondIcon");
            Build.Txt("LockText", item.transform);
            item.gameObject.AddComponent<Button>().onClick.AddListener(item.OnClick);
            return item;
        }

        /// <summary>A category button: a non-item CategoryItem tagged DressUp or MakeUp that opens forwardHolder.</summary>
        static CategoryItem LevelCategory(LevelScene s, string name, Transform holder, string tag, GameObject forward)
        {
            CategoryItem category = Build.Obj<CategoryItem>(name, holder);
            category.gameObject.AddComponent<Image>();
            category.tag = tag;
            category.categoryItemName = string.Empty;
            category.categoryItemSprite = Build.Art(name);
            category.forwardHolder = forward;
            LevelHighlight(category.gameObject);
            category.gameObject.AddComponent<Button>().onClick.AddListener(category.OnClick);
            s.categories[name] = category;
            return category;
        }

        /// <summary>The pulse of a mission item or category: in its state, but off until the mission switches it on.</summary>
        static void LevelHighlight(GameObject g)
        {
            Animator anim = g.AddComponent<Animator>();
            anim.Play("Highlight");
            anim.enabled = false;
        }

        // ----- characters -----

        /// <summary>
        /// The six characters to dress (world space at x 200, where PlayMission moves the camera: a canvas of scale 0.01 with
        /// the zoom holder whose Animator takes the MakeUp/DressUp triggers), their shadow and the background.
        /// </summary>
        static void LevelCharacters(LevelScene s)
        {
            Transform world = Build.Obj<Canvas>("CharacterCanvas").transform;
            world.localPosition = new Vector3(200, 0, 0);
            world.localScale = new Vector3(0.01f, 0.01f, 1);
            Animator zoom = Build.Obj<Animator>("CharacterZoom", world);
            zoom.AddClip("MakeUp", 0.5f);
            zoom.AddClip("DressUp", 0.5f);
            s.cm.shadowObject = Build.Img("Shadow", zoom.transform, "shadow", false).gameObject;
            GameObject[] six = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                six[i] = LevelCharacter("Character" + i, zoom.transform).gameObject;
                six[i].transform.localScale = new Vector3(0.5f, 0.5f, 1);
                six[i].SetActive(false);
            }
            s.cm.character0 = six[0]; s.cm.character1 = six[1]; s.cm.character2 = six[2];
            s.cm.character3 = six[3]; s.cm.character4 = six[4]; s.cm.character5 = six[5];

            SpriteRenderer background = Build.Obj<SpriteRenderer>("Background");
            background.transform.localPosition = new Vector3(200, 0, 10);
            s.cm.backgroundObjectSprite = background;
            s.cm.backgroundsList = Build.Arts("levelBackground", 4);
        }

        /// <summary>
        /// CharacterParts with what the Level scripts add: each clothing, hair and blush part gets its Animator ("ClothesOn")
        /// and the correct-item marker as child 0; the clothing holders clear their part at the end of "VacuumeIn"
        /// (VacuumMakeupAE); the face, hair and blush holders carry ShowerAnimationEvents and the clips the shower triggers
        /// call it from; the colliders are placed apart and start off (putting an item on turns its collider on).
        /// </summary>
        static Character LevelCharacter(string name, Transform parent)
        {
            Character c = CharacterParts(name, parent);
            GameObject[] clothes = { c.hat, c.glasses, c.shirt, c.vestcoat, c.dress, c.pants, c.skirt, c.shoes, c.jewel };
            foreach (GameObject part in new List<GameObject>(clothes) { c.hair, c.blush })
            {
                if (part.GetComponent<Animator>() == null) part.AddComponent<Animator>().AddClip("ClothesOn", 0.3f, "Idle");
                Build.Img("Correct", part.transform, "correct", false).transform.SetSiblingIndex(0);
            }
            foreach (GameObject part in clothes)
            {
                part.transform.parent.gameObject.AddComponent<VacuumMakeupAE>();
                part.transform.parent.GetComponent<Animator>().AddClip("VacuumeIn", 0.3f, "Idle").AddEvent(0.3f, "SetTransparentImageForClothes");
            }

            Animator face = c.eyebrowLeft.transform.parent.parent.GetComponent<Animator>();
            face.gameObject.AddComponent<ShowerAnimationEvents>();
            void Reset(string trigger, string state, string change, string turnOff)
            {
                face.AddClip(trigger, 0f, state);
                face.AddClip(state, 0.5f, "Idle").AddEvent(0.25f, change).AddEvent(0.5f, turnOff);
            }
            Reset("BrowsToDef", "EyebrowsChangeToDefault", "ChangeEyebrowsToDefault", "TurnOffEyebrowsAnimators");
            Reset("LashesToDef", "EyelashesChangeToDefault", "ChangeEyelashesToDefault", "TurnOffEyelashesAnimators");
            Reset("EyesToDef", "EyeschangeToDefault", "ChangeEyesToDefault", "TurnOffEyesAnimators");
            foreach (GameObject part in new[] { c.hair, c.blush })
            {
                GameObject holder = part.transform.parent.gameObject;
                holder.AddComponent<ShowerAnimationEvents>();
                string state = part == c.hair ? "HairToDefault" : "BlushToDefault";
                holder.GetComponent<Animator>().AddClip(state, 0.5f, "Idle").AddEvent(0.25f, state).AddEvent(0.5f, "TurnInnerAnimatorOff");
            }

            foreach (BoxCollider2D collider in c.transform.GetChild(0).Find("Colliders").GetComponentsInChildren<BoxCollider2D>())
            {
                collider.transform.localPosition = levelColliderPlaces[collider.name];
                collider.size = collider.GetComponent<ClothScript>() == null ? new Vector2(200, 80) : new Vector2(300, 120);
                collider.isTrigger = true;
                collider.enabled = false;
            }
            return c;
        }

        /// <summary>
        /// The vacuum and the cleaning cloth, dragged over the character (VacuumClothDragScript through the character camera).
        /// Their holder at x 200 has scale 0.5, so VacumScript's start positions (y 10.2 and 10.4) are just above the screen
        /// and the drag box (x -7..7, y -8..11) covers it. Each has its trigger at its centre.
        /// </summary>
        static void LevelVacuumAndCloth(LevelScene s, Camera camera)
        {
            Transform holder = Build.Obj("VacuumHolder").transform;
            holder.localPosition = new Vector3(200, 0, 0);
            holder.localScale = new Vector3(0.5f, 0.5f, 1);
            GameObject Tool(string name, string trigger)
            {
                GameObject tool = Build.Obj<SpriteRenderer>(name, holder, false).gameObject;
                tool.GetComponent<SpriteRenderer>().sprite = Build.Art(name);
                tool.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
                tool.AddComponent<VacuumClothDragScript>().characterCamera = camera;
                BoxCollider2D t = Build.Obj<BoxCollider2D>(trigger, tool.transform);
                t.size = new Vector2(0.4f, 0.4f);
                t.isTrigger = true;
                foreach (VacumScript v in new[] { s.cm.vacumeButton.GetComponent<VacumScript>(), s.cm.showerButton.GetComponent<VacumScript>() })
                    if (name == "Vacuum") v.vacuum = tool; else v.cleaningCloth = tool;
                return tool;
            }
            Tool("Vacuum", "VacuumTrigger");
            Tool("CleaningCloth", "ClothTrigger");
        }

        // ----- finish, shots, pause, popups -----

        /// <summary>The finish panel: save (SaveButton) and back to dress-up (FinishButton.backFromFinishButton).</summary>
        static void LevelFinishPanel(LevelScene s)
        {
            s.finishPanel = s.cm.levelFinishPanel = Build.Popup("LevelFinishPanel", s.canvas);
            SaveButton save = LevelButton("SaveButton", s.finishPanel.transform).gameObject.AddComponent<SaveButton>();
            save.GetComponent<Button>().onClick.AddListener(save.SaveGame);
            s.saveButton = save.gameObject;
            Button backFromFinish = LevelButton("BackFromFinishButton", s.finishPanel.transform, true, () => s.menu.ShowMenu(s.dressUpPanel));
            FinishButton finish = s.finishButton.GetComponent<FinishButton>();
            finish.backFromFinishButton = backFromFinish.gameObject;
            finish.GetComponent<Button>().onClick.AddListener(finish.FinishButtonPressed);
            finish.GetComponent<Button>().onClick.AddListener(() => s.menu.ShowMenu(s.finishPanel));
        }

        /// <summary>
        /// Screenshot and camera shot, from the two buttons of the finish panel (GoToTakeScreenShot, GoToCameraShotPanel).
        /// One TakeScreenShotAndSave on the Canvas (always active, so the native permission reply reaches it) takes the shot
        /// of either panel, hiding their buttons, and shows it in "CameraScreenShotPopup": save (copy to the gallery folder,
        /// then "PictureSaved"), delete, close. The camera panel has the webcam image (CameraRender, behind the buttons) and
        /// the camera switch. Both back buttons (GoToDressUpFromScreenShot, also on Escape) return to the finish panel,
        /// the camera one stopping the webcam. The characters are dragged through the main camera (CharacterDrag).
        /// </summary>
        static LevelShots LevelShotPanels(LevelScene s)
        {
            LevelShots shots = new LevelShots();
            TakeScreenShotAndSave shot = s.canvas.gameObject.AddComponent<TakeScreenShotAndSave>();
            shot.directoryName = "DressUp";
            shot.menuManager = s.menu;

            shots.screenShotPanel = Build.Popup("TakeScreenShotPanel", s.canvas);
            shots.takeScreenShotButton = LevelButton("TakeScreenShotButton", shots.screenShotPanel.transform, true, shot.TakeShot).gameObject;
            shots.screenShotBackButton = s.cm.screenShotBackButton = LevelButton("ScreenShotBackButton", shots.screenShotPanel.transform).gameObject;

            shots.cameraShotPanel = Build.Popup("CameraShotPanel", s.canvas);
            CameraRender render = Build.Obj<RawImage>("WebCamImage", shots.cameraShotPanel.transform).gameObject.AddComponent<CameraRender>();
            render.shotImage = render.GetComponent<RawImage>();
            shots.takeCameraShotButton = LevelButton("TakeCameraShotButton", shots.cameraShotPanel.transform, true, shot.TakeShot).gameObject;
            shots.switchCameraButton = s.cm.switchCameraButton = render.switchCameraButton =
                LevelButton("SwitchCameraButton", shots.cameraShotPanel.transform, true, render.SwitchCamera).gameObject;
            shots.cameraShotBackButton = s.cm.cameraShotBackButton = LevelButton("BackToDressing", shots.cameraShotPanel.transform).gameObject;
            shot.buttons = new[] { shots.takeScreenShotButton, shots.screenShotBackButton, shots.takeCameraShotButton, shots.switchCameraButton, shots.cameraShotBackButton };

            GoToTakeScreenShot toScreenShot = LevelButton("GoToScreenShotButton", s.finishPanel.transform).gameObject.AddComponent<GoToTakeScreenShot>();
            toScreenShot.menuManager = s.menu;
            toScreenShot.menu = shots.screenShotPanel;
            toScreenShot.levelFinishedPanel = s.finishPanel;
            toScreenShot.categoryItemSelectPanel = s.dressUpPanel;
            toScreenShot.GetComponent<Button>().onClick.AddListener(toScreenShot.GoToTakeScreenShotClick);
            shots.screenShotButton = toScreenShot.gameObject;
            GoToCameraShotPanel toCamera = LevelButton("GoToCameraShotButton", s.finishPanel.transform).gameObject.AddComponent<GoToCameraShotPanel>();
            toCamera.menuManager = s.menu;
            toCamera.menu = shots.cameraShotPanel;
            toCamera.cameraRender = render;
            toCamera.GetComponent<Button>().onClick.AddListener(toCamera.GoToCameraShotClick);
            shots.cameraShotButton = toCamera.gameObject;
            foreach (GameObject back in new[] { shots.screenShotBackButton, shots.cameraShotBackButton })
            {
                GoToDressUpFromScreenShot toDressUp = back.AddComponent<GoToDressUpFromScreenShot>();
                toDressUp.menuManager = s.menu;
                toDressUp.menu = s.finishPanel;
                toDressUp.cameraRender = back == shots.cameraShotBackButton ? render : null;
                back.GetComponent<Button>().onClick.AddListener(toDressUp.GoToDressupClick);
                back.AddComponent<BackToDressupEscape>();
            }

            // PictureSaved updates after the popup: CloseSavePicture still sees it open on the Escape that closes it.
            GameObject popup = shots.screenShotPopup = shot.CameraScreenshotPopUp = Build.Popup("CameraScreenShotPopup", s.canvas);
            popup.AddComponent<CloseSavePicture>();
            shot.screenShotImage = Build.Img("ScreenShotImage", popup.transform);
            GameObject saved = Build.Popup("PictureSaved", s.canvas);
            saved.AddComponent<ClosePictureSavedVideoUnavailable>();
            Build.Txt("PictureSavedText", saved.transform, "Picture saved");
            LevelButton("ClosePictureSaved", saved.transform, true, () => s.menu.ClosePopUpMenu(saved));
            LevelButton("SavePictureButton", popup.transform, true, shot.SaveScreenShot, () => s.menu.ShowPopUpMenu(saved));
            LevelButton("DeletePictureButton", popup.transform, true, shot.DeleteScreenShot, () => s.menu.ClosePopUpMenu(popup));
            LevelButton("ClosePictureButton", popup.transform, true, () => s.menu.ClosePopUpMenu(popup));

            foreach (GameObject character in new[] { s.cm.character0, s.cm.character1, s.cm.character2, s.cm.character3, s.cm.character4, s.cm.character5 })
                character.AddComponent<CharacterDrag>().dragControlCamera = s.cm.characterCamera;
            return shots;
        }

        /// <summary>
        /// Pause: the sound toggles (SoundSettings), the mission's outfit on the pause character (HomeButton: shown a second
        /// after the pause button opens the panel, hidden on resume), resume (also the back key, ClosePauseEscape) and home,
        /// which asks in the lose-progress popup before going back to character select (BackToChangeCharacter).
        /// </summary>
        static void LevelPausePopup(LevelScene s)
        {
            GameObject pause = s.pausePanel = s.cm.pausePanel = Build.Popup("PausePopup", s.canvas);
            SoundSettings sound = pause.AddComponent<SoundSettings>();
            sound.musicOnSprite = Build.Art("musicOn"); sound.musicOffSprite = Build.Art("musicOff");
            sound.soundOnSprite = Build.Art("soundOn"); sound.soundOffSprite = Build.Art("soundOff");
            sound.musicButton = LevelButton("MusicButton", pause.transform, true, sound.ToggleMusic).GetComponent<Image>();
            sound.soundButton = LevelButton("SoundButton", pause.transform, true, sound.ToggleSound).GetComponent<Image>();
            FacebookNativeAd ad = Build.Obj<FacebookNativeAd>("NativeAd", pause.transform);
            ad.tag = "NativeAd";
            s.menu.mainNativeAd = ad;

            Transform pauseCharacters = Build.Obj("PauseCharacters", pause.transform).transform;
            s.cm.missionCharactersPause = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                s.cm.missionCharactersPause[i] = LevelCharacter("PauseCharacter" + i, pauseCharacters).gameObject;
                s.cm.missionCharactersPause[i].SetActive(false);
            }

            GameObject lose = Build.Popup("LoseProgressPopUp", s.canvas);
            BackToChangeCharacter leave = LevelButton("YesButton", lose.transform).gameObject.AddComponent<BackToChangeCharacter>();
            leave.GetComponent<Button>().onClick.AddListener(leave.OnClick);
            LevelButton("NoButton", lose.transform, true, () => s.menu.ClosePopUpMenu(lose));

            s.home = LevelButton("HomeButton", pause.transform, true, () => s.menu.ShowPopUpMenu(lose)).gameObject.AddComponent<HomeButton>();
            Button resume = LevelButton("ResumeButton", pause.transform, true, () => s.menu.ClosePopUpMenu(pause), s.home.CharacterDissapear);
            resume.gameObject.AddComponent<ClosePauseEscape>();
            s.resumeButton = resume.gameObject;
            s.pauseButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                s.menu.ShowPopUpMenu(pause);
                sound.InitialiseSoundSettings();
                s.menu.mainNativeAd.LoadAdWithDelay(0.5f);
                s.home.CharacterAppear();
            });
        }

        /// <summary>The video reward popup (WatchVideoButton), the video-unavailable popup, the shop and the in-house banner.</summary>
        static void LevelPopups(LevelScene s)
        {
            s.videoPopup = s.cm.videoRewardPopUp = Build.Popup("WatchVideoPopUp", s.canvas);
            s.videoPopup.AddComponent<VideoRewardEscape>();
            s.cm.videoRewardImage = Build.Img("VideoRewardImage", s.videoPopup.transform);
            WatchVideoButton watch = LevelButton("WatchVideoButton", s.videoPopup.transform).gameObject.AddComponent<WatchVideoButton>();
            watch.GetComponent<Button>().onClick.AddListener(watch.WatchVideoButtonClick);
            watch.GetComponent<Button>().onClick.AddListener(() => s.menu.ClosePopUpMenu(s.videoPopup));
            LevelButton("CloseWatchVideo", s.videoPopup.transform, true, () => s.menu.ClosePopUpMenu(s.videoPopup));

            s.videoUnavailable = s.cm.videoNotAvailablePopup = Build.Popup("VideoUnavailable", s.canvas);
            s.videoUnavailable.AddComponent<ClosePictureSavedVideoUnavailable>();
            LevelButton("CloseVideoUnavailable", s.videoUnavailable.transform, true, () => s.menu.ClosePopUpMenu(s.videoUnavailable));

            s.shopPopup = s.cm.shopPopup = ShopPopup(s.canvas);

            GameObject banner = Build.Obj<ZenvirixBanner>("ZenvirixBanner", s.canvas).gameObject;
            Build.Img("Banner", banner.transform, "zenvirixBanner", false);
        }

        /// <summary>
        /// First play: the tutorial hand's button walks the real buttons (Play mission, the dress category, a dress, back,
        /// vacuum on, the drag until the dress is off, vacuum off, pause, resume). Afterwards the hints point at the next
        /// button after a pause ("ShowHintHolder", HintShowerControler).
        /// </summary>
        static void LevelTutorialAndHints(LevelScene s)
        {
            Animator holder = Build.Obj<Animator>("TutorialHolder", s.canvas);
            holder.AddClip("TutorialDraggingAnimation", 1f);
            holder.AddClip("TutorialIdle", 1f);
            holder.AddClip("TutorialDeparting", 1f);
            Build.Img("TutorialHand", holder.transform, "hand");
            TutorialControler tutorial = LevelButton("TutorialButton", holder.transform).gameObject.AddComponent<TutorialControler>();
            tutorial.GetComponent<Button>().onClick.AddListener(tutorial.TutorialButtonClicked);
            tutorial.buttons = new[] { s.categories["DressCategory"].gameObject, s.items["dress0"].gameObject, s.backButton, s.cm.vacumeButton, s.pauseButton, s.resumeButton };
            tutorial.pausePanel = s.pausePanel;
            s.cm.tutorialHolder = holder.gameObject;

            HintShowerControler hints = Build.Obj<HintShowerControler>("ShowHintHolder", s.canvas);
            Animator hand = Build.Obj<Animator>("HintHand", hints.transform, false);
            hand.AddClip("HandClickHint", 1f);
            hints.handImage = Build.Img("HintHandImage", hand.transform, "hand");
            hints.handImage.gameObject.AddComponent<Canvas>();
            hints.invokeDelay = 4f;
            hints.rootCanvas = s.canvas.gameObject;
            hints.missionPanel = s.missionPanel;
            hints.dressUpPanel = s.dressUpPanel;
            hints.levelFinishedPanel = s.finishPanel;
            hints.pausePanel = s.pausePanel;
            hints.shopPanel = s.shopPopup;
            hints.videoGameRewardPanel = s.videoPopup;
            hints.videoUnavailablePanel = s.videoUnavailable;
            hints.thinkingCharacter = s.thinkingCharacter;
            hints.saveButton = s.saveButton;
            hints.pauseButton = s.pauseButton;
            hints.finishButton = s.finishButton;
            hints.takeScreenshotPanel = s.shots.screenShotPanel;
            hints.takeCameraShotPanel = s.shots.cameraShotPanel;
            hints.cameraScreenShotImagePanel = s.shots.screenShotPopup;
            hints.takeScreenshotButton = s.shots.takeScreenShotButton;
            hints.takeCameraShotButton = s.shots.takeCameraShotButton;
        }

        /// <summary>A Level button (Image and Button) with its actions.</summary>
        static Button LevelButton(string name, Transform parent, bool active = true, params UnityAction[] actions)
        {
            Button b = Build.Btn(name, parent, null, active);
            foreach (UnityAction a in actions) b.onClick.AddListener(a);
            return b;
        }
    }
}
