// Stand-in for UnityEngine.Input and Screen: keys fed by the start, no pointer, a fixed screen size.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly List<KeyCode> s_Queued = new List<KeyCode>();
        static readonly List<KeyCode> s_Down = new List<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        /// <summary>
        /// Mouse buttons always read as not pressed here, and mousePosition is always zero, whereas
        /// Unity reports the real pointer state.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool multiTouchEnabled { get; set; }

        /// <summary>Keys pressed since the last frame are down for this frame only.</summary>
        internal static void NextFrame()
        {
            s_Down.Clear(); s_Down.AddRange(s_Queued);
            s_Queued.Clear();
        }
        internal static void Reset() { s_Queued.Clear(); s_Down.Clear(); }
    }

    public static class Screen
    {
        public static int width { get { return Engine.ScreenWidth; } }
        public static int height { get { return Engine.ScreenHeight; } }
    }


    /// <summary>
    /// The body is empty, so nothing happens here, whereas Unity vibrates the device on handheld
    /// platforms.
    /// </summary>
    public static class Handheld { public static void Vibrate() { } }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2
    }
}
