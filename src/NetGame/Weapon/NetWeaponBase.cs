using System.Collections.Generic;
using NetGame.Damage;
using NetGame.Player;
using NetGame.Weapon.WeapFire;
using ShareCode.AC;
using UnityEngine;

namespace NetGame.Weapon
{
    /// <summary>
    /// Base of the replicated weapons. The weapon actor is owned by the pawn that carries it
    /// (Instigator). It holds the static weapon data, one fire logic per EFireMode slot, the ammo of
    /// each slot (clip and bag) and the aim probe that auto fire uses.
    /// </summary>
    public class NetWeaponBase : NetActor, AnimBehaviour
    {
        /// <summary>
        /// Seconds a target must stay aimed at before auto fire starts. No value is known, so there
        /// is no extra wait.
        /// </summary>
        protected const float FIRST_TRIGGER_EXTRA_TIME = 0f;

        protected const float FIRST_TRIGGER_EXTRA_TIME_TERRIER = 0f;

        protected const float FIRST_TRIGGER_EXTRA_TIME_SAW = 0f;

        private WeaponPropertyStatic mPropertyStatic;

        private NetWeapFire[] mFireMode = new NetWeapFire[(int)EFireMode.MODE_NUM];

        private int[] mAmmoInClip = new int[(int)EFireMode.MODE_NUM];

        private int[] mAmmoInBag = new int[(int)EFireMode.MODE_NUM];

        private int mCurrentMode;

        private bool mIsDroppable;

        private bool mIsHideCrossHair;

        private bool mIsShowBulletTrail = true;

        private MonoBehaviour mCachedAimTarget;

        private MonoBehaviour mLastAimTarget;

        private float mAimedEnemyTimestamp = -100;

        private List<Collider> mIgnoreRaycastCollider = new List<Collider>();

        /// <summary>
        /// Called once the visual attachment is built; NetWeapon clears it after calling it.
        /// </summary>
        public System.Action WeaponAppReadyEvent;

        public NetPawnBase Instigator
        {
            get { return Owner as NetPawnBase; }
        }

        public WeaponPropertyStatic PropertyStatic
        {
            get { return mPropertyStatic; }
            protected set { mPropertyStatic = value; }
        }

        public NetWeapFire[] FireMode
        {
            get { return mFireMode; }
        }

        public NetWeapFire MainFireMode
        {
            get { return mFireMode[(int)EFireMode.MODE_NORMAL]; }
        }

        public int CurrentMode
        {
            get { return mCurrentMode; }
            set { mCurrentMode = value; }
        }

        public bool IsDroppable
        {
            get { return mIsDroppable; }
            protected set { mIsDroppable = value; }
        }

        public bool IsWeaponAppReady { get; protected set; }

        public bool IsShowBulletTrail
        {
            get { return mIsShowBulletTrail; }
            set { mIsShowBulletTrail = value; }
        }

        public virtual bool IsHideCrossHair
        {
            get { return mIsHideCrossHair; }
            set { mIsHideCrossHair = value; }
        }

        public virtual bool IsHudReloading
        {
            get { return false; }
        }

        public virtual float FireRange
        {
            get { return PropertyStatic.Range; }
        }

        /// <summary>
        /// The time GetAimingEnemyTarget first saw the current target, or -100 with no target.
        /// </summary>
        public float AimedEnemyTimestamp
        {
            get { return mAimedEnemyTimestamp; }
        }

        /// <summary>
        /// Auto fire on an aimed target is used unless the weapon is a sniping rifle fired by hand.
        /// </summary>
        public bool IsEnableAutoFire
        {
            get
            {
                NetWeapon weapon = this as NetWeapon;
                return weapon == null || !weapon.IsSnipingRifle || weapon.IsSnipingRifleAutomatic;
            }
        }

        public override void Tick()
        {
            base.Tick();
        }

        /// <summary>
        /// The weapon is set up once its static data and its owner are known.
        /// </summary>
        protected override void OnPawnInit()
        {
            base.OnPawnInit();
            OnWeaponCreate();
        }

        protected virtual void OnWeaponCreate()
        {
        }

        public virtual void LoadConfig()
        {
        }

