/*
 * Runs an enemy AI pawn that fights like a player. It fills an EnemyBaseData record from the
 * cached mercenary data, builds up to three weapons from that record, and picks animation clips
 * from a table keyed by body shape and weapon type. Call order matters: UpdateProperSlot, run from
 * LoadNpcTemplateData, must set BodyShapeId, MeshRes and the weapon items before
 * InitializeAnimation and SpawnStartingWeapon read them. Each LateUpdate tilts the upper body,
 * chooses the combat weapon, and reloads animation names when the held weapon's type changes.
 * Damage events arriving over the pawn network may set a dodge status, limited by DodgeTimeLimit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameBase;
using ResKit;
using Gameplay;

namespace GameAI
{
    /// <summary>
    /// 敌对玩家的AI角色
    /// </summary>
    public class AIPlayerEnemy : AIPawn, IReloadAmmoIndicator, IShowPawnName
    {
        /// <summary>
        /// Setup record for one enemy, written by UpdateProperSlot and UpdateSkillEffect. A weapon
        /// type id of zero or less makes SpawnStartingWeapon leave that slot empty.
        /// </summary>
        public class EnemyBaseData
        {
            //角色外形ID
            public int			BodyShapeId ;
			
            //角色外形模型
            public string		MeshRes		;
            /// <summary>
            /// Animation bundle in use. UpdateSkillEffect compares the looked-up resource id with
            /// it, so a bundle is downloaded only when the id differs.
            /// </summary>
            public string		AnimRes		;
			
            /// <summary>
            /// The main and secondary ids come from SDM.Drops[0] and Drops[1] in UpdateProperSlot.
            /// </summary>
            public int			WeaponTypeIdMain	;
            public int			WeaponTypeIdAsso	;
            public int			WeaponTypeIdMelee	;
            public string		BreathAnimName		;
            public string		MoveAnimName		;
            public string		ReloadAnimName		;
            public string		ShootAnimName		;
            /// <summary>
            /// ItemGenerator creates the weapon instances from these equip items, not from the ids.
            /// </summary>
            public EquipItem WeaponTypeMainItem		;
            public EquipItem WeaponTypeAssoItem		;
            public EquipItem WeaponTypeMeleeItem	;
        }
		/// <summary>
		/// Created with the object, so AIBaseData and UpdateProperSlot never see null.
		/// </summary>
		private EnemyBaseData mAIBaseData = new EnemyBaseData();
		
		
		/// <summary>
		/// Prefab path used to spawn this pawn type. AIPlayerHelicopter uses the same path.
		/// </summary>
		public static string prefabName = PathDefs.s_humanPlayerEnemy;
		
		
        /// <summary>
        /// Only Initialize sets it and only Destroy clears it. With several enemies alive it holds
        /// the one initialized last, and destroying any of them sets it to null.
        /// </summary>
        static AIPlayerEnemy mInstance;
        public static AIPlayerEnemy Instance                //不严谨
        {
            get { return mInstance; }
        }
		
        /// <summary>
        /// Upper-body bone found by name in InitializeAnimation. Shoot and reload clips are limited
        /// to it, and LateUpdate corrects its rotation every frame.
        /// </summary>
        Transform mUpperBody;
        /// <summary>
        /// Weapon type id whose animation names were last loaded. It starts at 0, and
        /// UpdateSkillEffect returns early while the held weapon still has this type.
        /// </summary>
        int mCurWeaponType;
        /// <summary>
        /// Weapons built by SpawnStartingWeapon; each is null when its type id is not positive.
        /// UpdateCombatWeapon switches among them.
        /// </summary>
        GameBase.Weapon m_mainWeapon;
        GameBase.Weapon m_assoWeapon;
        GameBase.Weapon m_melllWeapon;
        /// <summary>
        /// 闪避的记录时间，避免多次判定
        /// </summary>
        private float mDodgeTimestamp;
        /// <summary>
        /// Time.time until which the melee weapon stays equipped after a forced switch.
        /// UpdateCombatWeapon sets it 10 seconds ahead.
        /// </summary>
        private float mWeaponSwitchTimestamp;

        /// <summary>
        /// Any non-zero value in the constant table turns dissolve-on-death on.
        /// </summary>
        protected override bool ShouldDissolveOnDeath()
        {
            return ConstantTable.GetInt(39426) != 0;
        }
		
        /// <summary>
        /// 角色的基础数据
        /// </summary>
		public EnemyBaseData AIBaseData
		{
			get { return mAIBaseData; }
		}
		
		/// <summary>
		/// Clip names with private setters. Only UpdateSkillEffect writes them, from the
		/// enemy-animation table row, so they stay null until that row has been applied.
		/// </summary>
		public string BreathAnim 
        {
			get { return breathAnim; }
			private set { breathAnim = value; }
        }
        public string MoveForwardAnim 
        {
			get { return moveForwardAnim; }
			private set { moveForwardAnim = value; }
        }
        public string MoveLeftAnim 
        {
			get { return moveLeftAnim; }
			private set { moveLeftAnim = value; }
        }
        public string MoveRightAnim 
        {
			get { return moveRightAnim; }
			private set { moveRightAnim = value; }
        }
        public string ReloadAnim 
        {
			get { return reloadAnim; }
			private set { reloadAnim = value; }
        }
        public string ShootAnim 
        {
			get { return shootAnim; }
			private set { shootAnim = value; }
        }
        public string WoundFrontAnim 
        {
			get { return woundFrontAnim; }
			private set { woundFrontAnim = value; }
        }
        public string WoundBackAnim 
        {
			get { return woundBackAnim; }
			private set { woundBackAnim = value; }
        }
        public string WoundLeftAnim 
        {
			get { return woundLeftAnim; }
			private set { woundLeftAnim = value; }
        }
        public string WoundRightAnim 
        {
			get { return woundRightAnim; }
			private set { woundRightAnim = value; }
        }
		
		private string breathAnim = null;
		private string moveForwardAnim = null;
		private string moveLeftAnim = null;
		private string moveRightAnim = null;
		private string reloadAnim = null;
		private string shootAnim = null;
		private string woundFrontAnim = null;
		private string woundBackAnim = null;
		private string woundLeftAnim = null;
		private string woundRightAnim = null;

        /// <summary>
        /// Smart-AI mode uses 200, otherwise 320.
        /// </summary>
        public float DodgeDistance
        {
            get { return CSVData.Outland.Instance.IsSmartAi() ? 200 : 320; }
        }

        /// <summary>
        /// Minimum time between two dodges started by OnDoDodgeEvent: 3 in smart-AI mode, otherwise
        /// 5.
        /// </summary>
        public float DodgeTimeLimit
        {
            get { return CSVData.Outland.Instance.IsSmartAi() ? 3.0f : 5.0f; }
        }
		
        public override void Initialize()
        {
            base.Initialize();
            // Published only after base setup has finished.
            mInstance = this;
        }

        public override void Destroy()
        {
            // Cleared before base teardown runs.
            mInstance = null;
            base.Destroy();
        }

        protected override ItemKind GetMoveMode()
        {
            // The helicopter variant reports UIHP_NPC here instead.
            return ItemKind.UIHP_Actor;
        }
        /// <summary>
        /// 世界空间下头顶的位置
        /// </summary>
        public override Vector3 HeadNamePosition
        {
            // Adds a world-space offset to the pivot: 2 up and 0.5 along x. Pawn rotation does not
            // affect it.
            get { return transform.position + new Vector3(0.5f, 2, 0); }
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

        protected override StrengthBase.MosterPropertyType[] GetMonsterPropertyTypes()
        {
            // A one-element array whose only entry is the enum's default value.
            return new StrengthBase.MosterPropertyType[1];
        }
		
        protected override void InitializeAnimation(Animation animation)
        {
            base.InitializeAnimation(animation);
			// Bone names come from the character table row for BodyShapeId, so UpdateProperSlot
			// must already have set the body shape.
			CSVTable table = CSVTableBundle.Load(PathDefs.s_character);
			string leftHandBonePath = table[mAIBaseData.BodyShapeId][ AIPathDefs.s_leftHandBone];
			string rightHandBonePath = table[mAIBaseData.BodyShapeId][  AIPathDefs.s_rightHandBone];
			string upBodyBonePath = table[mAIBaseData.BodyShapeId][ AIPathDefs.s_upperBodyBone];
			// One pass over the child transforms. Each transform fills at most one slot, because
			// of the continue statements.
			foreach (Transform t in ChildTransforms)
			{
		 		if(mUpperBody == null)
				{
					if(t.name == upBodyBonePath)
					{
						mUpperBody = t;
						continue;
					}
				}
				if(weaponBones[ConstantTable.GetInt(39470)] == null)
				{
					if (t.name == leftHandBonePath)
					{	
						weaponBones[ConstantTable.GetInt(39474)] = t;
						continue;
					}
				}
				if(weaponBones[ConstantTable.GetInt(39478)] == null)
				{
					if (t.name == rightHandBonePath)
					{
						weaponBones[ConstantTable.GetInt(39482)] = t;
						continue;
					}
				}
				// Once the upper body is found, scanning goes on only while a hand bone with a
				// non-empty table name is still missing. An empty name means that hand is not
				// searched for.
				if(mUpperBody != null)
				{
					if(rightHandBonePath.Length > 0 && weaponBones[ConstantTable.GetInt(39486)] == null) continue;
					if(leftHandBonePath.Length > 0 && weaponBones[ConstantTable.GetInt(39490)] == null) continue;
					break;
				}
			}
			
		   
            // Applies upper-body mixing and shoot-clip speed for the clip names already known,
            // using mUpperBody found above.
            OnAISyncProcessor();
            // Restricts navigation to the LAND navmesh mask.
            NavAgent.walkableMask = GameLevel.GetGamePlay().NavMeshManager.GetNavMeshMask(NavMeshManager.NavMeshMaskType.LAND);
            // With BasedOnRenderers, Unity pauses animation while the pawn's renderers are not
            // visible.
            animation.cullingType = AnimationCullingType.BasedOnRenderers;
            // Lets damage events received over the network start a dodge; see OnDoDodgeEvent.
            playerEntity.mPawnNetwork.SyncProcessors += OnDoDodgeEvent;
        }
		
        protected override void ApplyBrainTuning()
        {
            // Runs after the base tuning, so these values replace whatever the base set.
            base.ApplyBrainTuning();
            playerEntity.mPawnNetwork.mMaster.castTimeLimit = 0.2f;
            playerEntity.mPawnNetwork.mMaster.beginAttackRange = 3;
            playerEntity.mPawnNetwork.mMaster.attackAgainRange = 0.5f;
            playerEntity.mPawnNetwork.mMaster.fireRangeVariance = 5f;
            playerEntity.mPawnNetwork.mMaster.fireRangeOffset = 2;
            playerEntity.mPawnNetwork.mMaster.moveToFireRange = 20f;
            playerEntity.mPawnNetwork.mMaster.meleeFireRange = 3.5f;
        }
		
        protected override void SpawnStartingWeapon()
        {
            // Main weapon. It is the only weapon equipped at spawn; the secondary and melee
            // weapons are kept in reserve for UpdateCombatWeapon.
            if (mAIBaseData.WeaponTypeIdMain > 0)
            {
				
				ItemWeapon itemMainWeapon = ItemGenerator.GenerateOneWeapon<ItemWeapon>(mAIBaseData.WeaponTypeMainItem, ItemOwnerType.SceneAI, 0);
				// Integer division quarters the clip size (30 becomes 7), so the enemy reloads
				// more often.
				itemMainWeapon.MaxBulletCount1 /= 4;
                GameBase.Weapon weapon = GameBase.WeaponBase.CreateWeapon( itemMainWeapon, this );
                weapon.Instigator = this;
                weapon.LoadConfig();
                weapon.IsShowBulletTrail = false;

                ChangeWeapon(weapon, false, false);
                // Auto-fire weapons start with their recoil reset.
                if (weapon.MainFireMode != null)
                {
                    if (weapon.MainFireMode is AutoFireMode)
                    {
                        (weapon.MainFireMode as AutoFireMode).RecoilRecover();
                    }
                }
                m_mainWeapon = weapon;
                // Animation events are told the main weapon type with index 0.
                if (AnimEvents != null)
                    AnimEvents.SetWeaponInfo(mAIBaseData.WeaponTypeIdMain, 0);
            }
            // Secondary weapon. It is created and configured but not equipped here.
            if (mAIBaseData.WeaponTypeIdAsso > 0)
            {	
				ItemWeapon itemAssWeapon = ItemGenerator.GenerateOneWeapon<ItemWeapon>(mAIBaseData.WeaponTypeAssoItem, ItemOwnerType.SceneAI, 0 );
				itemAssWeapon.MaxBulletCount1 /= 4;
                GameBase.Weapon weapon = GameBase.WeaponBase.CreateWeapon( itemAssWeapon, this );
                weapon.Instigator = this;
                weapon.LoadConfig();
                weapon.IsShowBulletTrail = false;

                if (weapon.MainFireMode != null)
                {
                    if (weapon.MainFireMode is AutoFireMode)
                    {
                        (weapon.MainFireMode as AutoFireMode).RecoilRecover();
                    }
                }
                m_assoWeapon = weapon;
            }
            // Melee weapon. Unlike the guns, its bullet count is not reduced.
            if (mAIBaseData.WeaponTypeIdMelee > 0)
            {
				ItemWeapon itemMeeleWeapon = ItemGenerator.GenerateOneWeapon<ItemWeapon>(mAIBaseData.WeaponTypeMeleeItem, ItemOwnerType.SceneAI, 0);
                GameBase.Weapon weapon = GameBase.WeaponBase.CreateWeapon( itemMeeleWeapon, this );
                weapon.Instigator = this;
                weapon.LoadConfig();
                m_melllWeapon = weapon;
                // The pawn network gets the melee range and an attack interval equal to 1 /
                // ShootInterval; for example, a ShootInterval of 2 gives 0.5.
                playerEntity.mPawnNetwork.meleeAttackRange = itemMeeleWeapon.Range;
                playerEntity.mPawnNetwork.meleeAttackInterval = 1.0f / m_melllWeapon.ItemWeapon.ShootInterval;
                // The normal damage entry takes the melee weapon's damage, whichever weapon is
                // held later.
                DamageList[(int)DamageType.DMG_NORMAL] = weapon.ItemWeapon.Damage;

            }
		}
		
        protected override void LoadNpcTemplateData()
        {
            // Fills the body shape, mesh and weapons first; UpdateSkillEffect then uses them to
            // pick the main weapon's animation before the base load runs.
            UpdateProperSlot();
			UpdateSkillEffect(false);
			
            base.LoadNpcTemplateData();
        }
		
		/// <summary>
		/// Builds the animation row key as BodyShapeId * 1000 plus the weapon table's player-weapon
		/// column (default 1). Body 3 with column 12 gives row 3012. When isShowSkill is false (the
		/// template load), the bundle is downloaded and the names are applied in the callback. When
		/// it is true (each LateUpdate), the names change at once and the animation object is not
		/// rebuilt.
		/// </summary>
		void UpdateSkillEffect(bool isShowSkill)
        {
            // Before any weapon is equipped, the main weapon's type id is used.
            int type = weapon == null ? mAIBaseData.WeaponTypeIdMain : weapon.ItemWeapon.ItemTypeId;
            if (Dead || type == mCurWeaponType) return;
            // Recorded before the resource check, so each new type is processed once even if its
            // bundle matches the current one.
            mCurWeaponType = type;
            CSVTable wpnData = CSVTableBundle.Load(PathDefs.s_weapon);
			
            CSVTable animTbl = CSVTableBundle.Load(AIPathDefs.s_playerEnemyAnim);
            int animKey = mAIBaseData.BodyShapeId * 1000 + CastUtil.ParseInt(wpnData[mCurWeaponType][ AIPathDefs.s_playerWeaponId],1);
            string newAnim = animTbl[animKey][ AIPathDefs.s_resId];
            // Weapon types that share an animation bundle keep the names already set, because
            // nothing below runs when the resource is unchanged.
            if (mAIBaseData.AnimRes != newAnim)
            {
                mAIBaseData.AnimRes = newAnim;
				
				if(isShowSkill)
				{
					 BreathAnim = animTbl[animKey][ AIPathDefs.s_animBreath];
					MoveForwardAnim = animTbl[animKey][ AIPathDefs.s_animWalk];
					MoveLeftAnim = animTbl[animKey][ AIPathDefs.s_animWalkLeft];
					MoveRightAnim = animTbl[animKey][ AIPathDefs.s_animWalkRight];
					ReloadAnim = animTbl[animKey][ AIPathDefs.s_animReload];
					ShootAnim = animTbl[animKey][ AIPathDefs.s_animAttack];
					WoundFrontAnim = animTbl[animKey][ AIPathDefs.s_animSwish];
					WoundBackAnim = animTbl[animKey][ AIPathDefs.s_animBackHurt];
					WoundLeftAnim = animTbl[animKey][ AIPathDefs.s_animLeftHurt];
					WoundRightAnim = animTbl[animKey][ AIPathDefs.s_animRightHurt];
				}
				else 
				{
	                // After the download finishes, the callback rebuilds the animation, sets the
	                // names, and reapplies mixing and shoot speed through OnAISyncProcessor.
	                ObjCache.StartDownload(new string[] { mAIBaseData.AnimRes },
	                    () =>
	                    {
	                        if (this != null)		//检查gameobject存活
	                        {
	                            UpdateOneAnim();
	                            BreathAnim = animTbl[animKey][ AIPathDefs.s_animBreath];
	                            MoveForwardAnim = animTbl[animKey][ AIPathDefs.s_animWalk];
	                            MoveLeftAnim = animTbl[animKey][ AIPathDefs.s_animWalkLeft];
	                            MoveRightAnim = animTbl[animKey][ AIPathDefs.s_animWalkRight];
	                            ReloadAnim = animTbl[animKey][ AIPathDefs.s_animReload];
	                            ShootAnim = animTbl[animKey][ AIPathDefs.s_animAttack];
	                            WoundFrontAnim = animTbl[animKey][ AIPathDefs.s_animSwish];
	                            WoundBackAnim = animTbl[animKey][ AIPathDefs.s_animBackHurt];
	                            WoundLeftAnim = animTbl[animKey][ AIPathDefs.s_animLeftHurt];
	                            WoundRightAnim = animTbl[animKey][ AIPathDefs.s_animRightHurt];
	                            OnAISyncProcessor();
	                        }
	                    },
	                    null,
	                    ObjCache.CacheType.CT_Key,
	                    ABContainer.GetABPathType(ResGroup.Char), false);
				}
            }
		}
		
		/// <summary>
		/// Limits the shoot and reload clips to the upper-body bones, so they can blend with leg
		/// movement. It then sets the shoot clip's speed to length / (C / ShootInterval), where C
		/// is a constant-table value. For example, with C = 1 and a ShootInterval of 5, _slTime is
		/// 0.2, so a 0.6-second clip plays at speed 3.
		/// </summary>
		private void OnAISyncProcessor()
        {
			if (playerEntity.CachedAnim.GetClip(shootAnim) != null)
            playerEntity.CachedAnim[shootAnim].AddMixingTransform(mUpperBody, false);
				
			if (playerEntity.CachedAnim.GetClip(reloadAnim) != null)
            playerEntity.CachedAnim[reloadAnim].AddMixingTransform(mUpperBody, false);
			
			if (playerEntity.CachedAnim[shootAnim]!= null)
            if(weapon != null)
			{
				float _slTime = ConstantTable.GetFloat(39646) / weapon.ItemWeapon.ShootInterval;
				playerEntity.CachedAnim[shootAnim].speed = playerEntity.CachedAnim[shootAnim].length/_slTime;
			}
		}

        /// <summary>
        /// Releases the current animation, then builds a new one on AnimObject from the cached
        /// AnimRes bundle. The download must have completed first.
        /// </summary>
        private void UpdateOneAnim()
        {
            if (playerEntity != null)
            {
                playerEntity.ReleaseAnimation();
            }
            EngineUtil.CreateAnim(AnimObject, ObjCache.GetObj(mAIBaseData.AnimRes)
                                , null, false);
        }


        protected override void CollectPreloadPaths(List<string> meshAndAction)
        {
            // Preload paths come from the base data, so MeshRes and AnimRes must be filled before
            // this runs.
            this.MeshPath = mAIBaseData.MeshRes;
            this.AnimPath = mAIBaseData.AnimRes;
            base.CollectPreloadPaths(meshAndAction);
        }

        public override void PlayFire(bool isLoop)
        {
            base.PlayFire(isLoop);
            // Also sends a fire event over the pawn network, with the pawn's forward vector as the
            // direction.
            playerEntity.mPawnNetwork.NetState_Fire(BehaviorEventFactory.CreateFireEvent(Transform.forward, null));
        }

        /// <summary>
        /// 根据自身动作或者武器类型判断返回一个攻击方向作为子弹初速度方向
        /// </summary>
        public override Vector3 GetViewDirection(Vector3 punchAngle)
        {
            // Tries three directions in order. First, the target's eye, if the body faces within
            // 10 degrees of the network aim and a target exists. Next, the forward of the
            // third-person weapon mesh. Last, the base direction.
            if (weapon != null)
            {
				if (playerEntity != null)
                {
                    // DeltaAngle wraps around 360: aim 355 and body 5 give 10, which fails the
                    // under-10 test.
                    float deltaAngle = Mathf.DeltaAngle(playerEntity.mPawnNetwork.NetData.AimRotation.eulerAngles.y, Transform.eulerAngles.y);
                    if (Mathf.Abs(deltaAngle) < 10 && playerEntity.mPawnNetwork.mFightMgr != null)
                    {
                        if (playerEntity.mPawnNetwork.mFightMgr.mFightData.TargetPawn != null)
                        {
							Vector3 fireDir = (playerEntity.mPawnNetwork.mFightMgr.mFightData.TargetPawn.GetEyePosition() - weapon.GetFirePosition()).normalized;
                            return fireDir;
                        }
                    }
                }
				
                Weapon w = weapon as GameBase.Weapon;
                if (w.ThirdViewWeapon != null)
                {
                    GameObject go = w.ThirdViewWeapon.MeshObjs[0];
                    if (go)
                    {
                        return go.transform.forward;
                    }
                }
            }

            return base.GetViewDirection(punchAngle);
        }

        public void LateUpdate()
        {
            base.LateUpdate();

            // Runs after animation has posed the bones, so the inverse of Euler(-2, 0, Pitch) is
            // applied to a fresh pose each frame and does not build up.
            Quaternion mountBackCorrection = Quaternion.Euler(-2.0f, 0, MoveParam.Pitch);
            if (mUpperBody != null)
                mUpperBody.rotation = mUpperBody.rotation * Quaternion.Inverse(mountBackCorrection);

            // The weapon is chosen before UpdateSkillEffect runs, so a weapon switched this frame
            // gets its animation names in the same frame.
            UpdateCombatWeapon();
			UpdateSkillEffect(true);
            if (playerEntity != null)
            {
                if (playerEntity.Status != null)
                {
                    playerEntity.Status.SetStatus(StatId.Stat24, false);
                    // Stat29 is true exactly while the melee weapon is held. Stat26 is cleared
                    // once the clip holds ammo.
                    playerEntity.Status.SetStatus(StatId.Stat29, weapon == m_melllWeapon);
                    if (weapon != null)
                    {
                        if (weapon.ClipAmmo > 0)
                            playerEntity.Status.SetStatus(StatId.Stat26, false);
                    }
                }
            }
        }
		
        /// <summary>
        /// Handles damage events only. A dodge starts when more than DodgeTimeLimit has passed
        /// since the last one and Stat30 is not already set. With a limit of 5 and a last dodge at
        /// 10, a hit at 14 is ignored and a hit at 15.1 sets Stat30 and records 15.1.
        /// </summary>
        private void OnDoDodgeEvent(EntityBehaviour protocol)
        {
            if ((protocol as DamageEvent) != null)
            {
                float timestap = TimeSource.GetTime(ConstantTable.GetInt(39686) != 0);
                if (timestap > mDodgeTimestamp + DodgeTimeLimit)
                {
                    if (!playerEntity.Status.GetStatus(StatId.Stat30))
                    {
                        mDodgeTimestamp = timestap;
                        playerEntity.Status.SetStatus(StatId.Stat30, true);
                    }
                }
            }
        }

        /// <summary>
        /// A weapon counts as depleted only when both its reserve ammo and its clip are zero.
        /// </summary>
        bool IsDepleted(GameBase.WeaponBase weapon)
        {
            return weapon.WeaponAmmo == 0 && weapon.ClipAmmo == 0;
        }

        /// <summary>
        /// The melee weapon is forced while the 10-second lock is active, or when the player's pawn
        /// is within 5 units and the clip is empty. Otherwise, when both guns exist and the held
        /// weapon is empty or is the melee weapon, the order is: main to secondary, secondary or
        /// melee to main, then the secondary if it has ammo, and finally melee.
        /// </summary>
        private void UpdateCombatWeapon()
        {
            PawnBase pawn = PlayerController.TheController.MyPawn;
            if (pawn != null)
            {
                if (m_melllWeapon != null)
                {
                    // && binds tighter than ||, so the condition reads: locked, or (close and clip
                    // empty).
                    if (Time.time < mWeaponSwitchTimestamp || pawn.GetDistanceTo(this) < 5 && weapon.ClipAmmo == 0)
                    {
                        if (weapon != m_melllWeapon)
                        {
                            ChangeWeapon(m_melllWeapon, false, false);
                            mWeaponSwitchTimestamp = Time.time + 10;
                        }
                        return;
                    }
                }
            }
            // Without a secondary weapon, none of the fallback switching below runs.
            if (m_mainWeapon != null)
            {
                if (m_assoWeapon != null)
                {
                    if (IsDepleted(weapon) || weapon == m_melllWeapon)
                    {
                        if (weapon == m_mainWeapon)
                        {
                            if (!IsDepleted(m_assoWeapon))
                            {
                                ChangeWeapon(m_assoWeapon, false, false);
                                return;
                            }
                        }

                        if (weapon == m_assoWeapon || weapon == m_melllWeapon)
                        {
                            if (!IsDepleted(m_mainWeapon))
                            {
                                ChangeWeapon(m_mainWeapon, false, false);
                                return;
                            }
                        }

                        if (!IsDepleted(m_assoWeapon))
                        {
                            ChangeWeapon(m_assoWeapon, false, false);
                            return;
                        }

                        ChangeWeapon(m_melllWeapon, false, false);
                    }
                }
            }
        }
		
		
        /// <summary>
        /// Reads the nickname from the boss cache and sets MaxHp to the mecha slot's durability /
        /// 1000 (250000 gives 250). It then adds up to four passive skills, two from each mercenary
        /// skill slot, and applies the factors last.
        /// </summary>
        protected override void InitProperty()
        {
            BossCache SDM = GameLevel.GetGamePlay().GamePlayDBCache.MercenaryData;
            if (SDM == null || !SDM.HasMercenaryData())
            {
                Debug.LogError("雇佣兵数据没有更新");
                return;
            }
			
            NickNameValue = SDM.BossName;
			
            UseProperty.MaxHp = (GameContext.Get().getSlot(EEquipPos.EEP_MECHA).GetDurability()) / 1000.0f;

            // Indexes 0–1 come from the first equip slot and 2–3 from the second. Both skills in a
            // slot use that slot's level.
            MercenarySkillInfo.SkillItem[] mercenarySkillItem = new MercenarySkillInfo.SkillItem[4];
            uint[] mercenarySkillItemSlotLevel = new uint[4];
          
            EquipSlotData skillItem0 = GameLevel.GetGamePlay().GamePlayDBCache.MercenarySkillInfo[0];
            if (skillItem0 != null)
            {
                if (skillItem0.HasSkillItem())
                {
                    mercenarySkillItem[0] = skillItem0.Equipment.GetMercenarySkill();
                    mercenarySkillItemSlotLevel[0] = skillItem0.Equipment.GetLevyItemSlotLevel();
					
                    mercenarySkillItem[1] = skillItem0.Equipment.GetMercenarySkill2();
                    mercenarySkillItemSlotLevel[1] = skillItem0.Equipment.GetLevyItemSlotLevel();
                }
            }
          
            EquipSlotData skillItem1 = GameLevel.GetGamePlay().GamePlayDBCache.MercenarySkillInfo[1];
            if (skillItem1 != null)
            {
                if (skillItem1.HasSkillItem())
                {
                    mercenarySkillItem[2] = skillItem1.Equipment.GetMercenarySkill();
                    mercenarySkillItemSlotLevel[2] = skillItem1.Equipment.GetLevyItemSlotLevel();
					
                    mercenarySkillItem[3] = skillItem1.Equipment.GetMercenarySkill2();
                    mercenarySkillItemSlotLevel[3] = skillItem1.Equipment.GetLevyItemSlotLevel();
                }
            }

            for (int mercenarySkillItemIndex = 0; mercenarySkillItemIndex < mercenarySkillItem.Length; mercenarySkillItemIndex++)
            {
              	// Entries whose slot is empty or has no skill item stay null and are skipped.
              	if (mercenarySkillItem[mercenarySkillItemIndex] == null) continue;
             
                // Only passive types in the range [DMG, LIFESTEAL] add to properties. Other types are
                // skipped.
                if (mercenarySkillItem[mercenarySkillItemIndex].type >= MercenarySkillInfo.SkillItem.SkillType.DMG && mercenarySkillItem[mercenarySkillItemIndex].type <= MercenarySkillInfo.SkillItem.SkillType.LIFESTEAL)//被动类技能
                {

                    if (mercenarySkillItem[mercenarySkillItemIndex].type == MercenarySkillInfo.SkillItem.SkillType.DMG)
                    {
                        // Each skill adds its level-scaled first parameter to the matching factor.
                        UseProperty.DamageFactorWeapon += mercenarySkillItem[mercenarySkillItemIndex].GetParam1ByStar(mercenarySkillItemSlotLevel[mercenarySkillItemIndex]);
                    }
                    else if (mercenarySkillItem[mercenarySkillItemIndex].type == MercenarySkillInfo.SkillItem.SkillType.ARMOR)
                    {
                        UseProperty.ArmorFactor += mercenarySkillItem[mercenarySkillItemIndex].GetParam1ByStar(mercenarySkillItemSlotLevel[mercenarySkillItemIndex]);
                    }
                    else if (mercenarySkillItem[mercenarySkillItemIndex].type == MercenarySkillInfo.SkillItem.SkillType.CRIT)
                    {
                        UseProperty.CriticalHitRateFactor += mercenarySkillItem[mercenarySkillItemIndex].GetParam1ByStar(mercenarySkillItemSlotLevel[mercenarySkillItemIndex]);
                    }
                    else if (mercenarySkillItem[mercenarySkillItemIndex].type == MercenarySkillInfo.SkillItem.SkillType.LIFESTEAL)
                    {
                        UseProperty.CureHpCoef += mercenarySkillItem[mercenarySkillItemIndex].GetParam1ByStar(mercenarySkillItemSlotLevel[mercenarySkillItemIndex]);
                    }
                }
            }
          
            // The factors multiply only after all skill bonuses are added, so ArmorFactor already
            // includes any ARMOR skills.
            UseProperty.MaxHp *= UseProperty.MaxHpFactor;
            UseProperty.Armor *= UseProperty.ArmorFactor;

        }

        /// <summary>
        /// Reads the template row for BossId, giving the body shape (default 1) and the mesh
        /// bundle. The first two drops become the main and secondary weapons.
        /// </summary>
        private void UpdateProperSlot()
        {
            BossCache SDM = GameLevel.GetGamePlay().GamePlayDBCache.MercenaryData;
            if (SDM == null) 
            {
                Debug.LogError("no SDM");
                return;
            }
            if (!SDM.HasMercenaryData())
            {
                Debug.LogError("雇佣兵数据没有更新");
                return;
            }

            
            // The return values of these two loads are discarded.
            CSVTableBundle.Load(PathDefs.s_npcData);
            CSVTableBundle.Load(PathDefs.s_weapon);
            CSVTable templateTable = CSVTableBundle.Load(StringTable.Get(27946));
            CSVTable animTbl = CSVTableBundle.Load(AIPathDefs.s_playerEnemyAnim);

            int tplId = SDM.BossId;
                                  
			mAIBaseData.BodyShapeId = CastUtil.ParseInt(templateTable[tplId][AIPathDefs.s_tbCharacterID],1);
            mAIBaseData.MeshRes = templateTable[tplId][PathDefs.s_tbBundleName];

          

            // Drops needs at least two entries. Each XMLID is cast to int to serve as the weapon
            // type id.
            mAIBaseData.WeaponTypeIdMain = (int)SDM.Drops[0].XMLID;
            mAIBaseData.WeaponTypeIdAsso = (int)SDM.Drops[1].XMLID;
       
            mAIBaseData.WeaponTypeMainItem = SDM.Drops[0];
            mAIBaseData.WeaponTypeAssoItem = SDM.Drops[1];
        }
    }
}
