using UnityEngine;
using GameBase;

namespace Gameplay
{
    /// <summary>
    /// The automatic fire mode: keeps firing while the trigger is held (unless IsContinuous is
    /// switched off). It can also turn its fire effect off, settle the owner's recoil and lock the
    /// target under the crosshair for homing shots.
    /// </summary>
    public class AutoFireMode : ClockSource
    {
        /// <summary>
        /// Tuning values the subclasses set in their constructors.
        /// </summary>
        protected bool hww;
        protected int icm;
        protected bool icg;
        protected float hwu;
        protected float hwv;

        private bool mEffectEnabled = true;
        private MonoBehaviour mHomingTarget;

        public AutoFireMode()
        {
            isRepeat = true;
        }

        public bool IsContinuous
        {
            get { return isRepeat; }
            set { isRepeat = value; }
        }

        public void SetEffectEnabled(bool enabled)
        {
            mEffectEnabled = enabled;
        }

        /// <summary>
        /// Shows or hides the weapon's fire effect as SetEffectEnabled chose.
        /// </summary>
        public void ControlEffect()
        {
            if (mWeapon != null)
            {
                mWeapon.IsShowBulletTrail = mEffectEnabled;
            }
        }

        /// <summary>
        /// Takes the recoil kick off the owner's view.
        /// </summary>
        public void RecoilRecover()
        {
            if (mWeapon != null && mWeapon.Instigator != null)
            {
                mWeapon.Instigator.PunchViewAngle = Vector3.zero;
            }
        }

        /// <summary>
        /// Locks the target now under the crosshair.
        /// </summary>
        public void SetHomingTarget()
        {
            mHomingTarget = mWeapon != null ? mWeapon.GetAimingTarget() : null;
        }
    }
}
