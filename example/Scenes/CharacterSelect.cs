using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The character select screen: the six characters in a carousel (dressed from the saved outfits, dressed ones faded),
        /// the level label and progress bar, the level reward and mini-game reward popups, the tutorial hand and the hints.
        /// CharacterLoadManager is built last, so the six CharacterSelection Awakes have counted the dressed ones before its Awake.
        /// </summary>
        public static void CharacterSelect()
        {
            Persistent();
            Build.MainCamera();
            MenuManager mm = Build.Obj<MenuManager>("Canvas");
            mm.gameObject.AddComponent<Canvas>();
            Transform canvas = mm.transform;
            mm.mainNativeAd = Build.Obj<FacebookNativeAd>("NativeAd", canvas);
            GameObject menu = Build.Popup("CharacterSelectMenu", canvas, true);
            menu.AddComponent<CanvasGroup>();
            mm.currentMenu = menu.GetComponent<Menu>();

            // The carousel: characters 8 units apart in the content, which ScrollCharacters drags within x -40..0
            // and ScrollRectSnapController snaps onto the nearest one.
            ScrollRect scroll = Build.Obj<ScrollRect>("Characters", menu.transform);
            ScrollCharacters content = Build.Obj<ScrollCharacters>("CharactersContent", scroll.transform);
            content.speed = 0.02f;
            scroll.content = (RectTransform)content.transform;
            ScrollRectSnapController snap = scroll.gameObject.AddComponent<ScrollRectSnapController>();
            snap.scrollRect = scroll;
            snap.characterSpacing = 8;
            Character[] characters = new Character[6];
            for (int i = 0; i < 6; i++)
            {
                Character ch = characters[i] = CharacterParts("SelectCharacter" + i, content.transform);
                ch.transform.localPosition = new Vector3(i * 8, 0, 0);
                CharacterSelection selection = null;
                selection = Build.Btn("CharacterSelectionButton", ch.transform, () => selection.CharacterSelectClicked()).gameObject.AddComponent<CharacterSelection>();
                selection.characterIndex = i;
                AllCharacterSprites sprites = ch.gameObject.AddComponent<AllCharacterSprites>();
                sprites.doneImage = Build.Img("DoneImage", ch.transform, "done", false).gameObject;
                // Every image of the character darkens when it is dressed; its colliders (for Level's vacuum and shower) stay off here.
                sprites.allSprites = System.Array.ConvertAll(ch.transform.GetChild(0).GetComponentsInChildren<Image>(), image => image.gameObject);
                foreach (BoxCollider2D collider in ch.GetComponentsInChildren<BoxCollider2D>()) collider.enabled = false;
            }

            Image bar = Build.Img("ProgressBarFill", Build.Img("ProgressBar", menu.transform, "progressBarFrame").transform, "progressBarFill");
            Animator levelHolder = Build.Obj<Animator>("LevelHolder", menu.transform);
            levelHolder.AddClip("LevelUp", 1f, "LevelIdle");
            Text level = Build.Txt("LevelText", levelHolder.transform);
            Button back = Build.Btn("BackButton", menu.transform);
            RetryButton retry = back.gameObject.AddComponent<RetryButton>();
            back.onClick.AddListener(retry.BackToHome);

            CharacterLoadManager clm = null;
            GameObject miniGamePanel = Build.Popup("MiniGameRewardPopup", canvas);
            Image miniGameImage = Build.Img("MiniGameRewardImage", miniGamePanel.transform);
            PlayAMiniGameButton play = Build.Btn("PlayMiniGameButton", miniGamePanel.transform).gameObject.AddComponent<PlayAMiniGameButton>();
            play.GetComponent<Button>().onClick.AddListener(play.PlayMiniGame);
            Build.Btn("CloseMiniGameReward", miniGamePanel.transform, () => { mm.ClosePopUpMenu(miniGamePanel); clm.SetCurrentMenuToBeInteractable(); });
            GameObject unlockPanel = Build.Popup("LevelUnlockedPopup", canvas);
            Image unlockImage = Build.Img("LevelUnlockImage", unlockPanel.transform);
            Build.Btn("CloseLevelUnlocked", unlockPanel.transform, () => { mm.ClosePopUpMenu(unlockPanel); clm.CloseLevelUnlockRewardMenu(); });

            // The loading curtain: arrives before a load, departs (its animation events) after coming back from Level.
            Animator loading = Build.Obj<Animator>("LoadingAnimationHolder", canvas, false);
            loading.gameObject.AddComponent<LoadingScreenEvents>();
            Build.Img("LoadingImage", loading.transform, "loading");
            loading.AddClip("LoadingGameplayArriving", 0.5f);
            loading.AddClip("LoadingGameplayDeparting", 0.8f).AddEvent(0f, "PlayDepartingSound").AddEvent(0.8f, "SetObjectInactive");

            // First play: the tutorial hand over the first character; its button picks SelectCharacter0.
            Animator tutorialHolder = Build.Obj<Animator>("TutorialHolder", canvas);
            Build.Img("TutorialHand", tutorialHolder.transform, "hand");
            TutorialControler tutorial = Build.Btn("TutorialButton", tutorialHolder.transform).gameObject.AddComponent<TutorialControler>();
            tutorial.GetComponent<Button>().onClick.AddListener(tutorial.TutorialButtonClicked);
            tutorial.buttons = new GameObject[0];

            HintShowerControler hints = Build.Obj<HintShowerControler>("ShowHintHolder", canvas);
            Animator hand = Build.Obj<Animator>("HintHand", hints.transform, false);
            hand.AddClip("HandClickHint", 1f);
            hand.AddClip("HandSwipeHint", 1f);
            hints.handImage = Build.Img("HintHandImage", hand.transform, "hand");
            hints.handImage.enabled = false;
            hints.rootCanvas = canvas.gameObject;
            hints.miniGameRewardPanel = miniGamePanel;
            hints.itemUnlockPanel = unlockPanel;
            hints.scrollControler = snap;
            hints.invokeDelay = 4f;

            TransitionControler transition = Build.Obj<TransitionControler>("TransitionControler", canvas);
            transition.transitionImage = Build.Img("BlackTransition", transition.transform, "black", false).gameObject;
            transition.transitionImage.AddComponent<Animator>().AddClip("FadeToBlack", 0.5f);
            transition.whiteTransitionImage = Build.Img("WhiteTransition", transition.transform, "white", false).gameObject;
            transition.whiteTransitionImage.AddComponent<Animator>().AddClip("FadeToWhiteAndBack", 1f);

            clm = Build.Obj<CharacterLoadManager>("CharacterLoadManager", canvas);
            clm.character0 = characters[0]; clm.character1 = characters[1]; clm.character2 = characters[2];
            clm.character3 = characters[3]; clm.character4 = characters[4]; clm.character5 = characters[5];
            clm.progressBar = bar;
            clm.currentLevel = level;
            clm.menuManager = mm.gameObject;
            clm.miniGamePanel = miniGamePanel;
            clm.levelUnlockedItemPanel = unlockPanel;
            clm.miniGameRewardImage = miniGameImage;
            clm.miniGameRewardSprites = Build.Arts("miniGameReward", 4);
            clm.levelUnlockImage = unlockImage;
            clm.levelUnlockSprites = System.Array.ConvertAll(new[] { 1, 2, 3, 4, 5, 7, 9, 11, 14, 17, 20 }, l => Build.Art("levelReward" + l));
            clm.loadingAnimationHolder = loading.gameObject;
            clm.tutorialHolder = tutorialHolder.gameObject;
        }

        /// <summary>The pass-through between CharacterSelect and Level: LoadingLevelScript loads the other one at Start.</summary>
        public static void LoadingScene()
        {
            Persistent();
            Build.MainCamera();
            GameObject canvas = Build.Obj("Canvas");
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<CanvasScaler>();
            canvas.AddComponent<LoadingScreenEvents>();
            Build.Img("LoadingImage", canvas.transform, "loading");
            Build.Obj<LoadingLevelScript>("LoadingLevel");
        }

        /// <summary>
        /// A character with every part field of Character wired, each part an Image. Everything sits under child 0 "Body"
        /// (callers add their own children after it). Each clothing, hair, blush and lipstick part is child 0 of its own
        /// "...Holder" with an Animator (ClothScript plays "VacuumeIn", MakeUpScript "HairToDefault"/"BlushToDefault" on
        /// part.parent; VacuumMakeupAE clears child 0). The eyes sit as ShowerAnimationEvents' paths say:
        /// "Face" (Animator, = eyebrowLeft.parent.parent) / "EyeLeft" / "EyebrowLeft", "LashLeft", "MascaraLeft",
        /// "PupilMaskLeft/PupilLeft" (brows, lashes, pupils with Animators), and the same for Right. The collider objects sit
        /// under "Body/Colliders", named as ClothScript and MakeUpScript switch on (Hat, Glasses, Shirt, Vestcoat, Dress, Pants,
        /// Skirt, Shoes, Jewel; Hair, Blush, EyeBrowLeft, LashLeft, EyeLeft), each with a BoxCollider2D and that script.
        /// Clothes start transparent, brows, lashes and eyes on the first left/right pair (as SetCharactersNaked leaves them).
        /// </summary>
        internal static Character CharacterParts(string name, Transform parent)
        {
            Character c = Build.Obj<Character>(name, parent);
            Transform body = Build.Img("Body", c.transform, "body").transform;
            GameObject Part(string part) { return Build.Img(part, Build.Obj<Animator>(part + "Holder", body).transform, "transparent").gameObject; }
            c.shoes = Part("Shoes"); c.pants = Part("Pants"); c.skirt = Part("Skirt"); c.dress = Part("Dress");
            c.shirt = Part("Shirt"); c.vestcoat = Part("Vestcoat"); c.jewel = Part("Jewel");

            Transform face = Build.Obj<Animator>("Face", body).transform;
            GameObject[] Eye(string side, int i)
            {
                Transform eye = Build.Obj("Eye" + side, face).transform;
                Image brow = Build.Img("Eyebrow" + side, eye, "eyebrows" + i), lash = Build.Img("Lash" + side, eye, "eyelashes" + i);
                Image pupil = Build.Img("Pupil" + side, Build.Obj("PupilMask" + side, eye).transform, "eyes" + i);
                foreach (Image animated in new[] { brow, lash, pupil }) animated.gameObject.AddComponent<Animator>();
                return new[] { brow.gameObject, lash.gameObject, Build.Img("Mascara" + side, eye, "transparent").gameObject, pupil.gameObject };
            }
            GameObject[] left = Eye("Left", 0), right = Eye("Right", 1);
            c.eyebrowLeft = left[0]; c.eyeLashLeft = left[1]; c.mascaraLeft = left[2]; c.leftEye = left[3];
            c.eyebrowRight = right[0]; c.eyeLashRight = right[1]; c.mascaraRight = right[2]; c.rightEye = right[3];

            c.blush = Part("Blush"); c.lipstick = Part("Lipstick"); c.hair = Part("Hair"); c.glasses = Part("Glasses"); c.hat = Part("Hat");

            Transform colliders = Build.Obj("Colliders", body).transform;
            GameObject Collider<T>(string part) where T : Component
            {
                GameObject g = Build.Obj<BoxCollider2D>(part, colliders).gameObject;
                g.AddComponent<T>();
                return g;
            }
            c.hatCollider = Collider<ClothScript>("Hat"); c.glassesCollider = Collider<ClothScript>("Glasses");
            c.shirtCollider = Collider<ClothScript>("Shirt"); c.vestcoatCollider = Collider<ClothScript>("Vestcoat");
            c.dressCollider = Collider<ClothScript>("Dress"); c.pantsCollider = Collider<ClothScript>("Pants");
            c.skirtCollider = Collider<ClothScript>("Skirt"); c.shoesCollider = Collider<ClothScript>("Shoes");
            c.jewelCollider = Collider<ClothScript>("Jewel"); c.hairCollider = Collider<MakeUpScript>("Hair");
            c.blushCollider = Collider<MakeUpScript>("Blush"); c.lipstickCollider = Build.Obj<BoxCollider2D>("Lipstick", colliders).gameObject;
            c.eyebrowLeftCollider = Collider<MakeUpScript>("EyeBrowLeft"); c.eyeLashLeftCollider = Collider<MakeUpScript>("LashLeft");
            c.leftEyeCollider = Collider<MakeUpScript>("EyeLeft");
            c.clothesIndices = new GameObject[0];
            return c;
        }
    }
}
