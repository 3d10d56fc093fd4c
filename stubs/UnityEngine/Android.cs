// Stand-in for the Android native layer (AndroidJavaClass/AndroidJavaObject): logs each call as "[android] Name(args)" and sends the replies the native side sends; billing never pays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> calls = new List<string>();
        protected readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }
        /// <summary>
        /// Dispose releases nothing in this stub, whereas Unity's AndroidJavaObject frees its Java
        /// reference.
        /// </summary>
        public void Dispose() { }

        public void Call(string method, params object[] args) { Reply(method, args); }
        /// <summary>
        /// Returns the canned reply cast to T, which is null for most methods, where Unity returns
        /// the Java result; a value-type T then throws on the null.
        /// </summary>
        public T Call<T>(string method, params object[] args) { return (T)Reply(method, args); }
        public void CallStatic(string method, params object[] args) { Reply(method, args); }
        public T CallStatic<T>(string method, params object[] args) { return (T)Reply(method, args); }

        object Reply(string method, object[] args)
        {
            string line = "[android] " + method + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject o ? o.className : a is Delegate ? "runnable" : Convert.ToString(a))) + ")";
            calls.Add(line);
            Debug.Log(line);
            string id = args.Length > 0 ? Convert.ToString(args[0]) : "";
            switch (method)
            {
                case "CMSLoadingStarted":
                    Player.SendNative("ZenvirixCMS", "OnCMSReady", "true");
                    Player.SendNative("ZenvirixCMS", "HideFakeLoadingCallback", "");
                    break;
                case "IsBannerAvailable": Player.SendNative("ZenvirixCMS", "BannerStatus", "NotReady"); break;
                case "ShowExitInterstitial": Player.SendNative("ZenvirixCMS", "InterstitialStatus", "NotReady#" + id); break;
                case "IsVideoRewardAvailable": Player.SendNative("ZenvirixCMS", "VideoRewardStatus", "Ready#" + id); break;
                case "ShowVideoReward":
                    foreach (string status in new[] { "Started#", "Ended#", "Reward#" }) Player.SendNative("ZenvirixCMS", "VideoRewardStatus", status + id);
                    break;
                case "returnGalleryFolder":
                    return Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Gallery")).FullName + "/";
                case "checkPermissionAndRun": Player.SendNativeToScript("TakeScreenShotAndSave", "CopyScreenShot", ""); break;
                case "runOnUiThread": ((AndroidJavaRunnable)args[0])(); break;
                case "CreateInstance": return new AndroidJavaObject(className);
            }
            return null;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string field)
        {
            calls.Add("[android] " + className + "." + field);
            // Gives a new object for any field and any T instead of reading a Java static field.
            return (T)(object)new AndroidJavaObject(field == "currentActivity" ? "activity" : field);
        }
    }
}
