/*
 * Fire mode that runs its payload, DoDelayedFire, a configured delay after the base fire effect
 * succeeds. ModeTick counts the timer down by weapon delta time and fires when it reaches zero,
 * and a zero delay runs the payload at once.
 */
namespace NetGame.Weapon.WeapFire
{
    using Gameplay;
    using UnityEngine;

    public class NetWeapFireDelay : NetWeapFire
    {
        /// <summary>
        /// Seconds left until DoDelayedFire runs; 0 means no fire is pending.
        /// </summary>
        private float mDelayTimer;

        public float DelaySeconds { get; protected set; }

        public override void LoadConfig()
        {
            base.LoadConfig();
            this.DelaySeconds = PropertyStatic.EffectDelayTime;
            this.IsAutomatic = false;
        }

        private void TickDelayTimer()
        {
            if (this.mDelayTimer > 0f)
            {
                this.mDelayTimer -= TimeSource.WeaponDeltaTime(false);
                if (this.mDelayTimer <= 0f)
                {
                    this.mDelayTimer = 0f;
                    this.DoDelayedFire();
                }
            }
        }

        public override void ModeTick()
        {
            base.ModeTick();
            this.TickDelayTimer();
        }

        public override bool DoFireEffect()
        {
            if (!base.DoFireEffect())
            {
                return false;
            }
            if (this.DelaySeconds > 0f)
            {
                // A new effect overwrites any countdown in progress, so at most one delayed fire
                // is pending.
                this.mDelayTimer = this.DelaySeconds;
            }
            else
            {
                // FireCount is one lower for the duration of the immediate DoDelayedFire call and
                // is restored afterwards.
                base.FireCount--;
                this.DoDelayedFire();
                base.FireCount++;
            }
            return true;
        }

        protected virtual void DoDelayedFire()
        {
        }

        public override void PlayFiring()
        {
            this.Weapon.PlayFire();
        }
    }
}
