// Stand-in for the Unity player loop: build list and scene builders given by the host, messages in Unity's order, Invoke, coroutines, Destroy, simulated frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal class Invocation { public MonoBehaviour target; public string method; public float time, repeat; }

        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static List<Action> nativeMessages = new List<Action>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static GameObject mouseTarget;
        internal static bool building;
        static int pendingLoad = -1;

        public const float frameTime = 1f / 60f;
        public static string[] buildList = new string[0];
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        public static bool quit;
        public static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".dressup");
        public static string microphoneWav;
        public static readonly List<string> openedUrls = new List<string>();

        /// <summary>Forgets every object and all run-time state, as a new start of the program.</summary>
        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject g in roots.ToArray()) DestroyNow(g);
            roots.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear(); nativeMessages.Clear(); contacts.Clear();
            mouseTarget = null; building = false; pendingLoad = -1; quit = false; microphoneWav = null;
            dataPath = persistentDataPath;
            Directory.CreateDirectory(dataPath);
            openedUrls.Clear(); Debug.messages.Clear(); AndroidJavaObject.calls.Clear();
            Time.Reset(); Input.Reset(); PlayerPrefs.Reload(); Microphone.Reset(); Screen.width = 1080; Screen.height = 1920;
            Application.loadedLevel = -1; Application.loadedLevelName = "";
        }

        public static void LoadFirstScene() { LoadNow(0); }

        public static void Frame()
        {
            foreach (Action a in nativeMessages.ToArray()) { nativeMessages.Remove(a); Guard(a); }
            RunStarts();
            PointerEvents();
            Triggers();
            foreach (Behaviour b in Behaviours())
                if (b is MonoBehaviour && b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update", null);
            RunInvokes();
            RunRoutines(false);
            foreach (Behaviour b in Behaviours()) if (b is ITicking t && b.isActiveAndEnabled) t.Tick();
            Microphone.Tick();
            RunRoutines(true);
            foreach (var d in doomed.ToArray())
                if (d.Value <= Time.time) { doomed.Remove(d); DestroyNow(d.Key); }
            Time.Advance();
            Input.EndFrame();
            if (pendingLoad >= 0) { int i = pendingLoad; pendingLoad = -1; LoadNow(i); }
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds / frameTime) && !quit; i++) Frame();
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e); }
        }

        // ----- scenes -----
        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= buildList.Length) { Debug.LogError("Scene with build index " + index + " couldn't be loaded"); return; }
            pendingLoad = index;
        }

        static void LoadNow(int index)
        {
            foreach (GameObject g in roots.ToArray()) if (!g.persistent) DestroyNow(g);
            Application.loadedLevel = index;
            Application.loadedLevelName = buildList[index];
            Debug.Log("[scene] " + buildList[index]);
            List<GameObject> before = roots.ToList();
            building = true;
            if (builders.TryGetValue(buildList[index], out Action build)) Guard(build);
            else Debug.Log("[scene] " + buildList[index] + " has no builder yet");
            building = false;
            foreach (GameObject g in roots.Except(before).ToArray()) if (g.activeInHierarchy) ActiveChanged(g, true);
            foreach (Behaviour b in Behaviours()) if (b is MonoBehaviour && !b.destroyed) Call(b, "OnLevelWasLoaded", index);
        }

        /// <summary>Takes an object out of the scene: a prefab asset, not found, updated or unloaded, that Instantiate copies.</summary>
        public static void MakePrefab(GameObject g)
        {
            if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
            g.transform.parentTransform = null;
            roots.Remove(g);
        }

        internal static void KeepOnLoad(Object obj)
        {
            GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
            if (g != null) g.transform.root.gameObject.persistent = true;
        }

        // ----- objects -----
        internal static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.transform.children.ToArray())
                foreach (GameObject d in Subtree(c.gameObject)) yield return d;
        }

        public static List<GameObject> AllObjects() { return roots.ToArray().SelectMany(Subtree).ToList(); }

        static List<Behaviour> Behaviours()
        {
            return AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()).OfType<Behaviour>().ToList();
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.awake) return;
            b.awake = true;
            Call(b, "Awake", null);
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
        }

        static IEnumerable<GameObject> ActiveSubtree(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.transform.children.ToArray())
                if (c.gameObject.selfActive)
                    foreach (GameObject d in ActiveSubtree(c.gameObject)) yield return d;
        }

        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            if (building) return;
            foreach (GameObject o in ActiveSubtree(g).ToList())
                foreach (Behaviour b in o.components.OfType<Behaviour>().ToList())
                {
                    if (!g.activeInHierarchy && nowActive) return;
                    if (nowActive) { if (!b.awake) Wake(b); else if (b.enabled) Call(b, "OnEnable", null); }
                    else
                    {
                        if (b.awake && b.enabled) Call(b, "OnDisable", null);
                        routines.RemoveAll(r => r.host == b);
                    }
                }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (!ReferenceEquals(obj, null)) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject g)
            {
                List<GameObject> all = Subtree(g).ToList();
                foreach (GameObject o in all)
                    foreach (Behaviour b in o.components.OfType<Behaviour>().ToList())
                        if (b.awake && b.enabled && o.activeInHierarchy) Call(b, "OnDisable", null);
                foreach (GameObject o in all)
                    foreach (Component c in o.components.ToList())
                    {
                        if (c is Behaviour b && b.awake) Call(b, "OnDestroy", null);
                        Forget(c);
                    }
                foreach (GameObject o in all) o.destroyed = true;
                if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
                roots.Remove(g);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.awake)
                {
                    if (b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
                    Call(b, "OnDestroy", null);
                }
                Forget(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            invokes.RemoveAll(i => i.target == (object)c);
            routines.RemoveAll(r => r.host == (object)c);
        }

        // ----- messages -----
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        internal static bool Call(Component target, string name, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                args = new[] { arg == null && pt.IsValueType ? Activator.CreateInstance(pt) : arg };
            }
            Guard(() =>
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            });
            return true;
        }

        /// <summary>Delivers a message from the native layer at the start of the next frame, as UnitySendMessage does.</summary>
        public static void SendNative(string objectName, string method, string arg)
        {
            nativeMessages.Add(() =>
            {
                GameObject g = GameObject.Find(objectName);
                if (g == null) Debug.LogError("[android] no object " + objectName + " for " + method);
                else g.SendMessage(method, arg);
            });
        }

        internal static void SendNativeToScript(string typeName, string method, string arg)
        {
            nativeMessages.Add(() =>
            {
                Component c = AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(x => x.GetType().Name == typeName);
                if (c == null) Debug.LogError("[android] no " + typeName + " for " + method);
                else c.gameObject.SendMessage(method, arg);
            });
        }

        static void RunStarts()
        {
            foreach (Behaviour b in Behaviours())
                if (b is MonoBehaviour && b.awake && !b.started && b.isActiveAndEnabled && !b.destroyed)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
        }

        // ----- Invoke and coroutines -----
        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { target = target, method = method, time = Time.time + time, repeat = repeat });
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.time > Time.time || !invokes.Contains(i)) continue;
                if (i.repeat > 0) i.time += i.repeat; else invokes.Remove(i);
                if (!Call(i.target, i.method, null)) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour host, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!host.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + host.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { host = host };
            c.stack.Push(routine);
            routines.Add(c);
            Step(c);
            return c;
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (!routines.Contains(c)) continue;
                object w = c.waitingOn;
                bool ready = endOfFrame ? w is WaitForEndOfFrame
                    : w is WaitForSeconds s ? Time.time >= c.resumeAt
                    : w is Coroutine other ? other.done
                    : !(w is WaitForEndOfFrame) && Time.frameCount > c.frame;
                if (ready) Step(c);
            }
        }

        static void Step(Coroutine c)
        {
            c.frame = Time.frameCount;
            while (true)
            {
                IEnumerator top = c.stack.Peek();
                bool moved = false;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.stack.Clear(); }
                if (!moved)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; routines.Remove(c); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitingOn = y;
                if (y is WaitForSeconds s) c.resumeAt = Time.time + s.seconds;
                return;
            }
        }

        // ----- pointer, triggers and UI events -----
        static Collider2D[] Colliders()
        {
            return AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled && !c.destroyed).ToArray();
        }

        static Collider2D ColliderAt(Vector3 screen)
        {
            Camera cam = Camera.main;
            if (cam == null) return null;
            Vector2 p = cam.ScreenToWorldPoint(screen);
            return Colliders().Where(c => c.bounds.Contains(p)).OrderBy(c => c.transform.position.z).FirstOrDefault();
        }

        static void PointerEvents()
        {
            // Only OnMouseDown, OnMouseDrag and OnMouseUp are sent, while Unity also sends
            // OnMouseEnter, OnMouseOver, OnMouseExit and OnMouseUpAsButton.
            if (Input.GetMouseButtonDown(0))
            {
                Collider2D hit = ColliderAt(Input.mousePosition);
                mouseTarget = hit == null ? null : hit.gameObject;
                if (mouseTarget != null) mouseTarget.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            }
            else if (Input.GetMouseButton(0) && mouseTarget != null) mouseTarget.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
            if (Input.GetMouseButtonUp(0) && mouseTarget != null)
            {
                mouseTarget.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
                mouseTarget = null;
            }
        }

        static void Triggers()
        {
            Collider2D[] all = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // Any overlapping pair of enabled 2D colliders on different objects counts
                    // here, while Unity sends trigger messages only when one collider is a trigger
                    // and one object has a Rigidbody2D.
                    if (a.gameObject == b.gameObject || !a.bounds.Overlaps(b.bounds)) continue;
                    now.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    // Only the enter message is sent, while Unity also sends OnTriggerStay2D as
                    // the pair keeps overlapping and OnTriggerExit2D when it parts.
                    a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
                }
            contacts = now;
        }

        /// <summary>The screen point of an object: through Camera.main for world objects.</summary>
        public static Vector3 ScreenPoint(GameObject g)
        {
            Camera cam = Camera.main;
            return cam == null ? g.transform.position : cam.WorldToScreenPoint(g.transform.position);
        }

        public static void Tap(Vector3 screen)
        {
            Input.Press(screen);
            Frame();
            Input.Release();
            Frame();
        }

        /// <summary>A UI button pressed and released: the pointer goes down and up, and onClick runs on release.</summary>
        public static bool Click(GameObject g)
        {
            UI.Button button = g == null ? null : g.GetComponent<UI.Button>();
            if (button == null || !button.isActiveAndEnabled || !button.IsInteractable())
            {
                Debug.Log("[input] " + (g == null ? "no such object" : g.name + " is not a clickable button"));
                return false;
            }
            Input.Press(new Vector3(-10000, -10000, 0));
            Frame();
            Input.Release();
            Guard(button.onClick.Invoke);
            Frame();
            return true;
        }

        /// <summary>A drag from the object to a screen point: drag handlers get begin, drag and end; the pointer moves with it.</summary>
        public static void Drag(GameObject g, Vector3 to, int steps = 10)
        {
            Vector3 from = ScreenPoint(g);
            var data = new EventSystems.PointerEventData { position = from };
            Input.Press(from);
            Frame();
            Handlers<EventSystems.IBeginDragHandler>(g, h => h.OnBeginDrag(data));
            for (int i = 1; i <= steps; i++)
            {
                Vector3 p = Vector3.Lerp(from, to, i / (float)steps);
                data.delta = (Vector2)(p - (Vector3)data.position);
                data.position = p;
                Input.mousePosition = new Vector3(p.x, p.y, 0);
                Handlers<EventSystems.IDragHandler>(g, h => h.OnDrag(data));
                Frame();
            }
            Handlers<EventSystems.IEndDragHandler>(g, h => h.OnEndDrag(data));
            Input.Release();
            Frame();
        }

        static void Handlers<T>(GameObject g, Action<T> act)
        {
            if (g.activeInHierarchy) foreach (T h in g.GetComponents<T>()) Guard(() => act(h));
        }
    }

    internal interface ITicking { void Tick(); }
}
