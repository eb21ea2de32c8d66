using UnityEngine;
using GameBase;

namespace Gameplay
{
    /// <summary>
    /// Base of a weapon's fire modes (one component per trigger). The weapon calls StartFire when
    /// its trigger is pressed (StartFireTime is then now plus FireDelay), StopFire when it is let go,
    /// and FireTrigger every tick: from StartFireTime on, a shot is fired every ShootInterval while
    /// the trigger is held (only one shot, or one burst, unless the mode repeats). A shot spends
    /// ammo, plays the fire animation and deals the weapon's damage to what the crosshair is on.
    /// </summary>
    public class ClockSource : MonoBehaviour
    {
        protected WeaponBase mWeapon;
        protected int mMode;
        protected ItemWeapon mItemWeapon;

        /// <summary>
        /// Keeps firing while the trigger is held.
        /// </summary>
        protected bool isRepeat;

        /// <summary>
        /// Ammo one shot spends.
        /// </summary>
        protected int mAmmoPerShot = 1;

        private bool mFireKeepDown;
        private float mStartFireTime;
        private bool mFiring;
        private float mNextShotTime;
        private float mLastShotTime = -1000f;
        private int mShotsFired;
        private float mShootFactor = 1f;
        private int mLoopFiringAni;
        private bool mIsTelescope;

        /// <summary>
        /// Game time used by the weapons (stops while the game is paused).
        /// </summary>
        public static float Now()
        {
            return TimeSource.WeaponTime(false);
        }

        public static float GetTime() { return Now(); }
        public static float GetWorldSecond() { return Now(); }

        public static float RealtimeSinceStartup()
        {
            return TimeSource.GetTime(true);
        }

        public ItemWeapon ItemWeapon
        {
            get { return mItemWeapon; }
        }

        public bool FireKeepDown
        {
            get { return mFireKeepDown; }
            set { mFireKeepDown = value; }
        }

        /// <summary>
        /// When the first shot of the current press is due.
        /// </summary>
        public float StartFireTime
        {
            get { return mStartFireTime; }
            set { mStartFireTime = value; }
        }

        /// <summary>
        /// Wait from the press to the first shot.
        /// </summary>
        public float FireDelay
        {
            get { return mItemWeapon != null ? mItemWeapon.PreFireTime : 0f; }
        }

        /// <summary>
        /// Scales the time between shots.
        /// </summary>
        public float ShootFactor
        {
            get { return mShootFactor; }
            set { mShootFactor = value; }
        }

        /// <summary>
        /// Above 0 when the fire animation loops while the trigger is held.
        /// </summary>
        public int LoopFiringAni
        {
            get { return mLoopFiringAni; }
            set { mLoopFiringAni = value; }
        }

        /// <summary>
        /// The mode has a scope.
        /// </summary>
        public bool IsTelescope
        {
            get { return mIsTelescope; }
            set { mIsTelescope = value; }
        }

        public bool IsFiring
        {
            get { return mFiring; }
        }

        public virtual void Init(WeaponBase weapon, int mode, ItemWeapon itemWeapon)
        {
            mWeapon = weapon;
            mMode = mode;
            mItemWeapon = itemWeapon;
        }

        public void InitComponent(WeaponBase weapon, int mode, ItemWeapon itemWeapon) { Init(weapon, mode, itemWeapon); }
        public void init(WeaponBase weapon, int mode, ItemWeapon itemWeapon) { Init(weapon, mode, itemWeapon); }

        /// <summary>
        /// Takes the mode's settings from its item once the weapon is configured.
        /// </summary>
        public virtual void PreApplyConfig()
        {
            mLoopFiringAni = isRepeat ? 1 : 0;
            mIsTelescope = mItemWeapon != null && mItemWeapon.WeaponFOV2 > 0f;
        }

        /// <summary>
        /// Seconds between two shots.
        /// </summary>
        public float ShootInterval
        {
            get { return (mItemWeapon != null ? mItemWeapon.ShootInterval : 0f) * mShootFactor; }
        }

        /// <summary>
        /// True once the time between shots has passed since the last shot.
        /// </summary>
        public bool IsShotIntervalOver()
        {
            return Now() >= mLastShotTime + ShootInterval;
        }

        public bool IsInDelay()
        {
            return mFiring && Now() < mStartFireTime;
        }

        public bool IsInFiring()
        {
            return mFiring && Now() >= mStartFireTime;
        }

        public bool IsFireStopped()
        {
            return !mFiring;
        }

        public bool CanFire()
        {
            return mWeapon != null && mWeapon.IsEnableFire && mWeapon.GetAmmoAmount(mMode) >= mAmmoPerShot;
        }

        public virtual void StartFire()
        {
            mFiring = true;
            mNextShotTime = mStartFireTime;
            mShotsFired = 0;
        }

        public virtual void StopFire()
        {
            mFiring = false;
        }

