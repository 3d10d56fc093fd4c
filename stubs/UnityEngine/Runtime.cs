// Stand-in for the Unity engine's runtime services: Time, Input, Screen, Camera, Application, PlayerPrefs (kept in a file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>
        /// Each frame counts as exactly one sixtieth of a second times timeScale, while Unity
        /// measures the real time between frames.
        /// </summary>
        public static float deltaTime { get { return Player.frameTime * timeScale; } }
        internal static void Advance() { time += deltaTime; unscaledTime += Player.frameTime; frameCount++; }
        internal static void Reset() { time = 0; unscaledTime = 0; frameCount = 0; timeScale = 1; }
    }

    public enum KeyCode { None = 0, Escape = 27, M = 109, N = 110, R = 114 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
        public int fingerId;
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDown, mouseUp;
        static Touch[] touchList = new Touch[0];
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled = true;
        public static int touchCount { get { return touchList.Length; } }
        public static Touch GetTouch(int index) { return touchList[index]; }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        /// <summary>The host presses a key for the next frame.</summary>
        public static void PressKey(KeyCode key) { down.Add(key); held.Add(key); }
        public static void Press(Vector3 screen) { mousePosition = new Vector3(screen.x, screen.y, 0); mouseDown = true; mouseHeld = true; }
        public static void Release() { mouseHeld = false; mouseUp = true; }
        public static void SetTouches(params Touch[] list) { touchList = list; }
        /// <summary>
        /// Held keys are cleared along with fresh presses, so GetKey is true only in the frame
        /// after PressKey, whereas Unity keeps it true until the key is released.
        /// </summary>
        internal static void EndFrame() { down.Clear(); held.Clear(); mouseDown = false; mouseUp = false; }
        internal static void Reset() { EndFrame(); mouseHeld = false; touchList = new Touch[0]; mousePosition = Vector3.zero; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
        public static int sleepTimeout;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f, fieldOfView = 60f, depth;
        public static Camera main { get { return Player.AllObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); } }
        public float aspect { get { return Screen.width / (float)Screen.height; } }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // The orthographic formula is always used and the camera's rotation is ignored, while
            // Unity uses a perspective projection when orthographic is false.
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3(((w.x - c.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width, ((w.y - c.y) / orthographicSize + 1) / 2 * Screen.height, w.z - c.z);
        }
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }
    public enum UserAuthorization { WebCam = 1, Microphone = 2 }

    public static class Application
    {
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string persistentDataPath { get { return Player.dataPath; } }
        public static void LoadLevel(int index) { Player.RequestLoad(index); }
        public static void LoadLevel(string name)
        {
            int index = Array.IndexOf(Player.buildList, name);
            if (index < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            else Player.RequestLoad(index);
        }
        public static void Quit() { Debug.Log("[app] Quit"); Player.quit = true; }
        public static void OpenURL(string url) { Debug.Log("[app] OpenURL " + url); Player.openedUrls.Add(url); }
        /// <summary>
        /// This is always true, while Unity reports whether the user has granted the permission.
        /// </summary>
        public static bool HasUserAuthorization(UserAuthorization mode) { return true; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string FilePath { get { return Path.Combine(Player.dataPath, "PlayerPrefs.txt"); } }

        internal static void Reload()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] p = line.Split('\t');
                if (p.Length < 3) continue;
                string v = Uri.UnescapeDataString(p[2]), key = Uri.UnescapeDataString(p[1]);
                values[key] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
            }
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t"
                + Uri.EscapeDataString(kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString())));
        }

        static T Get<T>(string key, T fallback) { return values.TryGetValue(key, out object v) && v is T t ? t : fallback; }
        /// <summary>
        /// Each set writes the whole file at once, while Unity keeps changes in memory until Save
        /// or quit.
        /// </summary>
        static void Set(string key, object value) { values[key] = value; Save(); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
    }
}
