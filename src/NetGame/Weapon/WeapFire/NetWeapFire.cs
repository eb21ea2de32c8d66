using Gameplay;
using ShareCode.AC;
using UnityEngine;

namespace NetGame.Weapon.WeapFire
{
    /// <summary>
    /// One fire logic of a net weapon (one EFireMode slot). While the trigger is held (IsFiring) it
    /// fires a shot each time NextFireTime is reached: a non-automatic mode fires once per press.
    /// Times are weapon time (TimeSource.WeaponTime).
    /// </summary>
    public class NetWeapFire
    {
        private NetWeaponBase mWeapon;

        private int mMode;

        public NetWeaponBase Weapon
        {
            get { return mWeapon; }
        }

        public int Mode
        {
            get { return mMode; }
        }

        public WeaponPropertyStatic PropertyStatic
        {
            get { return mWeapon.PropertyStatic; }
        }

        public bool IsFiring { get; protected set; }

        /// <summary>
        /// A non-automatic mode has fired and waits for the trigger to be released.
        /// </summary>
        public bool IsWaitForRelease { get; protected set; }

        public bool IsAutomatic { get; set; }

        public bool IsAutomaticPlayFireLoop { get; protected set; }

        public bool IsFireOnRelease { get; protected set; }

        /// <summary>
        /// While this mode fires, the weapon's other modes may not.
        /// </summary>
        public bool IsModeFiringExclusive { get; protected set; }

        /// <summary>
        /// The other modes may not fire at all.
        /// </summary>
        public virtual bool IsModeExclusiveAlways
        {
            get { return false; }
        }

        public int AmmoPerFire { get; protected set; }

        /// <summary>
        /// Seconds between two shots.
        /// </summary>
        public float FireRate { get; set; }

        /// <summary>
        /// Seconds between pressing the trigger and the first shot.
        /// </summary>
        public float PreFireTime { get; protected set; }

        public float NextFireTime { get; set; }

        /// <summary>
        /// Shots counted for spread and kick; fire logics lower it again over time.
        /// </summary>
        public int ShotsFired { get; set; }

        /// <summary>
        /// Shots fired since the trigger was pressed.
        /// </summary>
        public int FireCount { get; set; }

        public float CameraFOV { get; set; }

        public float CrosshairSpread { get; set; }

        public float CrosshairLength { get; set; }

        /// <summary>
        /// How far the wait for the next shot has gone, from 0 just after a shot to 1 when ready.
        /// </summary>
        public float FireLeftProgress
        {
            get
            {
                float now = GetCurrentTime();
                if (now >= NextFireTime)
                {
                    return 1f;
                }
                return Mathf.Clamp01(1f - (NextFireTime - now) / FireRate);
            }
        }

        public virtual void Initialize(NetWeaponBase inWeapon, int inMode)
        {
            mWeapon = inWeapon;
            mMode = inMode;
        }

        public void Initialize(NetWeaponBase inWeapon, EFireMode inMode) { Initialize(inWeapon, (int)inMode); }

        /// <summary>
        /// Reads the mode's settings from the weapon's static data.
        /// </summary>
        public virtual void LoadConfig()
        {
            IsAutomatic = PropertyStatic.Automatic == 1;
            IsAutomaticPlayFireLoop = true;
            IsModeFiringExclusive = true;
            AmmoPerFire = PropertyStatic.CartridgeCapacity > 0 ? 1 : 0;
            FireRate = PropertyStatic.ShootInterval;
            PreFireTime = PropertyStatic.PreFireTime;
            CameraFOV = PropertyStatic.WeaponFOV;
        }

        public virtual void Reset()
        {
            IsFiring = false;
            IsWaitForRelease = false;
            ShotsFired = 0;
            FireCount = 0;
            NextFireTime = 0;
        }

        public float GetCurrentTime()
        {
            return TimeSource.WeaponTime(false);
        }

        /// <summary>
        /// The carrier's pose as an index: 0 stand, 1 walk, 2 jump, 3 crouch.
        /// </summary>
        public int GetPawnState()
        {
            return (int)mWeapon.Instigator.GetPawnState();
        }

        /// <summary>
        /// Enough ammo in the clip, and no other mode of the weapon holds the fire exclusively.
        /// </summary>
        public bool AllowFire()
        {
            if (AmmoPerFire > 0 && mWeapon.GetAmmoInClip(mMode) < AmmoPerFire)
            {
                return false;
            }
            foreach (NetWeapFire other in mWeapon.FireMode)
            {
                if (other != null && other != this
                    && (other.IsModeExclusiveAlways || (other.IsModeFiringExclusive && other.IsFiring)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The trigger is pressed; the first shot comes after PreFireTime.
        /// </summary>
        public void StartFiring()
        {
            IsFiring = true;
            IsWaitForRelease = false;
            FireCount = 0;
            NextFireTime = Mathf.Max(NextFireTime, GetCurrentTime() + PreFireTime);
        }

        public virtual void StopFiring()
        {
            IsFiring = false;
            IsWaitForRelease = false;
        }

        public virtual void ModeTick()
        {
            if (!IsFiring || IsWaitForRelease)
            {
                return;
            }
            float now = GetCurrentTime();
            if (now < NextFireTime || !AllowFire())
            {
                return;
            }
            NextFireTime = now + FireRate;
            ModeDoFire();
            if (!IsAutomatic)
            {
                IsWaitForRelease = true;
            }
            foreach (NetWeapFire other in mWeapon.FireMode)
            {
                if (other != null && other != this)
                {
                    other.PostAltModeFire();
                }
            }
        }

        /// <summary>
        /// One shot: ammo, animation, then the shot's effect.
        /// </summary>
        protected virtual void ModeDoFire()
        {
            ShotsFired += 1;
            mWeapon.ConsumeAmmoInClip(mMode, AmmoPerFire);
            PlayFiring();
            FireCount += 1;
            DoFireEffect();
        }

        /// <summary>
        /// What the shot does; false when it did nothing.
        /// </summary>
        public virtual bool DoFireEffect()
        {
            return mWeapon.Instigator != null;
        }

        public virtual void PlayFiring()
        {
            mWeapon.PlayFire();
        }

        /// <summary>
        /// Another mode of the weapon has just fired.
        /// </summary>
        public virtual void PostAltModeFire()
        {
        }

        public virtual void OnBringUp()
        {
        }

        public virtual void OnInitEffects()
        {
        }

        public virtual void OnDestroyEffects()
        {
        }

        public virtual void OnPutDown()
        {
            if (IsFiring)
            {
                StopFiring();
            }
        }

        public virtual void OnReload()
        {
        }
    }
}
