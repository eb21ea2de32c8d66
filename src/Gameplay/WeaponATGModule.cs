using GameBase;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Gameplay
{
    public sealed partial class BurstFireComponent : ClockSource
    {
        private int delayTime;
        private int reloadTime;
        private int firstRepeatTime;
        private string autoAim;
        private bool useFirstRepeatTime;

        private AnimationCurve cameraEffect;

        private bool isReloadBullet;

        private float[] roundReloadTime = new float[2];

        private ItemWeapon[] itemProp = new ItemWeapon[2];

        public float cooldown = 1.0f;
        public float autoAimDelay = 10f;
        
        private float[] firsReleaseArray;
        private float[] repeatArray;
        private bool[] isAutoAim;
        private bool isFirstBullet;

        float firstBullet;
        float numberInterval;
        float lastFireTime;
        private Weapon mCurWeapon;

        public BurstFireComponent()
        {
            isFirstBullet = true;
        }

        private bool mZooming;
        private bool mLaserOn;

        /// <summary>
        /// True while looking through the scope.
        /// </summary>
        public bool IsZooming()
        {
            return mZooming;
        }

        /// <summary>
        /// Goes into or out of the scope, if the mode has one.
        /// </summary>
        public void SwitchTelescope()
        {
            mZooming = IsTelescope && !mZooming;
        }

        public override float GetDefaultFov()
        {
            return mZooming && ItemWeapon != null ? ItemWeapon.WeaponFOV2 : base.GetDefaultFov();
        }

        /// <summary>
        /// The laser sight is on while the owner aims through the scope.
        /// </summary>
        public void UpdateLaserState()
        {
            mLaserOn = mZooming;
        }

        /// <summary>
        /// A bolt-action weapon kicks after each shot while the bolt is worked; true between shots.
        /// </summary>
        public bool IfCanShockAfterBolt()
        {
            return ItemWeapon != null && ItemWeapon.PumpAm > 0 && !IsShotIntervalOver();
        }

        public override void OnPutDown()
        {
            base.OnPutDown();
            mZooming = false;
        }

        /// <summary>
        /// The first wait covers the combined delay from both GetShotDelay calls; the bullet is marked as
        /// reloading for the whole sequence.
        /// </summary>
        private IEnumerator FireSequence()
        {
            float delay = GetShotDelay(true, 0) + GetShotDelay(false, firstRepeatTime);
            OnReloadStart();
            isReloadBullet = true;
            yield return new WaitForSeconds(delay);

            // The reload step only runs if the main fire mode's IsContinuousReload check passes after the delay.
            if (mCurWeapon.MainFireMode.IsContinuousReload())
            {
                reloadTime = firstRepeatTime;
                ScheduleNextShot(reloadTime);
                SetFiring(true);
            }
            // Resets so the next burst starts fresh from its first bullet.
            firstRepeatTime = 0;
            isFirstBullet = true;
            // A short extra wait keeps isReloadBullet set briefly after the reset.
            yield return new WaitForSeconds(0.1f);

            isReloadBullet = false;
        }

        /// <summary>
        /// Auto-aim turns on after autoAimDelay seconds, 10 by default, and is skipped if the
        /// target is null.
        /// </summary>
        private IEnumerator AutoAimSequence(AutoAiming autoAimTarget)
        {
            yield return new WaitForSeconds(autoAimDelay);
            if (autoAimTarget != null)
            {
                autoAimTarget.AutoAim(true);
            }
        }
    }

    public class ContinuousFireComponent : ClockSource
    {
        protected float reloadDelay;

        private IEnumerator ContinuousFireSequence(float time)
        {
            // The wait is scaled by timeScale, and WaitForSeconds is itself scaled too, so the
            // real delay is time squared over timeScale... the real delay is time unchanged only
            // when timeScale is 1.
            yield return new WaitForSeconds(time * Time.timeScale);
            // mAmmoPerShot is lowered only for the duration of the call and restored afterwards.
            mAmmoPerShot -= 1;
            FireShot();
            mAmmoPerShot += 1;
        }
    }
}
