using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// The game's clock. Real time runs on regardless; game time stops while paused or frozen and
    /// runs at the current time scale, which the scaled-time entries (slow motion) set. Pause also
    /// stops the engine (Time.timeScale 0), Freeze only the game clock. The getters take a flag:
    /// true asks for real time, false for game time.
    /// </summary>
    public class TimeSource
    {
        /// <summary>
        /// The slot a scaled-time entry takes; a new entry replaces the one in its slot.
        /// </summary>
        public enum ScaledTimeType
        {
            Env,
            SmoothValue,
        }

        private class ScaledTime
        {
            public float Scale;
            public float FadeIn;
            public float Hold;
            public float FadeOut;
            public bool Keep;
            public float StartTime;

            /// <summary>
            /// The scale at real time now: eases from 1 to Scale over FadeIn, holds it for Hold (for
            /// ever when Keep), eases back to 1 over FadeOut. Returns false once it has ended.
            /// </summary>
            public bool Evaluate(float now, out float scale)
            {
                float t = now - StartTime;
                if (t < FadeIn)
                {
                    scale = Mathf.Lerp(1f, Scale, t / FadeIn);
                    return true;
                }
                t -= FadeIn;
                if (Keep || t < Hold)
                {
                    scale = Scale;
                    return true;
                }
                t -= Hold;
                if (t < FadeOut)
                {
                    scale = Mathf.Lerp(Scale, 1f, t / FadeOut);
                    return true;
                }
                scale = 1f;
                return false;
            }
        }

        private static readonly Dictionary<ScaledTimeType, ScaledTime> sScaledTimes = new Dictionary<ScaledTimeType, ScaledTime>();
        private static bool sPaused;
        private static bool sFrozen;
        private static float sScale = 1f;
        private static float sGameTime;
        private static float sGameDeltaTime;
        private static float sRealDeltaTime;
        private static float sLastRealTime;
        private static int sLastFrame = -1;

        private float mStartTime;

        /// <summary>
        /// Marks the start of this time scope.
        /// </summary>
        public void InitStartTime()
        {
            mStartTime = UnityEngine.Time.realtimeSinceStartup;
            Advance();
        }

        /// <summary>
        /// Brings the clocks up to the current frame.
        /// </summary>
        public void ScopedUpdate()
        {
            Advance();
        }

        /// <summary>
        /// Advances the clocks once per frame; every getter calls it first.
        /// </summary>
        private static void Advance()
        {
            if (sLastFrame == UnityEngine.Time.frameCount)
            {
                return;
            }
            sLastFrame = UnityEngine.Time.frameCount;
            float now = UnityEngine.Time.realtimeSinceStartup;
            sRealDeltaTime = now - sLastRealTime;
            sLastRealTime = now;

            RefreshScale(now);

            sGameDeltaTime = (sPaused || sFrozen) ? 0f : Mathf.Min(sRealDeltaTime, UnityEngine.Time.maximumDeltaTime) * sScale;
            sGameTime += sGameDeltaTime;
        }

        /// <summary>
        /// Recomputes the time scale from the entries at real time now and drops ended entries.
        /// </summary>
        private static void RefreshScale(float now)
        {
            float scale = 1f;
            List<ScaledTimeType> ended = new List<ScaledTimeType>();
            foreach (KeyValuePair<ScaledTimeType, ScaledTime> pair in sScaledTimes)
            {
                float entryScale;
                if (pair.Value.Evaluate(now, out entryScale))
                {
                    scale *= entryScale;
                }
                else
                {
                    ended.Add(pair.Key);
                }
            }
            foreach (ScaledTimeType type in ended)
            {
                sScaledTimes.Remove(type);
            }
            sScale = scale;
            UnityEngine.Time.timeScale = sPaused ? 0f : sScale;

        }

        /// <summary>
        /// The current scale of game time.
        /// </summary>
        public static float TimeScale
        {
            get { Advance(); return sScale; }
        }

        /// <summary>
        /// Game time.
        /// </summary>
        public static float Time
        {
            get { return GetTime(false); }
        }

        public static float S_RealDeltaTime
        {
            get { return GetDeltaTime(true); }
        }

        /// <summary>
        /// Real time since startup, or game time.
        /// </summary>
        public static float GetTime(bool real)
        {
            Advance();
            return real ? UnityEngine.Time.realtimeSinceStartup : sGameTime;
        }

        /// <summary>
        /// The length of this frame in real time, or in game time (0 while paused or frozen).
        /// </summary>
        public static float GetDeltaTime(bool real)
        {
            Advance();
            return real ? sRealDeltaTime : sGameDeltaTime;
        }

        /// <summary>
        /// The physics step, in real time or scaled like game time.
        /// </summary>
        public static float GetFixedDeltaTime(bool real)
        {
            Advance();
            if (real)
            {
                return UnityEngine.Time.fixedDeltaTime;
            }
            return (sPaused || sFrozen) ? 0f : UnityEngine.Time.fixedDeltaTime * sScale;
        }

        public static float GetTime() { return GetTime(false); }
        public static float CurrentTime(bool real) { return GetTime(real); }
        public static float GetCurrentTime(bool real) { return GetTime(real); }
        public static float GetTimeSinceStartup(bool real) { return GetTime(real); }
        public static float WeaponTime(bool real) { return GetTime(real); }
        public static float GetCurrentBattleTime(bool real) { return GetTime(real); }

        public static float GetDeltaTime() { return GetDeltaTime(false); }
        public static float DeltaTime(bool real) { return GetDeltaTime(real); }
        public static float WeaponDeltaTime(bool real) { return GetDeltaTime(real); }
        public static float CalculateDeltaTime(bool real) { return GetDeltaTime(real); }
        public static float CalculateRealDeltaTime() { return GetDeltaTime(true); }
        public static float GetFixedDeltaTime() { return GetFixedDeltaTime(false); }

        /// <summary>
        /// Stops game time and the engine until Resume.
        /// </summary>
        public static void Pause()
        {
            Advance();
            sPaused = true;
            UnityEngine.Time.timeScale = 0f;
        }

        /// <summary>
        /// Stops game time until Resume; the engine and real time run on.
        /// </summary>
        public static void Freeze()
        {
            Advance();
            sFrozen = true;
        }

        /// <summary>
        /// Ends Pause and Freeze.
        /// </summary>
        public static void Resume()
        {
            Advance();
            sPaused = false;
            sFrozen = false;
            UnityEngine.Time.timeScale = sScale;
        }

        /// <summary>
        /// Puts a scaled-time entry in the slot of its type: game time eases to scale over fadeIn,
        /// stays there for duration (until replaced when keep), and eases back over fadeOut. All
        /// times are real seconds.
        /// </summary>
        public static void SetTimeScale(float duration, ScaledTimeType type, float scale, float fadeIn, float fadeOut, bool keep)
        {
            Advance();
            ScaledTime entry = new ScaledTime();
            entry.Scale = scale;
            entry.FadeIn = fadeIn;
            entry.Hold = duration;
            entry.FadeOut = fadeOut;
            entry.Keep = keep;
            entry.StartTime = UnityEngine.Time.realtimeSinceStartup;
            sScaledTimes[type] = entry;
            RefreshScale(entry.StartTime);
        }

        public static void SetScaledTime(float duration, ScaledTimeType type, float scale, float fadeIn, float fadeOut, bool keep) { SetTimeScale(duration, type, scale, fadeIn, fadeOut, keep); }

        /// <summary>
        /// A named entry: game time eases to scale over durationMs milliseconds (and stays there when keep).
        /// The name and description only label the entry.
        /// </summary>
        public static void AddScaledTime(string name, ScaledTimeType type, string description, float scale, int durationMs, bool keep)
        {
            SetTimeScale(0f, type, scale, durationMs / 1000f, 0f, keep);
        }

        /// <summary>
        /// Drops every scaled-time entry and ends Pause and Freeze.
        /// </summary>
        public static void ResetAll()
        {
            sScaledTimes.Clear();
            RefreshScale(UnityEngine.Time.realtimeSinceStartup);
            Resume();
        }

        /// <summary>
        /// Whether the reconnect prompt is up (the pause screen is not opened over it).
        /// </summary>
        public static bool IsReconnectOpened()
        {
            return BehaviourLocator<NetReconnMessage, UISystem.NetReconnMessageBhvr>.GetInstance().isActive;
        }

        /// <summary>
        /// Whether the announcement board is up.
        /// </summary>
        public static bool IsAnnouncementOpened()
        {
            return BehaviourLocator<NoticeWindow, GonggaoBhvr>.GetInstance().isActive;
        }
    }
}