        /// <summary>
        /// Runs every fire logic for this frame.
        /// </summary>
        public virtual void WeaponTick()
        {
            mCachedAimTarget = null;
            for (int i = 0; i < mFireMode.Length; i++)
            {
                if (mFireMode[i] != null)
                {
                    mFireMode[i].ModeTick();
                }
            }
        }

        public virtual Vector3 GetFirePosition()
        {
            return Instigator.GetEyePosition();
        }

        /// <summary>
        /// True when the carrier is the local player's pawn and the camera shows it in first person.
        /// </summary>
        public bool IsFirstPersonView()
        {
            if (Instigator == null)
            {
                return true;
            }
            if (!Instigator.FirstView)
            {
                return false;
            }
            return Instigator == NetShortcut.GetObservedTarget();
        }

        /// <summary>
        /// True when the weapon is carried by the pawn this client controls.
        /// </summary>
        public bool IsLocalControlled()
        {
            return Instigator != null && Instigator == NetShortcut.GetMainChar();
        }

        /// <summary>
        /// Fire input is handled only while the carrier is alive and allowed to attack.
        /// </summary>
        protected bool ShouldPerformFireLogic()
        {
            return Instigator != null && !Instigator.IsDead() && !Instigator.IsDisabledAttack;
        }

        /// <summary>
        /// True when the main fire logic exists and is allowed to fire.
        /// </summary>
        protected bool __allowFire()
        {
            return MainFireMode != null && MainFireMode.AllowFire();
        }

        /// <summary>
        /// Reload time shortened by the carrier's reload bonus, never below a tenth of the base.
        /// </summary>
        public float GetLoadDuration()
        {
            if (Instigator == null || Instigator.PropertyStatic == null)
            {
                return PropertyStatic.LoadDuration;
            }
            float factor = 1 - Instigator.PropertyStatic.AddReloadSpeedFactor;
            if (factor < 0.1f)
            {
                factor = 0.1f;
            }
            return PropertyStatic.LoadDuration * factor;
        }

        #region Ammo

        public int GetAmmoInClip(int mode)
        {
            return mAmmoInClip[mode];
        }

        public void SetAmmoInClip(int mode, int count)
        {
            mAmmoInClip[mode] = count;
        }

        public void AddAmmoInClip(int mode, int count)
        {
            mAmmoInClip[mode] += count;
        }

        public int GetAmmoInBag(int mode)
        {
            return mAmmoInBag[mode];
        }

        public void SetAmmoInBag(int mode, int count)
        {
            mAmmoInBag[mode] = count;
        }

        public void AddAmmoInBag(int mode, int count)
        {
            mAmmoInBag[mode] += count;
        }

        public void ConsumeAmmoInClip(int mode, int count)
        {
            mAmmoInClip[mode] -= count;
            if (mAmmoInClip[mode] < 0)
            {
                mAmmoInClip[mode] = 0;
            }
        }

        public int GetMaxAmmoInClip(int mode)
        {
            return PropertyStatic.CartridgeCapacity;
        }

        /// <summary>
        /// The most rounds the slot can carry, clip included.
        /// </summary>
        public int GetMaxAmmoInBag(int mode)
        {
            if (mode == (int)EFireMode.MODE_NORMAL)
            {
                return PropertyStatic.MaxBulletCount1;
            }
            return PropertyStatic.MaxBulletCount2;
        }

        #endregion

        #region Fire

        /// <summary>
        /// The local player starts firing mode; the server is told so it can show it to the others.
        /// </summary>
        public bool ClientStartFire(int mode)
        {
            if (mFireMode[mode] == null)
            {
                return false;
            }
            CallServer(PRCFuncProtocol.RPC_CA_StartFire, mode);
            mFireMode[mode].StartFiring();
            return true;
        }

        public void ClientStopFire(int mode)
        {
            if (mFireMode[mode] == null)
            {
                return;
            }
            CallServer(PRCFuncProtocol.RPC_CA_StopFire, mode);
            mFireMode[mode].StopFiring();
        }

        /// <summary>
        /// Another player's weapon starts firing.
        /// </summary>
        public void RPC_AC_ProxyStartFire(int mode)
        {
            if (mFireMode[mode] != null)
            {
                mFireMode[mode].StartFiring();
            }
        }

