/*
 * Runs the game without an engine front end. Start resets the player and the scripts' static state
 * and registers the scene builders; Run then turns each typed command into simulated input, frames
 * or a text dump. Find locates targets by name or by path suffix among active objects, and Show
 * prints the active hierarchy with the component details checked by a tester. ResetScriptStatics
 * restores a snapshot taken on its first call, so Start can run many times in one process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // Plays the host's part: the build list, a builder per scene, the frame loop and the typed commands.
    public static class Host
    {
        public static readonly string[] BuildList = { "Intro", "Splash", "MainScene", "CharacterSelect", "Level", "MiniGame_1", "MiniGame_2", "MiniGame_3", "MiniGame_4", "MiniGameSelect", "LoadingScene" };

        public const string Help = "commands: click NAME | tap NAME | tap X Y | drag NAME X Y | pinch PIXELS | key Escape | wait SECONDS | load SCENE | show [NAME] | quit\n";

        /// <summary>A new start of the game: fresh script state, the data folder, scene 0.</summary>
        public static void Start(string dataDir, string micWav = null, bool startScene = true)
        {
            Player.Reset(dataDir ?? Player.dataPath);
            ResetScriptStatics();
            Player.microphoneWav = micWav;
            Player.buildList = BuildList;
            Player.builders.Clear();
            Scenes.Register();
            if (startScene) Player.LoadFirstScene();
        }

        static Dictionary<FieldInfo, object> initialStatics;

        // A new process starts with the scripts' static fields at their initial values; tests start many times in one.
        static void ResetScriptStatics()
        {
            // The snapshot is taken only once, so every later run restores the values the fields
            // had at the first Start.
            if (initialStatics == null)
            {
                initialStatics = new Dictionary<FieldInfo, object>();
                // Scans every type in the assembly that declares GlobalVariables; open generic
                // types are skipped because their static fields cannot be read, and constants and
                // readonly fields are left out.
                foreach (Type t in typeof(GlobalVariables).Assembly.GetTypes())
                    if (!t.ContainsGenericParameters)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsLiteral && !f.IsInitOnly) initialStatics[f] = f.GetValue(null);
            }
            // Arrays are cloned and lists rebuilt through their own type's constructor from the
            // saved list, so a run that changes an element leaves the snapshot intact; any other
            // value is put back as the same reference.
            foreach (var kv in initialStatics)
                kv.Key.SetValue(null, kv.Value is Array a ? a.Clone() : kv.Value is IList l ? Activator.CreateInstance(l.GetType(), l) : kv.Value);
        }

        /// <summary>The active object with this name, or whose path ends with it ("Popup/Close").</summary>
        public static GameObject Find(string name)
        {
            // The leading "/" keeps matches on whole path segments: "Popup/Close" matches
            // "Canvas/Popup/Close" but not "Canvas/MyPopup/Close". The first match in AllObjects
            // order wins.
            return Player.AllObjects().FirstOrDefault(g => g.activeInHierarchy && (g.name == name || ("/" + Path(g)).EndsWith("/" + name)));
        }

        static string Path(GameObject g)
        {
            return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
        }

        public static string Run(string line)
        {
            // Runs of spaces collapse, and a blank line returns an empty string.
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return "";
            // Numbers parse with the invariant culture, so "0.5" reads the same under any locale;
            // a missing or non-numeric argument throws out of Run.
            float F(int i) { return float.Parse(w[i], CultureInfo.InvariantCulture); }
            // The second word is looked up for every command, so "tap 100 200" also searches for
            // an object named "100", whose result that form ignores.
            GameObject target = w.Length > 1 ? Find(w[1]) : null;
            switch (w[0])
            {
                case "click":
                    Player.Click(target);
                    break;
                case "tap":
                    // Three words are screen coordinates; two name an object tapped at its screen
                    // point.
                    if (w.Length == 3) Player.Tap(new Vector3(F(1), F(2), 0));
                    else if (target != null) Player.Tap(Player.ScreenPoint(target));
                    else return "no active object " + w[1] + "\n";
                    break;
                case "drag":
                    if (target == null) return "no active object " + w[1] + "\n";
                    Player.Drag(target, new Vector3(F(2), F(3), 0));
                    break;
                case "pinch":
                    Pinch(F(1));
                    break;
                case "key":
                    // Only the device's back key: the scripts' other keys are developer shortcuts (R removes ads unpaid).
                    if (w.Length < 2 || w[1] != "Escape") return "only the back key: key Escape\n";
                    // A frame runs after the press so that scripts reading input during a frame
                    // see it.
                    Input.PressKey(KeyCode.Escape);
                    Player.Frame();
                    break;
                case "wait":
                    Player.Wait(F(1));
                    break;
                case "load":
                    Application.LoadLevel(w[1]);
                    Player.Frame();
                    break;
                case "show":
                    // A bare "show" dumps the whole scene; a name matching nothing is reported
                    // rather than dumping the whole scene.
                    if (w.Length > 1 && target == null) return "no active object " + w[1] + "\n";
                    return Show(target);
                case "quit":
                    Player.quit = true;
                    break;
                default:
                    return Help;
            }
            return "";
        }

        /// <summary>Two fingers that move apart (or together, with a negative distance) over ten frames.</summary>
        static void Pinch(float distance)
        {
            // Each finger starts at least 200 px from the centre and moves distance/20 per frame
            // for ten frames. Example: pinch -600 starts each finger 300 px out and moves it 30 px
            // inward per frame, ending at the centre; pinch 100 starts them 200 px out and ends
            // them 250 px out.
            Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f), start = new Vector2(Mathf.Max(200, -distance / 2f), 0), step = new Vector2(distance / 20f, 0);
            for (int i = 1; i <= 10; i++)
            {
                Input.SetTouches(new Touch { position = centre - start - step * i, deltaPosition = step * -1, phase = TouchPhase.Moved },
                    new Touch { position = centre + start + step * i, deltaPosition = step, phase = TouchPhase.Moved, fingerId = 1 });
                Player.Frame();
            }
            // Empty touches lift both fingers after the last frame.
            Input.SetTouches();
        }

        /// <summary>The active objects with their text, sprite, fill and animator state.</summary>
        public static string Show(GameObject root)
        {
            var sb = new StringBuilder("scene " + Application.loadedLevelName + "\n");
            foreach (GameObject g in root == null ? Player.AllObjects() : Player.AllObjects().Where(o => o.transform.IsChildOf(root.transform)))
            {
                if (!g.activeInHierarchy) continue;
                var line = new StringBuilder(new string(' ', Depth(g) * 2) + g.name);
                Text text = g.GetComponent<Text>();
                Image image = g.GetComponent<Image>();
                SpriteRenderer sr = g.GetComponent<SpriteRenderer>();
                Animator anim = g.GetComponent<Animator>();
                Button button = g.GetComponent<Button>();
                if (text != null && text.enabled) line.Append(" text \"" + text.text + "\"");
                if (image != null && image.enabled && image.sprite != null) line.Append(" sprite " + image.sprite.name);
                if (image != null && image.fillAmount < 1) line.Append(" fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                if (sr != null && sr.enabled && sr.sprite != null) line.Append(" sprite " + sr.sprite.name);
                // Positions are world coordinates, listed only for sprite renderers and 2D
                // colliders.
                if (sr != null || g.GetComponent<Collider2D>() != null)
                    line.Append(" at " + g.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture) + " " + g.transform.position.y.ToString("0.00", CultureInfo.InvariantCulture));
                if (anim != null && anim.enabled && anim.state != "") line.Append(" anim " + anim.state);
                if (button != null && (!button.enabled || !button.IsInteractable())) line.Append(" (button off)");
                sb.Append(line).Append('\n');
            }
            return sb.ToString();
        }

        static int Depth(GameObject g) { return g.transform.parent == null ? 0 : 1 + Depth(g.transform.parent.gameObject); }
    }
}
