using System.Reflection;
using UnityEngine;

namespace Example
{
    // The scene builders: one static method per scene name of the build list, in the files beside this one.
    public static partial class Scenes
    {
        public static void Register()
        {
            foreach (string name in Host.BuildList)
            {
                MethodInfo build = typeof(Scenes).GetMethod(name, BindingFlags.Static | BindingFlags.Public);
                if (build != null) Player.builders[name] = () => build.Invoke(null, null);
            }
        }

        // Clothing art: the sprites the Level items carry and the saved outfits name.
        public const int ItemsPerCategory = 6, MakeUpPairs = 4;

        /// <summary>The objects the Splash scene makes and keeps across loads (GlobalVariables, SoundManager, ZenvirixCMS); made once.</summary>
        public static void Persistent()
        {
            if (GlobalVariables.globalVariables != null) return;
            GlobalVariables g = Build.Obj<GlobalVariables>("GlobalVariables");
            g.transparentSprite = Build.Art("transparent");
            g.hat = Build.Arts("hat", ItemsPerCategory);
            g.glasses = Build.Arts("glasses", ItemsPerCategory);
            g.tShirt = Build.Arts("tShirt", ItemsPerCategory);
            g.shirt = Build.Arts("shirt", ItemsPerCategory);
            g.blouse = Build.Arts("blouse", ItemsPerCategory);
            g.vestcoat = Build.Arts("vestcoat", ItemsPerCategory);
            g.jacket = Build.Arts("jacket", ItemsPerCategory);
            g.dress = Build.Arts("dress", ItemsPerCategory);
            g.pants = Build.Arts("pants", ItemsPerCategory);
            g.skirt = Build.Arts("skirt", ItemsPerCategory);
            g.shoes = Build.Arts("shoes", ItemsPerCategory);
            g.jewels = Build.Arts("jewels", ItemsPerCategory);
            g.hair = Build.Arts("hair", ItemsPerCategory);
            g.blush = Build.Arts("blush", MakeUpPairs * 2);
            g.lipstick = Build.Arts("lipstick", ItemsPerCategory);
            g.eyebrows = Build.Arts("eyebrows", MakeUpPairs * 2);
            g.eyelashes = Build.Arts("eyelashes", MakeUpPairs * 2);
            g.mascara = Build.Arts("mascara", MakeUpPairs * 2);
            g.eyes = Build.Arts("eyes", MakeUpPairs * 2);

            SoundManager s = Build.Obj<SoundManager>("SoundManager");
            Transform t = s.transform;
            s.buttonClick = Build.Sound(t, "buttonClick"); s.buttonClick2 = Build.Sound(t, "buttonClick2");
            s.popupArrive = Build.Sound(t, "popupArrive"); s.popupDepart = Build.Sound(t, "popupDepart");
            s.itemsUnlocked = Build.Sound(t, "itemsUnlocked"); s.unlockSound = Build.Sound(t, "unlockSound");
            s.errorSound = Build.Sound(t, "errorSound"); s.levelUp = Build.Sound(t, "levelUp");
            s.buttonsArriveMainScene = Build.Sound(t, "buttonsArriveMainScene"); s.cameraSound = Build.Sound(t, "cameraSound");
            s.itemClicked = Build.Sound(t, "itemClicked"); s.correctElementSelected = Build.Sound(t, "correctElementSelected");
            s.clothVacuumed = Build.Sound(t, "clothVacuumed"); s.makeupCleaned = Build.Sound(t, "makeupCleaned");
            s.menuMusic = Build.Sound(t, "menuMusic", 60, true); s.gameplayMusic = Build.Sound(t, "gameplayMusic", 60, true);
            s.vacumeTurnOn = Build.Sound(t, "vacumeTurnOn", 7.29f); s.vacuumeLoopSound = Build.Sound(t, "vacuumeLoopSound", 2, true);
            s.cardTurn = Build.Sound(t, "cardTurn"); s.wrongCards = Build.Sound(t, "wrongCards"); s.pairedCards = Build.Sound(t, "pairedCards");
            s.gameWon = Build.Sound(t, "gameWon"); s.puffSound = Build.Sound(t, "puffSound");
            s.beepSound = Build.Sound(t, "beepSound"); s.countDown = Build.Sound(t, "countDown", 3);

            Build.Obj<ZenvirixCMS>("ZenvirixCMS");
        }
    }
}
