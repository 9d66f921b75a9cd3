// Host side of the engine stand-in: the scene registry, settings and the frame loop that the start and the tests drive.
//
// API summary (namespace UnityEngine, static class Engine):
//   Settings (set before the first scene loads):
//     ResourcesRoot        folder that Resources.Load reads ("Config/str" -> <ResourcesRoot>/Config/str[.txt]).
//     PersistentDataPath   Application.persistentDataPath (created on first use); default: <temp>/game-data.
//     ServerAddress        "host:port" on this machine; every http(s) host the game names is sent there
//                          (default: env GAME_SERVER). Unset: every WWW request fails without touching the network.
//     SavePlayerPrefs      true: PlayerPrefs are read from and saved to <PersistentDataPath>/playerprefs.txt.
//     ScreenWidth/ScreenHeight  Screen.width/height (default 1280 x 720).
//     HttpWaitSeconds      how long a frame waits for an HTTP reply begun on an earlier frame (default 30);
//                          a reply is always seen on the frame after the request, so runs repeat exactly.
//     DeviceId             what the Java side answers for getUUID.
//   RegisterScene(name, build)   scene registry for Application.LoadLevel*; build() creates the scene's root
//                                objects and wires their fields; Awake/OnEnable run after build() returns.
//                                Scene indexes follow the registration order.
//   RegisterPrefab(path, type)   Resources.Load answer for a path (or a folder prefix ending in "/"): a
//                                MonoBehaviour type makes a prefab carrying that script; another Object type
//                                (Texture2D, AudioClip...) makes a blank asset of that type.
//   LoadScene(name)              load the first scene now (no OnLevelWasLoaded, as at player start); later
//                                loads go through Application.LoadLevel*, at the end of the frame.
//   Step()                       advance the 50 fps clock: Start, Update, Invoke, coroutines,
//                                LateUpdate, due Destroy calls, then a requested level load.
//   PressKey(KeyCode)            the key is down during the next frame (Input.GetKeyDown).
//   Reset()                      destroy everything and clear the engine state, scenes and prefab mappings
//                                included (settings are kept) (tests).
//   Frame, Exceptions (exceptions the engine caught from scripts, also logged), OpenedUrls, QuitRequested,
//   LogToConsole (Debug output to standard output, default true).
// Java side (AndroidJava.cs): AndroidJavaObject.Calls records every call; the store answers unpaid through
//   BuyItemInfo_CallBack of the object the billing helper was made with ("DataMgr") unless a test's own code sets AndroidJavaObject.TestStorePaid = true.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static partial class Engine
    {
        public const float FrameTime = 0.02f;

        public static string ResourcesRoot = "Resources";
        static string s_PersistentDataPath;
        public static string PersistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null) s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }
        public static string ServerAddress = Environment.GetEnvironmentVariable("GAME_SERVER");
        public static bool SavePlayerPrefs;
        public static int ScreenWidth = 1280, ScreenHeight = 720;
        public static float HttpWaitSeconds = 30f;
        public static bool LogToConsole = true;
        /// <summary>The device id the Java side answers for getUUID.</summary>
        public static string DeviceId = "headless-device-0001";

        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested;
        public static int Frame { get { return Time.s_FrameCount; } }

        static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly List<KeyValuePair<string, Type>> s_Prefabs = new List<KeyValuePair<string, Type>>();

        public static void RegisterScene(string name, Action build)
        {
            s_Scenes.RemoveAll(kv => kv.Key == name);
            s_Scenes.Add(new KeyValuePair<string, Action>(name, build));
        }
        public static void RegisterPrefab(string path, Type type)
        {
            s_Prefabs.RemoveAll(kv => kv.Key == path);
            s_Prefabs.Add(new KeyValuePair<string, Type>(path, type));
        }
        internal static int SceneIndex(string name) { return s_Scenes.FindIndex(kv => kv.Key == name); }

        public static void PressKey(KeyCode key) { Input.s_Queued.Add(key); }

        public static void LoadScene(string name)
        {
            s_MainThread = System.Threading.Thread.CurrentThread.ManagedThreadId;
            DoLoadLevel(name, false);
        }

        internal static int s_MainThread;
        public static void Step()
        {
            s_MainThread = System.Threading.Thread.CurrentThread.ManagedThreadId;
            Time.s_FrameCount++;
            Time.s_Time += FrameTime;
            Input.NextFrame();
            WWW.CompleteRequests();
            AndroidJavaObject.DeliverCallbacks();
            RunStarts();
            ForEachBehaviour(MsgUpdate, null);
            RunInvokes();
            RunCoroutines();
            ForEachBehaviour(MsgLateUpdate, null);
            RunDestroys();
            RunLevelLoad();
        }

        public static void Reset()
        {
            s_Suspend = 0;
            s_PendingRefresh.Clear();
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
            s_Objects.Clear(); s_Behaviours.Clear(); s_Invokes.Clear(); s_Coroutines.Clear(); s_DestroyQueue.Clear();
            s_Scenes.Clear(); s_Prefabs.Clear(); Resources.s_Cache.Clear();
            s_LoadRequest = null; s_AsyncLoad = null; s_LoadedLevelName = "";
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset();
            WWW.Reset();
            AndroidJavaObject.Reset();
            Random.Reset();
            Exceptions.Clear(); OpenedUrls.Clear(); QuitRequested = false;
            Application.s_LogCallback = null;
        }
    }
}
