// Part of the stand-in for the engine (see shared/ENGINE.md): game time; one frame is 0.02 s scaled by timeScale.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Time
    {
        internal static float s_TimeScale = 1f;
        internal static int s_FrameCount;

        public static float time { get { return (float)Engine.s_Time; } }
        public static float deltaTime { get { return 0.02f * s_TimeScale; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value < 0f ? 0f : value; } }
        internal static int frameCount { get { return s_FrameCount; } }
    }
}
