using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Starts the game as the example does, in a data folder of its own, and reads what it logged.
    public static class Game
    {
        public static string NewData()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dressup-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A fresh start in a new data folder (or the given one), at build index 0 unless a scene is named.</summary>
        public static void Start(string scene = null, string data = null, string mic = null)
        {
            Debug.echo = false;
            Host.Start(data ?? NewData(), mic, scene == null);
            if (scene != null)
            {
                Application.LoadLevel(scene);
                Player.Frame();
            }
        }

        public static void Run(params string[] commands) { foreach (string c in commands) Host.Run(c); }
        public static GameObject Find(string name) { return Host.Find(name); }
        public static bool Logged(string part) { return Debug.messages.Any(m => m.Contains(part)); }
        public static bool Native(string part) { return AndroidJavaObject.calls.Any(m => m.Contains(part)); }
        public static string[] Errors() { return Debug.messages.Where(m => m.StartsWith("Error")).ToArray(); }
    }
}