        public void ClearFireTime()
        {
            mStartFireTime = 0f;
        }

        /// <summary>
        /// Fires the shots that are due this tick.
        /// </summary>
        public virtual void FireTrigger()
        {
            if (!mFiring || mWeapon == null || !mWeapon.IsEnableFire)
            {
                return;
            }
            float now = Now();
            while (mFiring && now >= mNextShotTime)
            {
                if (mWeapon.GetAmmoAmount(mMode) < mAmmoPerShot)
                {
                    StopFire();
                    return;
                }
                FireShot();
                mShotsFired++;
                float interval = ShootInterval;
                mNextShotTime = (interval > 0f ? mNextShotTime : now) + interval;
                int burst = mItemWeapon != null && mItemWeapon.BurstFireCount > 1 ? mItemWeapon.BurstFireCount : 1;
                if (!isRepeat && mShotsFired >= burst)
                {
                    StopFire();
                }
                if (interval <= 0f)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// One shot: spends mAmmoPerShot ammo, plays the fire animation and hits the target under the
        /// crosshair with the weapon's damage.
        /// </summary>
        protected void FireShot()
        {
            mLastShotTime = Now();
            if (mAmmoPerShot > 0)
            {
                mWeapon.ConsumeAmmo(mMode, mAmmoPerShot);
            }
            mWeapon.PlayFire(mLoopFiringAni > 0, mMode);
            if (mItemWeapon == null)
            {
                return;
            }

            PawnBase shooter = mWeapon.Instigator;
            MonoBehaviour target = mWeapon.GetAimingTarget();
            Vector3 start = mWeapon.GetFirePosition();
            Vector3 hitPos = mWeapon.LastAimingPoint;
            Vector3 dir = (hitPos - start).normalized;
            mWeapon.DamageTraceStart = start;
            mWeapon.DamageTraceDir = dir;
            if (target == null || (target is PawnBase && shooter != null && ((PawnBase)target).IsTeammate(shooter)))
            {
                return;
            }

            DamageParam param = DamageParam.Pop();
            param.SetParam(hitPos, dir, mItemWeapon.Damage, AttackerType.bullet, shooter, mItemWeapon.ItemTypeId, HitBoxPos.Body, 0, BulletGUID.GenerateBulletGUID(), mItemWeapon.WeapCriticalHitRate);
            if (target is PawnBase)
            {
                ((PawnBase)target).TakeDamage(param);
            }
            else if (target is AttackalbeObj)
            {
                ((AttackalbeObj)target).TakeDamage(param);
            }
            param.PushBack();
        }

        /// <summary>
        /// The wait before a shot: FireDelay for the first one, repeat shot intervals otherwise.
        /// </summary>
        protected float GetShotDelay(bool first, int repeat)
        {
            return first ? FireDelay : repeat * ShootInterval;
        }

        /// <summary>
        /// Puts the next shot repeat shot intervals from now.
        /// </summary>
        protected void ScheduleNextShot(int repeat)
        {
            mNextShotTime = Now() + repeat * ShootInterval;
        }

        protected void SetFiring(bool fire)
        {
            if (fire)
            {
                StartFire();
            }
            else
            {
                StopFire();
            }
        }

        /// <summary>
        /// 0: the weapon is never reloaded; 1: it reloads its clip.
        /// </summary>
        public virtual int GetReloadMode()
        {
            return mItemWeapon != null && mItemWeapon.CartridgeCapacity > 0 ? 1 : 0;
        }

        /// <summary>
        /// The mode keeps firing through a reload (it reloads one round at a time).
        /// </summary>
        public virtual bool IsContinuousReload()
        {
            return mItemWeapon != null && mItemWeapon.PumpAm > 0;
        }

        /// <summary>
        /// Reloading takes no rounds from the reserve.
        /// </summary>
        public virtual bool IsInfiniteForceReload()
        {
            return false;
        }

        /// <summary>
        /// The mode cannot fire now (it is cooling down after its last shot).
        /// </summary>
        public virtual bool IsOverloaded()
        {
            return !IsShotIntervalOver() && !mFiring;
        }

        /// <summary>
        /// The field of view while this mode is held: the scope's when scoped.
        /// </summary>
        public virtual float GetDefaultFov()
        {
            return mItemWeapon != null ? mItemWeapon.WeaponFOV : 0f;
        }

        public virtual void OnBringUp()
        {
        }

        public virtual void OnSelectAnimEnd()
        {
        }

        /// <summary>
        /// Putting the weapon down lets go of the trigger.
        /// </summary>
        public virtual void OnPutDown()
        {
            StopFire();
            mFireKeepDown = false;
        }

        public virtual void OnPutDownAnimEnd()
        {
        }

        /// <summary>
        /// A reload stops the fire.
        /// </summary>
        public virtual void OnReloadStart()
        {
            StopFire();
        }
    }
}
