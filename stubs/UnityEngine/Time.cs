// Stand-in for UnityEngine.Time: the engine's game clock, 50 frames a second.
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_Time;
        internal static int s_FrameCount;

        public static float time { get { return s_Time; } }
        public static float deltaTime { get { return Engine.FrameTime; } }

        internal static void Reset() { s_Time = 0f; s_FrameCount = 0; }
    }
}