        public void RPC_AC_ProxyStopFire(int mode)
        {
            if (mFireMode[mode] != null)
            {
                mFireMode[mode].StopFiring();
            }
        }

        /// <summary>
        /// Reports a hit of this weapon to the server.
        /// </summary>
        public void SendFireDamage(NetAttackable suffer, DamageInfo dmgInfo)
        {
            if (suffer != null)
            {
                uint attackerId = dmgInfo.Attacker != null ? dmgInfo.Attacker.ActorId : 0;
                uint weaponId = dmgInfo.Weapon != null ? dmgInfo.Weapon.ActorId : 0;
                CallServer(PRCFuncProtocol.RPC_CA_FireDamage_WeaponBase,
                    suffer.ActorId, dmgInfo.HitPos, dmgInfo.TraceDir,
                    dmgInfo.Damage, (sbyte)dmgInfo.SponsorType, attackerId, weaponId,
                    dmgInfo.WeaponTypeId, (byte)dmgInfo.HitboxPos, dmgInfo.PenetrateCount,
                    dmgInfo.BulletId, dmgInfo.WeapCriticalHitRate);
            }
        }

        #endregion

        #region Aim

        public void ClearAimedEnemyTarget()
        {
            mCachedAimTarget = null;
            mLastAimTarget = null;
            mAimedEnemyTimestamp = -100;
        }

        /// <summary>
        /// The living enemy in the centre of the view, or null. The first time a new target is seen
        /// is kept in AimedEnemyTimestamp.
        /// </summary>
        public MonoBehaviour GetAimingEnemyTarget()
        {
            if (mCachedAimTarget != null)
            {
                return mCachedAimTarget;
            }

            Instigator.IgnoreRaycast(true);
            Vector3 viewDirection = Instigator.GetViewDirection(Vector3.zero);
            Vector3 pos = GetFirePosition();
            Instigator.IgnoreRaycast(false);

            MonoBehaviour ret = RaycastForEnemy(pos, viewDirection);
            foreach (var collider in mIgnoreRaycastCollider)
            {
                collider.enabled = true;
            }
            mIgnoreRaycastCollider.Clear();

            mCachedAimTarget = ret;
            if (mLastAimTarget != mCachedAimTarget)
            {
                mAimedEnemyTimestamp = mCachedAimTarget != null ? Timer.GetSystemTimeSinceGameStart() : -100;
                mLastAimTarget = mCachedAimTarget;
            }
            return ret;
        }

        private MonoBehaviour RaycastForEnemy(Vector3 pos, Vector3 dir)
        {
            RaycastHit hit;
            while (true)
            {
                if (!Physics.Raycast(pos, dir, out hit, FireRange) || hit.collider.gameObject == Instigator.gameObject)
                {
                    return null;
                }
                if (hit.collider is CharacterController)
                {
                    hit.collider.enabled = false;
                    mIgnoreRaycastCollider.Add(hit.collider);
                    continue;
                }
                break;
            }

            NetAttackable target = null;
            HitBoxFlag hitBox = hit.collider.GetComponent<HitBoxFlag>();
            if (hitBox != null && hitBox.NetOwner != null)
            {
                target = hitBox.NetOwner;
            }
            else
            {
                target = hit.collider.GetComponentInParent<NetAttackable>();
            }
            if (target != null && !target.IsDead() && !Instigator.IsTeammate(target))
            {
                return target;
            }
            return null;
        }

        #endregion

        #region Visual

        public virtual void PlayFire()
        {
        }

        public virtual void PlayFire2()
        {
        }

        public virtual void PlayFire3()
        {
        }

        public virtual void PlayLoopFire()
        {
        }

        public virtual void OnAnimEnd(string anim)
        {
        }

        public virtual void RefreshVisibility()
        {
        }

        public virtual void OnInstigatorDead()
        {
        }

        /// <summary>
        /// Called by the first-person attachment when the bring-up animation ends; asThirdPerson
        /// holds one flag per attachment.
        /// </summary>
        protected virtual void BringupFinished(bool[] asThirdPerson)
        {
        }

        #endregion
    }
}
