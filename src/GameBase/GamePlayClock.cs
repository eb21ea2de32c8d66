/*
 * Tracks elapsed play time and counts down the player's remaining life time, posting a message or
 * dealing damage as that countdown crosses set thresholds. Initialize publishes the instance
 * through the static Instance and Destroy clears it, so Instance is null outside that span.
 * StartClock records the start time that GetGameTime subtracts from. Update, called each frame,
 * counts the life timer down. On crossing two seconds it posts an alert message, on crossing one
 * second a warning message, and on reaching zero it deals the main pawn damage equal to its
 * current health.
 */
using UnityEngine;

using CSVData;
using Gameplay;

namespace GameBase
{
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.
    public class GamePlayClock : Actor, ObNPMemberBase
    {
        /// <summary>
        /// Set by Initialize and reset to null by Destroy, so callers of Instance must handle null
        /// before or after that span.
        /// </summary>
        private static GamePlayClock sInstance;
        /// <summary>
        /// Get the GamePlayClock
        /// </summary>
        public static GamePlayClock Instance
        {
            get
            {
                return GamePlayClock.sInstance;
            }
        }
        /// <summary>
        /// the game time
        /// </summary>
        private float mGameStartTime;
        /// <summary>
        /// the player's life time
        /// </summary>
        private float mLifeTime;

        public override void Initialize()
        {
            GamePlayClock.sInstance = this;
        }

        /// <summary>
        /// Destroy this game play clock
        /// </summary>
        public override void Destroy()
        {
            GamePlayClock.sInstance = null;
            base.Destroy();
        }

        /// <summary>
        /// Begin the clock count
        /// </summary>
        public void StartClock()
        {
            // The start stamp uses the same TimeSource.CurrentTime(false) reading as GetGameTime,
            // so both stay on one time base.
            mGameStartTime = TimeSource.CurrentTime(false);
        }

        /// <summary>
        /// Get the game play time
        /// </summary>
        public float GetGameTime()
        {
            // Seconds since StartClock. Before StartClock the stamp is still 0, so this returns
            // the raw current time.
            return TimeSource.CurrentTime(false) - mGameStartTime;
        }

        /// <summary>
        /// Update the clock
        /// </summary>
        public void Update()
        {
            // The countdown only runs while positive; at or below zero Update does nothing.
            if (mLifeTime > 0.00000000f)
            {
                float lastLifeTime;
                lastLifeTime = mLifeTime;
                // lastLifeTime keeps the value from before this frame's step, so each threshold
                // fires only on the frame that crosses it.
                mLifeTime -= TimeSource.CalculateDeltaTime(false);
                if (lastLifeTime > 2.00000000f)
                {
                    if (mLifeTime <= 2.00000000f)
                    {
                        this.OnLifeTimerAlert();
                        // Returning here allows at most one callback per frame. If one step drops
                        // the timer from 2.5 to 0.5, only the alert fires, and the next frame
                        // starts at 0.5, which is below the one-second check.
                        return;
                    }
                }
                if (lastLifeTime > 1.00000000f)
                {
                    if (mLifeTime <= 1.00000000f)
                    {
                        this.OnLifeTimerWarning();
                        return;
                    }
                }
                if (lastLifeTime > 0.00000000f)
                {
                    if (mLifeTime <= 0.00000000f)
                    {
                        this.OnLifeTimerExpired();
                        // After expiry the timer is set to 9999 rather than 0, so the countdown
                        // keeps running and the thresholds are only crossed again after that many
                        // seconds.
                        mLifeTime = 9999.00000000f;
                    }
                }
            }
        }

        /// <summary>
        /// Reset timer
        /// </summary>
        public void ResetPlayerLifeTimer()
        {
        }

        private void OnLifeTimerAlert()
        {
            GameMessage.ReceiveMessage(GameMessage.EGameMsgType.GCM_LIFETIMER_ALERT, new object[0]);
        }

        private void OnLifeTimerWarning()
        {
            GameMessage.ReceiveMessage(GameMessage.EGameMsgType.GCM_LIFETIMER_WARNING, new object[0]);
        }

        private void OnLifeTimerExpired()
        {
            Pawn pawn;
            // Only a main character that is a Pawn is damaged; otherwise expiry only resets the
            // timer.
            pawn = (Shortcut.GetMainChar() as Pawn);
            if (pawn != null)
            {
                DamageParam args;
                args = DamageParam.Pop();
                // The damage amount is the pawn's current HP read from its secure value. It is
                // applied at the pawn's own position with Vector3.zero as the second argument and
                // an NPC attacker type.
                args.SetParam(pawn.Position, Vector3.zero, SecureFloat.GetValue(pawn.DynProperty.CurHp), AttackerType.NPC, null, 0, HitBoxPos.BoundCenter, 0, BulletGUID.GenerateBulletGUID(), -1000.00000000f, -1.00000000f);
                
                pawn.TakeDamage(args);
                // The object obtained with Pop is handed back with PushBack once TakeDamage has
                // used it, so it must not be kept after this call.
                args.PushBack();
            }
        }
    }
#pragma warning restore 0168 // variable declared but not used.
#pragma warning restore 0219 // variable assigned but not used.
#pragma warning restore 0414 // private field assigned but not used.
}
