/*
 * Runs an AI helicopter pawn whose single gun fires from a cannon muzzle bone. InitializeAnimation
 * finds that bone by name and must run before SpawnStartingWeapon, which passes it to a
 * PlayerHelicopterGun built from the NPC table's weapon type. Each LateUpdate points the muzzle at
 * the current target's center and sets the gun's damage to the pawn's attack value. Fire direction
 * and name position follow the muzzle when it exists. Damage events can set the dodge status
 * Stat30 once.
 */
using UnityEngine;
using GameBase;
using Gameplay;

namespace GameAI
{
    public class AIPlayerHelicopter : AIPawn, IReloadAmmoIndicator
    {
        /// <summary>
        /// Same prefab path as AIPlayerEnemy.
        /// </summary>
        public static string prefabName = PathDefs.s_humanPlayerEnemy;

        //ai 使用的枪口，和枪口特效相同
        public Transform Muzzle { get; set; }

        /// <summary>
        /// Name of the cannon's muzzle bone (set on the prefab).
        /// </summary>
        public string HeliCannonMuzzle;

        protected override ItemKind GetMoveMode()
        {
            return ItemKind.UIHP_NPC;
        }
        /// <summary>
        /// 世界空间下头顶的位置
        /// </summary>
        public override Vector3 HeadNamePosition
        {
            // Uses the muzzle as the name anchor when the bone was found, otherwise the base
            // position.
            get { return Muzzle != null ? Muzzle.position : base.HeadNamePosition; }
        }

        /// <summary>
        /// Returns 0 when no weapon is held, when the held weapon is not a GameBase.Weapon, or when
        /// no reload is in progress.
        /// </summary>
        public float GetReloadPercent()
        {
            GameBase.Weapon weapon = this.weapon as Weapon;
            if (weapon != null && weapon.IsReloading)
                return weapon.ReloadProgress;

            return 0;
        }


        protected override void InitializeAnimation(Animation animation)
        {
            namePosition = Transform;

            foreach (Transform t in ChildTransforms)
            {
                // Names whose first character is not 'j' are skipped before the full comparison.
                // The first match ends the search, and Muzzle stays null if nothing matches.
                if (t.name[0] == 'j')
                {
                    if (t.name == HeliCannonMuzzle)
                    {
                        Muzzle = t;
                        break;
                    }
                }
            }


            base.InitializeAnimation(animation);
            PlayDeathAnimFlag = true;
            playerEntity.mPawnNetwork.SyncProcessors += OnDoDodgeEvent;
        }
        protected override void SpawnStartingWeapon()
        {
            CSVTable table = CSVTableBundle.Load(PathDefs.s_npcData);
            // Weapon type from the NPC table row for NpcId (default 1). A value of zero or less
            // spawns no gun.
            int weaponType = CastUtil.ParseInt(table[NpcId][AIPathDefs.s_weaponId],1);
            if (weaponType > 0)
            {
                PlayerHelicopterGun weapon = GameLevel.Spawn<PlayerHelicopterGun>(this,
                    transform.position, transform.rotation,
                    true, null);
                weapon.Instigator = this;
                // The gun needs the muzzle, so InitializeAnimation must run first.
                weapon.Muzzle = Muzzle;
                // The weapon item is generated for the right-hand equip position.
                weapon.ItemWeaponTemplate = ItemGenerator.GenerateOneWeapon<ItemWeapon>(weaponType, (int)EEquipPos.EEP_RIGHTHAND, ItemOwnerType.SceneAI, 0);
                weapon.LoadConfig();
                weapon.IsShowBulletTrail = false;
                ChangeWeapon(weapon, false, false);
                if (weapon.MainFireMode != null)
                {
                    if (weapon.MainFireMode is AutoFireMode)
                    {
                        (weapon.MainFireMode as AutoFireMode).RecoilRecover();
                    }
                }
                if (AnimEvents != null)
                    AnimEvents.SetWeaponInfo(weaponType, 0);
            }
        }

        public override void PlayFire(bool isLoop)
        {
            base.PlayFire(isLoop);
            playerEntity.mPawnNetwork.NetState_Fire(BehaviorEventFactory.CreateFireEvent(Transform.forward, null));
        }
        /// <summary>
        /// 根据自身动作或者武器类型判断返回一个攻击方向作为子弹初速度方向
        /// </summary>
        public override Vector3 GetViewDirection(Vector3 punchAngle)
        {
            if (Muzzle != null) return Muzzle.forward;
            return base.GetViewDirection(punchAngle);
        }

        /// <summary>
        /// Starts at 0 and only ever grows by 10, so the check below lets this pawn dodge just
        /// once.
        /// </summary>
        int mRamperTimes = 0;
        float mRamperTimestamp;

        void OnDoDodgeEvent(EntityBehaviour protocol)
        {
            if ((protocol as DamageEvent) != null)
            {
                float timestap = TimeSource.GetTime(ConstantTable.GetInt(39918) != 0);
                if (mRamperTimes < 1)
                {
                    // Also needs more than 3 seconds past mRamperTimestamp, which starts at 0, so
                    // the first dodge needs a time above 3.
                    if (timestap > mRamperTimestamp + 3.0f)
                    {
                        if (!playerEntity.Status.GetStatus(StatId.Stat30))
                        {
                            mRamperTimes += 10;
                            mRamperTimestamp = timestap;
                            playerEntity.Status.SetStatus(StatId.Stat30, true);
                        }
                    }
                }
            }
        }

        public void LateUpdate()
        {
            base.LateUpdate();
            if (playerEntity != null)
            {
                if (playerEntity.Status != null)
                {
                    playerEntity.Status.SetStatus(StatId.Stat24, false);
                    if (playerEntity.mPawnNetwork.mFightMgr != null)
                    {
                        if (Muzzle != null && playerEntity.mPawnNetwork.mFightMgr.mFightData.TargetPawn != null)
                        {
                            // Muzzle is set only if the bone was found; without it the aim is left alone.
                            Vector3 dir = playerEntity.mPawnNetwork.mFightMgr.mFightData.TargetPawn.CenterPosition - Muzzle.position;
                            Muzzle.forward = dir.normalized;
                        }
                    }
                    if (weapon != null)
                    {
                        // Overwritten every frame with the pawn's current attack value.
                        weapon.ItemWeapon.Damage = playerEntity.GetAtkValue();
                    }
                }
            }
        }
    }
}
