// Stand-in for UnityEngine.Application and AsyncOperation: platform, folders, URLs, quitting and level loading.
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        internal static LogCallback s_LogCallback;

        /// <summary>
        /// Always Android in this stub, whereas Unity reports the platform that is actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string persistentDataPath { get { return Engine.PersistentDataPath; } }
        public static string streamingAssetsPath { get { return Path.GetFullPath(Path.Combine(Engine.ResourcesRoot, "StreamingAssets")); } }
        public static int targetFrameRate { get; set; }

        public static void RegisterLogCallback(LogCallback handler) { s_LogCallback = handler; }
        /// <summary>
        /// Only records and logs the URL here; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
        public static void Quit() { Engine.QuitRequested = true; }

        public static string loadedLevelName { get { return Engine.s_LoadedLevelName; } }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoadAsync(name); }
    }

    /// <summary>A background job; a level load stops at progress 0.9 until allowSceneActivation is true.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string m_Level;
        internal int m_Frame;
        internal float m_Progress;
        internal bool m_Done;
        public bool isDone { get { return m_Done; } }
        public float progress { get { return m_Progress; } }
        public bool allowSceneActivation { get; set; } = true;
    }
}
