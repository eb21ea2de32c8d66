// Stand-in for the Unity engine (UnityEngine.Time): game time that the frame loop advances by a fixed step
// per frame, scaled by timeScale; realtimeSinceStartup counts the unscaled frame time.
namespace UnityEngine
{
    public static class Time
    {
        static float s_Time, s_DeltaTime, s_UnscaledTime, s_UnscaledDeltaTime, s_FixedTime, s_LevelLoadTime;
        static float s_TimeScale = 1f;
        static float s_FixedDeltaTime = 0.02f;
        static bool s_InFixedStep;
        static int s_FrameCount;

        public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }
        public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; } }
        /// <summary>
        /// Gives the raw scaled frame delta in this stub, while Unity smooths deltaTime over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime { get { return s_DeltaTime; } }
        /// <summary>
        /// Advances only by the deltas passed to BeginFrame in this stub, while Unity reads the
        /// real clock since startup.
        /// </summary>
        public static float realtimeSinceStartup { get { return s_UnscaledTime; } }
        public static float timeSinceLevelLoad { get { return s_Time - s_LevelLoadTime; } }
        public static int frameCount { get { return s_FrameCount; } }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value > 0.0001f ? value : 0.0001f; }
        }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        internal static void ResetClock()
        {
            s_Time = s_DeltaTime = s_UnscaledTime = s_UnscaledDeltaTime = s_FixedTime = s_LevelLoadTime = 0f;
            s_TimeScale = 1f;
            s_FixedDeltaTime = 0.02f;
            s_FrameCount = 0;
            s_InFixedStep = false;
        }

        internal static void BeginFrame(float unscaledDelta)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = unscaledDelta;
            s_UnscaledTime += unscaledDelta;
            s_DeltaTime = System.Math.Min(unscaledDelta, maximumDeltaTime) * s_TimeScale;
            s_Time += s_DeltaTime;
        }

        internal static void BeginFixedStep()
        {
            s_FixedTime += s_FixedDeltaTime;
            s_InFixedStep = true;
        }

        internal static void EndFixedStep() { s_InFixedStep = false; }

        internal static void OnLevelLoaded() { s_LevelLoadTime = s_Time; }
    }
}
