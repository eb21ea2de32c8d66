/*
 * Drives the locally controlled player pawn. It loads armor, weapons, props, skill bonuses and
 * score factors from stored character data. It applies incoming damage with a hit-immunity window,
 * resurrection and death handling. It also handles weapon switching, prop use, ammo pickup,
 * jumping and rage buffs. Initialize must run before anything else, because it creates every tag
 * value, binds the ArmorEffectAssist.Instance and PawnState.Instance objects to this pawn, and
 * subscribes to setting changes that Destroy later drops. Every weapon choice made during load,
 * drop and switch goes through one ascending SelectSeq ordering, and the integer tags, chiefly the
 * carriage tag, gate damage, rage and UI messages.
 */
using UnityEngine;
using System;
using System.Collections;
using Gameplay;
using System.Collections.Generic;
using CSVData;
using UISystem;

namespace GameBase
{
	/// <summary>
	/// Main player's Pawn.
	/// </summary>
	public class Pawn : PlayerPawnBase
	{
        /// <summary>
        /// One SecureInt per PawnTag slot, sized by ELimit (7). The alias members of PawnTag reuse
        /// slots 0 and 1, so writing PAWN_ITEM changes ECarriageBox, and writing IsPowerTarget or
        /// PowerEngine_Capacity changes ECarriageFuel. The elements hold only their default value
        /// until Initialize creates each one with 0.
        /// </summary>
        private SecureInt[] _pawnTags = new SecureInt[(int)PawnTag.ELimit];

        public static string prefabName = "Pawn_MainPlayer";
        public CharacterDataHub CharDatabase { get { return mCharDatabase; } }

        /// <summary>
        /// One-shot hook: UseProp calls it after a health prop heals and then clears it, so each
        /// SetUseHpCallBack arms at most one call.
        /// </summary>
        private Pawn.UseHpCallBack mUseHpCallBack;

        // ownerPawn change weapon
        private Pawn.ChangeWeaponCallBack mChangeWeaponCallBack;

        CharacterDataHub mCharDatabase;
        /// <summary>
        /// Time of the last pickup check that SlowUpdate ran. Together with the 0.2 second interval
        /// on the next line, it limits that check to about five runs per second.
        /// </summary>
        private float mLastCheckFinishTime = 0.0f;
        private float mLastCheckInterval = 0.2f;
        // last hit time
        private float mLastHitTime = 0;
        /// <summary>
        /// Set in Initialize to PawnState.Instance and bound to this pawn with SetOwner.
        /// TakeDamage, UseProp and the rage entry points drive it through EnterState, and Update
        /// advances it each frame.
        /// </summary>
        private PawnState pawnState;
        private bool pCoolDown;
        /// <summary>
        /// Looked up lazily on the first SetTag call and reused afterwards.
        /// </summary>
        private ImportantShowWindow importantShow;
        /// <summary>
        /// Display duration passed to every ShowImportantMsg call in SetTag. It is read once from
        /// the constant table when the pawn object is constructed.
        /// </summary>
        private float mShowInfoTime = ConstantTable.GetFloat(70123);
        /// <summary>
        /// Built on the first ammo pickup from CarryWeapons and kept from then on; later changes to
        /// CarryWeapons do not rebuild it.
        /// </summary>
        private List<Weapon> selectWeapons;
        // Cache previous physics state
        private PhysicsState lastPhyState;
        /// <summary>
        /// Time.time of the last footstep sound, used as the base of the spacing test in
        /// PlayPlayerWalkSound.
        /// </summary>
        private float walkSoundTimer;
        /// <summary>
        /// InjuryFactor saved when rage begins. A value of -1 means no rage values are saved, and
        /// RestoreState does nothing while it is -1.
        /// </summary>
        private float rageInjureOld = -1;
        /// <summary>
        /// DamageFactorWeaponRuntime saved when rage begins, reset to -1 by RestoreState together
        /// with the field above.
        /// </summary>
        private float rageDamageOld = -1;
        /// <summary>
        /// Head bone transform, resolved lazily by Update through GetMainCameraLink.
        /// </summary>
        Transform mMainCameraLink;
		
		/// <summary>
		/// Multiplier that TakeDamage applies to the calculated damage before subtracting it from
		/// current HP; Initialize sets it to 1.0.
		/// </summary>
		private float mDamageFactor;

		public Transform MainCameraLink
		{
			get { return mMainCameraLink; }
            private set { mMainCameraLink = value; }
		}

        /// <summary>
        /// Casts the base pawnProperty. InitializeProperties creates a PlayerProperty, so this
        /// yields that object rather than null.
        /// </summary>
        public PlayerProperty UseProperty
        {
            get { return this.pawnProperty as PlayerProperty; }
        }

        /// <summary>
        /// Casts the base dynProperty, which InitializeProperties creates as a PlayerDynProperty;
        /// TakeDamage reads and writes CurHp through it.
        /// </summary>
        public PlayerDynProperty DynProperty
        {
            get { return this.dynProperty as PlayerDynProperty; }
        }

        // 伤害参数
        public float DamageFactor
        {
            get { return mDamageFactor; }
            set { mDamageFactor = value; }
        }

        // Player state machine.
        public PawnState PawnState
        {
            get { return pawnState; }
        }

        /// <summary>
        /// Supplies the player-specific property objects that UseProperty and DynProperty cast back
        /// to.
        /// </summary>
        protected override void InitializeProperties()
		{
            pawnProperty = new PlayerProperty();
            dynProperty = new PlayerDynProperty();
		}

		public override void Initialize()
		{
            base.Initialize();
            BaseSpeed = ConstantTable.GetFloat(68927);
            DamageFactor = 1.0f;
            eyeHeight = ConstantTable.GetFloat(68935);
            // Every tag starts at 0, so TakeDamage and the rage methods see no carriage state
            // until SetTag writes one. The array is written directly here rather than through
            // SetTag, so no sound or message plays.
            for (int i = 0; i < (int)PawnTag.ELimit; i++)
            {
                _pawnTags[i] = SecureInt.Create(0);
            }
            

            // Both objects come from static Instance members and are rebound to this pawn. Reset
            // puts the state machine in its starting state before this pawn uses it.
            ArmorEffects = ArmorEffectAssist.Instance;
            ArmorEffects.SetPawn(this);

            pawnState = GameBase.PawnState.Instance;
            pawnState.SetOwner(this);
            pawnState.Reset();

            // Paired with the Unregister call in Destroy, which passes a new delegate over the
            // same method and instance.
            GameFlow.GetEventCenter().Register<LocalGame.Event.OnSystemSettingChanged>(new LocalGame.Event.OnSystemSettingChanged(OnWeaponLaserChange));
        }

        /// <summary>
        /// Responds to a system setting change by refreshing the laser on the held weapon. Only the
        /// first fire mode is examined, and nothing happens unless it is a BurstFireComponent.
        /// </summary>
        private void OnWeaponLaserChange()
        {
            if(Weapon != null)
            {
                if (Weapon.FireMode[0] != null)
                {
                    if (Weapon.FireMode[0] is BurstFireComponent)
                    {
                        BurstFireComponent hasAim = Weapon.FireMode[0] as BurstFireComponent;
                        hasAim.UpdateLaserState();
                    }
                }
            }
        }

        public override Vector3 GetEyePosition()
        {
            // Eye point is eyeHeight above Position on world Y; for example, Position (2, 0, 5)
            // with eyeHeight 1.6 gives (2, 1.6, 5).
            return Position + new Vector3(0.0f, eyeHeight, 0.0f);
		}

		public override void Destroy()
		{
            // The state machine is reset and OnPawnDestroy is raised while the pawn is still
            // intact, before base.Destroy runs. The setting-change subscription from Initialize is
            // dropped in between.
            this.PawnState.Reset();
            GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnPawnDestroy>(this);
            GameFlow.GetEventCenter().Unregister<LocalGame.Event.OnSystemSettingChanged>(new LocalGame.Event.OnSystemSettingChanged(OnWeaponLaserChange));
            base.Destroy();
        }
		
		public void Update()
		{
			// Frame order: base update, head-bone lookup, throttled pickup check, state machine,
			// armor screen effects, then footsteps. PlayPlayerWalkSound compares against the
			// physics state reached after the state machine has run.
			base.Update();
            // The head bone does not exist until a body shape is loaded, so the lookup repeats
            // every frame while the link is still null.
            if (MainCameraLink == null)
            {
                MainCameraLink = GetMainCameraLink();
            }
			
            SlowUpdate();
            pawnState.UpdateState();
            //闪屏效果更新
            ArmorEffects.Tick();
            PlayPlayerWalkSound();
		}
		
		public void SlowUpdate()
		{
            // Throttle: with the last check finished at 10.0 s and an interval of 0.2 s, a call at
            // 10.15 s returns here, and a call at 10.2 s or later proceeds and records the new
            // time.
            if (TimeSource.GetTime(ConstantTable.GetInt(68983) != 0) - mLastCheckFinishTime < mLastCheckInterval)
				return;
			
            mLastCheckFinishTime = TimeSource.GetTime(ConstantTable.GetInt(68987) != 0);
            // The pickup check runs only when both a main camera and a PickupDropper instance
            // exist. With auto pickup it passes a value from the constant table; otherwise it
            // passes 0.
            if (UnityEngine.Camera.main != null)
            {
                if (PickupDropper.GetInstance() != null)
                {
                    if(GameLevel.GetGamePlay().OutlandInfo.IsAutoPickup)
                    {
                        PickupDropper.GetInstance().CheckCacheNeedPickUp(this, ConstantTable.GetFloat(68991));
                    }
                    else
                    {
                        PickupDropper.GetInstance().CheckCacheNeedPickUp(this, 0);
                    }
                }
            }
		}

        /// <summary>
        /// Scans every Transform under the body shape object, including the root, for one whose
        /// name equals the given string exactly. It returns the first match, or null when no body
        /// shape is loaded or no name matches.
        /// </summary>
        private Transform GetMainCameraLink()
        {
            if (BodyShapes.UseBodyShape == null || BodyShapes.UseBodyShape.BodyShapeObj == null)
            {
                return null;
            }
            // 扫描身体模型上找到bone_Head 这个东西．
            GameObject go = BodyShapes.UseBodyShape.BodyShapeObj;
            Transform linkTransform;
            Transform[] transforms=go.GetComponentsInChildren<Transform>();
            for (int i = 0; i < transforms.Length; i++)
            {
                linkTransform = transforms[i];

                if (linkTransform.name == "JX flatlight/Bone_Head")
                    return linkTransform;
            }

            return null;
        }

		/// <summary>
		/// Sets the tag.
		/// 设置Tag
		/// </summary>
		/// <param name="tag">Tag.</param>
		/// <param name="value">Value.</param>
		public void SetTag(PawnTag tag, int value)
		{
			// The new value is stored for every tag. Only ECarriageBox and EAssistBuf then play a
			// sound and show a message, choosing the text by whether the value is 0; every other
			// tag is only stored.
			_pawnTags[(int)tag] = SecureInt.Create(value);

            if (importantShow == null)
            {
                importantShow = BehaviourLocator<ImportantShowWindow, UISystem.ImportantShowBhvr>.GetInstance();
            }

            CSVData.MessageInfo info = new CSVData.MessageInfo();
            
            switch (tag)
            {
                // Carriage tag: 0 plays the refuel sound and shows the refuel text, and non-zero
                // plays the lost-fuel sound and shows the lost text. Each case uses the training
                // wording when the current target is a CarriageTarget with IsTraining set.
                case PawnTag.ECarriageBox:
                    if (value == 0)
                    {
                        SoundDatabase.PlayUISound(BgmController.GetAudioSource(), SoundType.Carriage_Refuel);
                        GamePlayTarget.CarriageTarget carGoal = GameLevel.GetGamePlay().CurTarget as GamePlayTarget.CarriageTarget;
                        if (carGoal != null && carGoal.IsTraining)
                        {
                            info.Param1 = StaticText.LoadKey(StaticText.TextType.TRAINING_REFUEL);
                            info.Color = Color.white;
                            importantShow.ShowImportantMsg(info, null, mShowInfoTime);
                        }
                        else
                        {
                            info.Param1 = StaticText.LoadKey(StaticText.TextType.REFUEL_WARNING);
                            info.Color = Color.white;
                            importantShow.ShowImportantMsg(info, null, mShowInfoTime);
                        }
                        
                    }
                    else
                    {
                        SoundDatabase.PlayUISound(BgmController.GetAudioSource(), SoundType.Carriage_LostFuel);
                        GamePlayTarget.CarriageTarget carGoal = GameLevel.GetGamePlay().CurTarget as GamePlayTarget.CarriageTarget;
                        if (carGoal != null && carGoal.IsTraining)
                        {
                            info.Param1 = StaticText.LoadKey(StaticText.TextType.TRAINING_REFUEL_LOST);
                            info.Color = Color.white;
                            importantShow.ShowImportantMsg(info, null, mShowInfoTime);
                        }
                        else
                        {
                            info.Param1 = StaticText.LoadKey(StaticText.TextType.REFUEL_WARNING_LOST);
                            info.Color = Color.white;
                            importantShow.ShowImportantMsg(info, null, mShowInfoTime);
                        }
                        
                    }
                    break;
                // LoadFunctionEffect writes this tag during loading with a non-zero value, so
                // loading an assist item plays the repair sound and shows the LOST text at that
                // point.
                case PawnTag.EAssistBuf:
                    if (value == 0)
                    {
                        SoundDatabase.PlayUISound(BgmController.GetAudioSource(), SoundType.Carriage_TankRegenerate_Finished);
                        info.Param1 = StaticText.LoadKey(StaticText.TextType.LOAD_SHIELD_WARNING);
                        info.Color = Color.white;
                        importantShow.ShowImportantMsg(info, null, mShowInfoTime);
                    }
                    else
                    {
                        SoundDatabase.PlayUISound(BgmController.GetAudioSource(), SoundType.Carriage_TraverseRepair_Success);
                        info.Param1 = StaticText.LoadKey(StaticText.TextType.LOAD_SHIELD_WARNING_LOST);
                        info.Color = Color.white;
                        importantShow.ShowImportantMsg(info, null, mShowInfoTime);
                    }
                   
                    break;
                case PawnTag.ELimit:
                    break;
                default:
                    break;
            }
		}

		public int GetTag(PawnTag tag)
		{
			// Reads the value back through SecureInt.GetValue. The tag must have been written by
			// Initialize or SetTag first.
			return SecureInt.GetValue(_pawnTags[(int)tag]);
		}
		
		public override void TakeDamage(DamageParam param)
		{
            // Guards run in order, and any one of them drops the hit entirely: jump state, a
            // non-zero carriage tag, already dead, or IsSuper. Such hits do not restart the
            // immunity window, show armor effects or raise events.
            if (pawnState.CurState ==PawnState.EPawnState.Jump)
            {
                return;
            }
            if (GetTag(PawnTag.ECarriageBox) != 0)
                return;	//正在加油状态或者等待加油状态不接受伤害
			if(Dead)
				return;
			if(IsSuper)
				return;
			
		
			// Hit immunity applies to every attacker except an AIPawn whose IsCauseProtect is set;
			// hits from those attackers bypass the time windows below.
			bool isProtection = true;
			GameAI.AIPawn aiPawn = param.attacker as GameAI.AIPawn;
			if(aiPawn != null)
			{
				if(aiPawn.IsCauseProtect)
				{
					isProtection = false;
				}
			}
			// 受伤免疫
			if(isProtection)
			{
                // A protected hit is ignored if the previous counted hit lies within the first
                // window, or if the last-shot effect is active and started within the second
                // window. For example, with a window of 0.5 s and the last hit at 12.0 s, a hit at
                // 12.3 s is dropped.
                if (Time.time - mLastHitTime < ConstantTable.GetFloat(69071) || (IsInLastShotEffect && Time.time - LastShotEffectTime < ConstantTable.GetFloat(69075)))
				{
					return;
				}
			}
			
            // The hit time is recorded before the damage calculation, so a hit that then computes
            // zero damage still restarts the immunity window.
            mLastHitTime = Time.time;
            int actualDamage = DamageCalculator.CalcPawnDamage(this, param.attacker as PawnBase,
                            param.dmg, param.weapCriticalHitRate, param.weaponTypeId, param.hitBox);
            if (actualDamage <= 0)
                return;

            PlayerDynProperty prop = DynProperty;
            // The scaled damage is subtracted from current HP. For example, CurHp 100 with
            // actualDamage 30 leaves 70 at DamageFactor 1.0, and 85 at DamageFactor 0.5.
            prop.CurHp = SecureFloat.Create(SecureFloat.GetValue(prop.CurHp) - actualDamage * DamageFactor);

			// 生命值几种停留的情况
            if (SecureFloat.GetValue(DynProperty.CurHp) <= ConstantTable.GetFloat(69083))
            {
                // When HP has fallen to or below the table threshold and the outland reports
                // IsAutoMaxHp, HP is set back to a fixed table value rather than left where it
                // dropped.
                if (GamePlay.Instance.OutlandInfo.IsAutoMaxHp())
                {
                    DynProperty.CurHp = SecureFloat.Create(ConstantTable.GetFloat(69087));
                }
            }

            if (Health <= 0)
            {
                // With no resurrection count left, the pawn dies with HP pinned at 0. Otherwise HP
                // is restored, the Resurrect state is entered with a table duration, and
                // actualDamage is zeroed so the hit record and event below report 0 damage.
                if (GamePlay.Instance.OutlandInfo.GetResurrectionCount() == 0)
                {
                    Cameras.PlayMainCameraAnim(StringTable.GetString(45278), false , 0);
                    Dead = true;

                    DynProperty.CurHp = SecureFloat.Create(0.0f);
                }
                else
                {
                    Health = ConstantTable.GetFloat(69111);
                    actualDamage = 0;

                    pawnState.EnterState(PawnState.EPawnState.Resurrect,
                        new float[] { ConstantTable.GetFloat(69131), 0.0f });
                }
            }

			// Because the Dead guard at the top returns early, only the hit that kills reaches
			// this point with Dead set, so along this path OnDeadProcess runs once per death.
			if(Dead)
				OnDeadProcess();
			
			// The hit is recorded on this pawn's entity only when the attacker is a PawnBase, both
			// entities exist, and both have logic.
			if(param.attacker != null)
			{
                PawnBase pawnAttacker = param.attacker as PawnBase;
                Entity2 entity = pawnAttacker != null ? pawnAttacker.PlayerEntity : null;
                
                if (entity != null)
                {
                    if(entity.GetLogic() != null && playerEntity != null)
                    {
                        if(playerEntity.GetLogic() != null)
                        {
                            playerEntity.AddBeHit(entity, actualDamage, param.hitBox, param.attackerType);
                        }
                    }
                }
            }
            
            // The armor screen effect and the OnKilling event follow every hit that passed the
            // guards and had positive calculated damage, including a resurrecting hit reported as
            // 0, with Dead telling listeners whether it was fatal.
            ArmorEffects.TakeDmg();

            // Trigger Events
            GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnKilling>(param.attackerType, param.attacker as PawnBase, this,
                actualDamage, Dead, param.dir, param.hitBox, param.weaponTypeId,param.penetCnt,param.bulletID);
        }
		
		public void OnDeadProcess()
		{
			// Death handling refreshes the collider and the held weapon's visibility, then plays
			// the wounded sound if an animation event handler exists.
			RefreshCollider();
			if(weapon != null)
				((Weapon)weapon).RefreshVisibility();
			AnimEventHandler pawnAnim = GetAnimEventHandler();
			if(pawnAnim != null)
			{
				pawnAnim.PlayPlayerSound(SoundType.Player_Wounded);
			}
		}

        protected override void OnRevive()
        {
            // On revive, the player entity's alert flag is set from a constant-table value.
            playerEntity.IsAlert = ConstantTable.GetInt(69191) != 0;
        }

        public bool CanPickupWeapon()
        {
            // Always returns true; nothing in this class restricts weapon pickup.
            return true;
        }

        public override void DoJump()
		{
			// A jump is refused while frozen, without a Motor, or while inputJump is still set,
			// which EndJump keeps set until physics returns to Normal.
			if(Freeze)
				return;
            if (Motor == null || Motor.inputJump)
                return;

			// StopCoroutine with a string stops coroutines started with that same string, so only
			// one EndJump timer is pending at a time.
			StopCoroutine("EndJump");
			StartCoroutine("EndJump");
            Motor.inputJump = true;
		}

		private bool CheckGrounded()
		{
            // Reports grounded at once for any move state other than Stand. Otherwise it probes by
            // moving the CharacterController up by Height divided by a table value, puts Position
            // back, and compares the resulting collision flags with a table value.
            if(moveParam.moveState != CharMoveState.Stand)
                return true;
			Vector3 position = Position;
            CollisionFlags flag =  CharacterBody.Move(new Vector3(0, Height / ConstantTable.GetFloat(69215), 0));
			Position = position;
            return ((int)flag == ConstantTable.GetInt(69223));
		}
		
		public IEnumerator EndJump()
		{
            // The fixed table delay keeps inputJump set for at least that long, even if physics
            // returns to Normal sooner.
            yield return new WaitForSeconds(ConstantTable.GetFloat(236267));
            
            // inputJump is cleared only once physics is back to Normal. Until then it stays set,
            // and DoJump will refuse new jumps.
            while (moveParam.phyState != PhysicsState.Normal)
            {
                yield return null;
            }
            Motor.inputJump = false;
		}
		
	
		/// <summary>
		/// 切换武器
		/// </summary>
		public void SwitchWeapon(bool excludeUsing)
		{
            // Picks the UI-selectable carried weapon with the lowest SelectSeq. The change-weapon
            // callback fires only when such a weapon exists, and it is cleared after one call.
            Weapon target = GetWeaponToChange(excludeUsing);
			
			if(target != null)
			{
                // 设为使用的武器　
                ChangeWeapon(target, false, true);
                if (mChangeWeaponCallBack != null)
                {
                    mChangeWeaponCallBack();
                    mChangeWeaponCallBack = null;
                }
			}
		}

        public void SwitchWeapon(int selectSeq)
        {
            // Equips the first carried weapon whose SelectSeq equals selectSeq; with no match, the
            // held weapon stays as it is.
            foreach (Weapon item in CarryWeapons)
            {
                if(item.SelectSeq == selectSeq)
                {
                    ChangeWeapon(item, false, true);
                    break;
                }
            }
        }

        public void SwitchNullWeapon()
        {
            bool foundWeapon = false;
            // Searches WeaponList rather than CarryWeapons for a null-type weapon. If none exists,
            // one is generated from constant-table parameters and spawned; if generation returns
            // null, nothing changes.
            foreach (Weapon item in WeaponList)
            {
                if (WeaponTypeUtil.IsNullWeapon(item.ItemWeapon.ItemTypeId))
                {
                    foundWeapon = true;
                    // 设为使用的武器
                    ChangeWeapon(item, false, true);
                    break;
                }
            }

            if (!foundWeapon)
            {
                ItemWeapon nullWeaponItem = ItemGenerator.GenerateOneWeapon<ItemWeapon>(ConstantTable.GetInt(69275),
                    ConstantTable.GetInt(69279), ItemOwnerType.OwnedWeapon, (uint)ConstantTable.GetInt(69287));
                if (nullWeaponItem != null)
                {
                    Weapon wea = SpawnWeapon(nullWeaponItem);
                    // 设为使用的武器
                    ChangeWeapon(wea, false, true);
                }
            }
        }

		public WeaponDrop DropWeapon(Weapon drop)
		{
			// Removes the weapon from WeaponList; the weapon in hand is replaced only when the
			// dropped one was in hand.
			WeaponList.Remove(drop);
			if(drop == this.weapon)
			{
                // The hand is cleared first. The replacement is the dropped weapon's
                // PreviousWeapon when it is set and not invalid; otherwise it is the
                // lowest-SelectSeq UI-selectable carried weapon, or null when there is none.
                this.weapon = null;
                // 查找以前的武器
                if (drop.PreviousWeapon != null && !drop.PreviousWeapon.IsInvalid)
                {
                    ChangeWeapon(drop.PreviousWeapon, false, true);
                }
                else
                {
                    // 查找是否有可选择的武器,从当前武器组中查找
                    List<Weapon> weaponSel = new List<Weapon>();
                    foreach (Weapon item in this.CarryWeapons)
                    {
                        if (item.IsUISelectable)
                        {
                            weaponSel.Add(item);
                        }
                    }

                    ChangeWeapon(FindSelectWeaponToChangeByOrder(weaponSel), false, true);
                }
			}
			// A WeaponDrop is generated for every dropped weapon, whether or not it was the one in
			// hand.
			WeaponDrop wd = WeaponDrop.GenerateDrop(drop);
			return wd;
		}

		public void LoadPawnDataFromDB(uint cid)
		{
			// Nothing is changed when no character data is found for cid. Otherwise the order
			// matters: the property object is initialized, identity and template fields are set,
			// equipment values and additive factors are loaded, HP and armor are scaled, and then
			// body shape, weapons, props and image effects are built.
			mCharDatabase = GameContext.LoadCharacterData(cid);
            if (mCharDatabase == null)
                return;
			NickNameValue = mCharDatabase.GetAvatarData().NickName;
            // Initialize runs before any field below is set, so whatever it assigns cannot
            // overwrite the loaded values.
            UseProperty.Initialize();

            UseProperty.Cid = cid;
            UseProperty.BodyShapeId = CharacterTemplate.Instance.BodyShapeId;
            UseProperty.AppId = CharacterTemplate.Instance.AppId;
            UseProperty.AppFirstArmId = CharacterTemplate.Instance.AppFirstArmId;
            UseProperty.SoundGroupId = CharacterTemplate.Instance.SoundGroupId;
            UseProperty.EffectGroupId = CharacterTemplate.Instance.EffectGroupId;

            // Base speed comes from level 1 data; if that entry is missing, BaseSpeed keeps
            // whatever Initialize left.
            CharLevelUpData data = CharLevelUp.Instance.GetLevelData(1);
            if(data!=null)
            {
                UseProperty.BaseSpeed = data.Speed;
            }

			// LoadArmorProperty sets the base MaxHp and Armor. LoadFunctionEffect, LoadScoreFactor
			// and LoadMercernarySkill only add to factors, so all of them must finish before the
			// scaling below.
			LoadArmorProperty(mCharDatabase);
			LoadFunctionEffect(mCharDatabase);
			LoadScoreFactor(mCharDatabase);

            // 主角技能
            LoadMercernarySkill(mCharDatabase);

            // Scaling happens once, after all factors have accumulated; for example, Armor 40 with
            // ArmorFactor 1.25 becomes 50. The fallback MaxHp of 50 used when no armor is equipped
            // is scaled the same way.
            UseProperty.MaxHp *= UseProperty.MaxHpFactor;
            UseProperty.Armor *= UseProperty.ArmorFactor;

            // The pawn starts at full scaled HP.
            DynProperty.CurHp = SecureFloat.Create(UseProperty.MaxHp);

            isDead = ConstantTable.GetInt(69319) != 0;

            ReloadBodyShape();
			
			LoadPawnWeaponsFromDB();
			LoadPawnPropsFromDB();
            LoadImageEffect();

            // OnPlayerLoadDBDataFinish is raised last, after weapons, props and image effects
            // exist.
            GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnPlayerLoadDBDataFinish>(cid);
        }

        public void LoadImageEffect()
        {
            // Existing effects are cleared first, so calling this again replaces rather than
            // stacks. The armor item's effect id is cast to ArmorEffectType and added only when it
            // falls within [ArmorEffectNone, ArmorEffectMax).
            ArmorEffects.ClearEffect();
            if (mCharDatabase != null)
            {
                EquipItem sock = mCharDatabase.GetAvatarData().GetEquipByPos(EEquipPos.EquipPosArmour);
                if (sock != null)
                {
                    ArmorEffectType type = (ArmorEffectType)sock.equipItem.ItemEffectId;
                    if(type >= ArmorEffectType.ArmorEffectNone && type < ArmorEffectType.ArmorEffectMax)
                        ArmorEffects.AddEffect(CSVData.ArmorEffect.Instance.GetData(type, ConstantTable.GetInt(69343)));
                }
            }
        }

        /// <summary>
        /// 查询的出战备战的武器信息,自动检测玩家是否有多余数量的武器物品
        /// </summary>
		public void LoadPawnWeaponsFromDB()
		{
			if(mCharDatabase == null)
				return;
			// True when the current outland's WeaponLimit equals a table value; it enables the
			// secondary-weapon substitution below.
			bool ignoreFieldWeapon = (int)CSVData.Outland.Instance.GetOutlandDataById(GameLevel.GetGamePlay().OutlandInfo.GetOutlandID()).WeaponLimit == ConstantTable.GetInt(69347);

			EEquipPos[] poss = new EEquipPos[]
			{
				EEquipPos.EquipPosPrimaryWeapon,
				EEquipPos.EquipPosSecondaryWeapon,
				EEquipPos.EquipPosTertiaryWeapon,
			};

			// Parallel to poss: the weapon loaded from poss[i] gets selectSeqs[i], so the tertiary
			// slot always gets 0, and the other two get table values.
			int[] selectSeqs = new int[]
			{
				ConstantTable.GetInt(69387),
				ConstantTable.GetInt(69395),
				0,
			};
			
			EquipItem[] weapons = new EquipItem[poss.Length];
			
			for(int i = 0; i < poss.Length; i++)
			{
				EEquipPos pos = poss[i];
                weapons[i] = mCharDatabase.GetAvatarData().GetEquipByPos(pos, GameLevel.GetGamePlay().OutlandInfo.GetOutlandID());
			}
            // When no equipped item in the three slots parses as SECONDARY_WEAPON, slot index 2
            // (the tertiary position, SelectSeq 0) is replaced by the default secondary sock.
            if (ignoreFieldWeapon)
			{
				bool foundSecondary = false;
				foreach(EquipItem sock in weapons)
				{
					if(sock == null)
						continue;
					if(ItemTypeUtil.ParseItemType(sock.itemTypeId) == ItemType.SECONDARY_WEAPON)
					{
						foundSecondary = true;
						break;
					}
				}
				
				if(foundSecondary == false)
					weapons[2] = GameContext.GetInstance().GetDefaultSockByPos(EEquipOrder.EquipOrderSecondaryWeapon);
			}
			
			// Empty slots and items that fail generation are skipped. Each spawned weapon gets its
			// slot's SelectSeq and is appended to CarryWeapons.
			for(int i = 0; i < weapons.Length; i++)
			{
				if(weapons[i] != null)
				{
					ItemWeapon weaponItem = ItemGenerator.GenerateOneWeapon<ItemWeapon>(weapons[i], ItemOwnerType.OwnedWeapon, (uint)ConstantTable.GetInt(69443));
					if(weaponItem != null)
					{
						Weapon wea = SpawnWeapon(weaponItem);
						wea.SelectSeq = selectSeqs[i];
						CarryWeapons.Add(wea);
					}
				}
			}

            // Equips the UI-selectable carried weapon with the lowest SelectSeq; this includes
            // weapons already carried before this call.
            List<Weapon> weaponSel = new List<Weapon>();
            foreach (Weapon weapon in this.CarryWeapons)
            {
                if (weapon.IsUISelectable)
                {
                    weaponSel.Add(weapon);
                }
            }

            ChangeWeapon(FindSelectWeaponToChangeByOrder(weaponSel), false, true);
        }

        /// <summary>
        /// 查询的出战备战的道具信息,自动检测玩家是否有多余数量的道具物品
        /// </summary>
		public void LoadPawnPropsFromDB()
		{
			// Stored props load only when character data exists, but function props load in every
			// case.
			if(mCharDatabase != null)
			{
				PropStore.LoadProps(mCharDatabase, this);
			}
			PropStore.LoadFuncProps();
		}
		
		public void LoadArmorProperty(CharacterDataHub charDatabase)
		{
			if(charDatabase == null)
				return;
			
			// With no armor equipped, MaxHp falls back to 50, an error is logged, and the
			// remaining armor-derived properties are left unchanged. Otherwise every value is
			// copied from the armor item.
			EquipItem sock = mCharDatabase.GetAvatarData().GetEquipByPos(EEquipPos.EquipPosArmour, GameLevel.GetGamePlay().OutlandInfo.GetOutlandID());
			if(sock == null)
            {
                UseProperty.MaxHp = 50;
                Debug.LogError("***严重错误，请检查代码分析：Pawn/LoadArmorProperty: 玩家不能没有盔甲，玩家血量暂时设定为50***");
                return;
            }
			else
            {
                UseProperty.MaxHp = sock.GetBaseProperty();
            }
			
			UseProperty.Armor = sock.GetArmorProperty();
			UseProperty.CriticalHitRate = sock.GetCriticalHitRate();
			UseProperty.AddSpeedFactor = sock.GetAddSpeedExtent();
			UseProperty.AddReloadSpeedFactor = sock.GetAddReloadSpeedExtent();
			UseProperty.PropPropertyParam = sock.GetAddPropPropertyExtent();
            UseProperty.AddPropCoolDownFactor = sock.GetAddPropCoolDownExtent();
		}
		
		public void LoadFunctionEffect(CharacterDataHub charDatabase)
		{
			if(charDatabase == null)
				return;
			EEquipPos[] poss = null;
			// When the outland id equals a table value, the three weapon slots supply bonuses; in
			// every other outland, only the armor slot does.
			if(GamePlay.Instance.OutlandInfo.GetOutlandID() == ConstantTable.GetInt(69467))
			{
				//三级训练关卡的时候是三个武器发挥作用
				poss = new EEquipPos[]
				{
					EEquipPos.EquipPosPrimaryWeapon,
					EEquipPos.EquipPosSecondaryWeapon,
					EEquipPos.EquipPosTertiaryWeapon,
				};
			}
			else
			{
				poss = new EEquipPos[] 
				{
					EEquipPos.EquipPosArmour,
				};
			}
			
			foreach(EEquipPos pos in poss)
			{
                EquipItem sock = mCharDatabase.GetAvatarData().GetEquipByPos(pos, GameLevel.GetGamePlay().OutlandInfo.GetOutlandID());
				if(sock == null)
					continue;
				// Items of white quality or lower grant no bonus and are not counted in
				// statistics.
				if(SecureUInt.GetValue(sock.itemQuality) <= (uint)ItemQualityType.ItemQualityWhite)
					continue;
				// Decides whether the item is counted in GameStatistic below; the OUTLAND_HP
				// branch can turn it off.
				bool isExGift = ConstantTable.GetInt(69519) != 0;	//统计酬金用
				ItemType type = ItemTypeUtil.ParseItemType(sock.equipItem.ItemTypeId);
                
                // Each bonus adds the item's Param1 to a factor, so several qualifying items stack
                // additively.
                switch (type)
                {
                    case ItemType.PRIMARY_WEAPON:
                        UseProperty.DamageFactorWeapon += sock.equipItem.Param1;
                        break;
                    case ItemType.PROP:
                        UseProperty.DamageFactorProp += sock.equipItem.Param1;
                        break;
                    case ItemType.ARMOR:
                        UseProperty.ArmorFactor += sock.equipItem.Param1;
                        break;
                    case ItemType.BIOCLOTHING:
                        UseProperty.CriticalHitRateFactor += sock.equipItem.Param1;
                        break;
                    case ItemType.NAVIGATION:
                        UseProperty.ExpFactor += sock.equipItem.Param1;
                        break;
                    case ItemType.KEYS:
                        UseProperty.CoinFactor += sock.equipItem.Param1;
                        break;
                    case ItemType.POW:
                        UseProperty.ScoreFactor += sock.equipItem.Param1;
                        break;
                    case ItemType.OUTLAND_SHIELD:
                        // Sets the resurrection count to 1 rather than adding, so several such
                        // items still give a count of 1.
                        GamePlay.Instance.OutlandInfo.SetResurrectionCount(1);
                        break;
                    case ItemType.OUTLAND_HP:
                        // The assist buff is applied only while its tag is 0, storing Param1
                        // truncated to int; a second such item is neither applied nor counted.
                        if (GetTag(PawnTag.EAssistBuf) == 0)
                        {
                            int assistHp = (int)sock.equipItem.Param1;
                            SetTag(PawnTag.EAssistBuf, assistHp);
                        }
                        else
                        {
                            isExGift = false;
                        }
                        break;
                    default:
                        break;
                }

                if (isExGift)
                {
                    // Each counted item is recorded once as an Equip cost with count 1.
                    GameStatistic.Instance.AddStatCost(StatCostType.Equip, new GameItem() { Count = 1, Id = (int)sock.equipItem.ItemTypeId });
                }
			}
		}
		
		public void LoadScoreFactor(CharacterDataHub charDatabase)
		{
			if(charDatabase == null)
				return;
			// Sums item level divided by a table divisor across the four slots, skipping empty
			// slots and items whose level equals a table value. For a divisor d, levels 3 and 5
			// add 8/d to ScoreFactor.
			float sum = 0.0f;
			EEquipPos[] poss = new EEquipPos[] 
			{
				EEquipPos.EquipPosPrimaryWeapon,
				EEquipPos.EquipPosSecondaryWeapon,
				EEquipPos.EquipPosTertiaryWeapon,
				EEquipPos.EquipPosArmour,
			};
			
			foreach(EEquipPos pos in poss)
			{
                EquipItem sock = mCharDatabase.GetAvatarData().GetEquipByPos(pos, GameLevel.GetGamePlay().OutlandInfo.GetOutlandID());
				if(sock == null)
					continue;
				if(SecureUInt.AreEqual(sock.itemLevel, SecureUInt.Create((uint)ConstantTable.GetInt(69631))))
					continue;
				sum += SecureUInt.GetValue(sock.itemLevel) / ConstantTable.GetFloat(69635);
			}
			UseProperty.ScoreFactor += sum;
		}

        /// <summary>
        /// 配置主角佣兵芯片
        /// </summary>
        /// <param name="charDatabase"></param>
		private void LoadMercernarySkill(CharacterDataHub charDatabase)
		{
			if(charDatabase == null)
				return;
			
			// Seven slots: entries 0 to 2 come from MercenarySkillInfoList[0..2] and are copied
			// into 3 to 5, while slot 6 stays null. Each existing skill is therefore applied
			// twice.
			MercenarySkillInfo.SkillItem[] skillItems = new MercenarySkillInfo.SkillItem[]{null,null,null,null,null, null, null};
			uint[] skillQuality = new uint[]{0,0,0,0,0, 0, 0};
			
			if(GameLevel.GetGamePlay().GamePlayDBCache.MercenarySkillInfoList[0] != null)
			{
				if(GameLevel.GetGamePlay().GamePlayDBCache.MercenarySkillInfoList[0].IsExist())
				{
					EquipmentItem csvInfo = GameLevel.GetGamePlay().GamePlayDBCache.MercenarySkillInfoList[0].SkillProperty;
					if(csvInfo != null)
					{
						skillItems[0] =  csvInfo.GetSkillItem();
						skillQuality[0] = csvInfo.GetQuality();
						skillItems[3] =  csvInfo.GetSkillItem();
						skillQuality[3] = csvInfo.GetQuality();
					}
				}
			}
			if(GameLevel.GetGamePlay().GamePlayDBCache.MercenarySkillInfoList[1] != null)
			{
				if(GameLevel.GetGamePlay().GamePlayDBCache.MercenarySkillInfoList[1].IsExist())
				{
					EquipmentItem csvInfo = GameLevel.GetGamePlay().GamePlayDBCache.MercenarySkillInfoList[1].SkillProperty;
					if(csvInfo != null)
					{
						skillItems[1] =  csvInfo.GetSkillItem();
						skillQuality[1] = csvInfo.GetQuality();
						skillItems[4] =  csvInfo.GetSkillItem();
						skillQuality[4] = csvInfo.GetQuality();
					}
				}
			}
			if(GameLevel.GetGamePlay().GamePlayDBCache.MercenarySkillInfoList[2] != null)
			{
				if(GameLevel.GetGamePlay().GamePlayDBCache.MercenarySkillInfoList[2].IsExist())
				{
					EquipmentItem csvInfo = GameLevel.GetGamePlay().GamePlayDBCache.MercenarySkillInfoList[2].SkillProperty;
					if(csvInfo != null)
					{
						skillItems[2] =  csvInfo.GetSkillItem();
						skillQuality[2] = csvInfo.GetQuality();
						skillItems[5] =  csvInfo.GetSkillItem();
						skillQuality[5] = csvInfo.GetQuality();
					}
				}
			}
			
			for(int i = 0; i < skillItems.Length; i++)
			{
				if(skillItems[i] == null)
					continue;
				// Only skill types within a table range count, and each adds its star-scaled
				// Param1 to a factor. For example, a DMG skill whose value at its quality is 0.05
				// adds 0.10 to DamageFactorWeapon, because it appears in two slots.
				if((int)skillItems[i].type >= ConstantTable.GetInt(69739) && (int)skillItems[i].type < ConstantTable.GetInt(69743))
				{
					if(skillItems[i].type == MercenarySkillInfo.SkillItem.SkillType.DMG)
					{
						UseProperty.DamageFactorWeapon += skillItems[i].GetParam1ByStar(skillQuality[i]);
					}
					else if(skillItems[i].type == MercenarySkillInfo.SkillItem.SkillType.ARMOR)
					{
						UseProperty.ArmorFactor += skillItems[i].GetParam1ByStar(skillQuality[i]);
					}
					else if(skillItems[i].type == MercenarySkillInfo.SkillItem.SkillType.CRIT)
					{
						UseProperty.CriticalHitRateFactor += skillItems[i].GetParam1ByStar(skillQuality[i]);
					}
					else if(skillItems[i].type == MercenarySkillInfo.SkillItem.SkillType.LIFESTEAL)
					{
						UseProperty.CureHpCoef += skillItems[i].GetParam1ByStar(skillQuality[i]);
					}
				}
			}
		}
		
		/// <summary>
		/// Uses the prop.
		/// 使用道具
		/// </summary>
		/// <param name="itemUniqueId">Item unique identifier.</param>
		public bool UseProp(int itemUniqueId)
		{
			// The item type is parsed from the id. Health and cooldown props return inside their
			// case; every other type either returns false early or reaches the shared statistic
			// and event block at the end.
			ItemType type = ItemTypeUtil.ParseItemType((uint)itemUniqueId);
			switch (type)
			{
			case ItemType.HEALTH:
				{
					// Heal amount defaults to a table value. When item data exists, it is Param1
					// times PropPropertyParam plus Param2, truncated; for example, 20 times 1.5
					// plus 10 gives 40.
					int addHp = ConstantTable.GetInt(69771);
					ItemBaseData itemData = CSVData.ItemBaseCsv.Instance.GetItemData((uint)itemUniqueId);
					if (itemData != null)
					{
						addHp = (int)(itemData.Param1 * UseProperty.PropPropertyParam + itemData.Param2);
					}
					AddHp(addHp);
					// During an escort objective, the escorted AI receives the same heal amount.
					if (GameLevel.GetGamePlay().CurTarget is GamePlayTarget.EscortTarget)
					{
						GamePlayTarget.EscortTarget target = GameLevel.GetGamePlay().CurTarget as GamePlayTarget.EscortTarget;
						target.AddAIHp(addHp);
					}
					if (mUseHpCallBack != null)
					{
						mUseHpCallBack();
						mUseHpCallBack = null;
					}
					// Both prop kinds start a scaled-time period whose parameters all come from
					// the constant table.
					TimeSource.SetScaledTime(ConstantTable.GetFloat(69775), (TimeSource.ScaledTimeType)ConstantTable.GetInt(69779),
						ConstantTable.GetFloat(69783), ConstantTable.GetFloat(69787), ConstantTable.GetFloat(69791), ConstantTable.GetInt(69795) != 0);
					GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnMainCharUseProp>(itemUniqueId);
					GameStatistic.Instance.AddStatCost(StatCostType.Equip, new GameItem() { Count = 1, Id = itemUniqueId });
					// Returns a constant-table value; the statistic is recorded once, inside this
					// case.
					return ConstantTable.GetInt(69815) != 0;
				}
			case ItemType.COOLDOWN:
				{
					ItemBaseData itemData = CSVData.ItemBaseCsv.Instance.GetItemData((uint)itemUniqueId);
					if (itemData != null)
					{
						// The duration is truncated to a whole number before being stored as a
						// float; for example, Param1 3 times 1.5 plus 0.2 gives 4.7, which becomes
						// 4.0. Without item data, no cooldown state is entered, but the time
						// scale, event and statistic still apply.
						float coolDown = (int)(itemData.Param1 * UseProperty.PropPropertyParam + itemData.Param2);
						pawnState.EnterState(PawnState.EPawnState.CoolDown, new float[]{ coolDown, 0.0f });
					}
					TimeSource.SetScaledTime(ConstantTable.GetFloat(69843), (TimeSource.ScaledTimeType)ConstantTable.GetInt(69847),
						ConstantTable.GetFloat(69851), ConstantTable.GetFloat(69855), ConstantTable.GetFloat(69859), ConstantTable.GetInt(69863) != 0);
					GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnMainCharUseProp>(itemUniqueId);
					GameStatistic.Instance.AddStatCost(StatCostType.Equip, new GameItem() { Count = 1, Id = itemUniqueId });
					return ConstantTable.GetInt(69883) != 0;
				}
			default:
				// When weapon changes are disabled, the method returns false with no statistic or
				// event.
				if (DisableChangeWeapon)
					return false;
				if(type == ItemType.RIFLE || type == ItemType.MISC_WEAPON || type == ItemType.SMG || type == ItemType.THROWING_KNIFE)
				{
					// Using a weapon prop whose type id matches the weapon already in hand does
					// nothing and returns false.
					if(Weapon.ItemWeapon.ItemTypeId == itemUniqueId)
						return false;
					ItemWeapon wi = ItemGenerator.GenerateOneWeapon<ItemWeapon>(itemUniqueId, 0, ItemOwnerType.OwnedWeapon, (uint)ConstantTable.GetInt(69919));
					Weapon wea = SpawnWeapon(wi);
					ChangeWeapon(wea, false, true);
				}
				break;
			}
			// Other item types, including weapon props that were equipped, are recorded and
			// announced here and return false.
			GameStatistic.Instance.AddStatCost(StatCostType.Equip, new GameItem() { Count = 1, Id = itemUniqueId });
			GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnMainCharUseProp>(itemUniqueId);
			return false;
		}


        /// <summary>
        /// Sets the use hp call back.
        /// 使用道具回调注册
        /// </summary>
        /// <param name="param">Parameter.</param>
		public void SetUseHpCallBack(Pawn.UseHpCallBack param)
		{
			// Replaces any callback not yet fired; UseProp clears it after a health prop calls it.
			mUseHpCallBack = param;
		}
        /// <summary>
        /// Sets the change weapon call back.
        /// 换武器回调注册
        /// </summary>
        /// <param name="param">Parameter.</param>
		public void SetChangeWeaponCallBack(Pawn.ChangeWeaponCallBack param)
		{
			// Replaces any callback not yet fired; SwitchWeapon(bool) calls it and clears it after
			// a successful change.
			mChangeWeaponCallBack = param;
		}

        /// <summary>
        ///  use hp props　这些指定的道具将会被处理．
        /// </summary>
        /// <param name="itemUniqueId"></param>
        public void UseFuncProp(int itemUniqueId)
        {
            // Only HEALTH is handled: the player heals by a table fraction of MaxHealth,
            // truncated. During an escort, the escorted AI heals by its own table fraction of the
            // player's MaxHealth.
            ItemType type = ItemTypeUtil.ParseItemType((uint)itemUniqueId);
            switch (type)
            {
                case ItemType.HEALTH:
                    AddHp((int)(MaxHealth * ConstantTable.GetFloat(69955)));
                    if (GameLevel.GetGamePlay().CurTarget is GamePlayTarget.EscortTarget)
                    {
                        GamePlayTarget.EscortTarget target = GameLevel.GetGamePlay().CurTarget as GamePlayTarget.EscortTarget;
                        target.AddAIHp((int)(MaxHealth * ConstantTable.GetFloat(69959)));
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets the armor hit.
        /// 设置加血道具
        /// </summary>
        /// <param name="hp">Hp.</param>
		private void SetArmorHit(int hp)
		{
            // The player heals by a table fraction of MaxHealth, while the hp argument is used
            // only for the escorted AI's heal.
            AddHp((int)(MaxHealth * ConstantTable.GetFloat(69963)));
            if (GameLevel.GetGamePlay().CurTarget is GamePlayTarget.EscortTarget)
            {
                GamePlayTarget.EscortTarget target = GameLevel.GetGamePlay().CurTarget as GamePlayTarget.EscortTarget;
                target.AddAIHp(hp);
            }
        }

        /// <summary>
        /// Pick the specified.
        /// 拾取处理
        /// </summary>
        /// <param name="p">P.</param>
		public void PickUp(PickupObj p)
		{
            // Item id 0 is ignored, and unknown ids are logged and ignored. Only BULLET pickups
            // take effect, and only while alive.
            if (p.ItemTypeId == 0)
                return;
			ItemBaseData currentItem = CSVData.ItemBaseCsv.Instance.GetItemData(p.ItemTypeId);
			if (currentItem == null)
            {
                Debug.LogError("未知拾取物：" + p.ItemTypeId);
                return;
            }
			ItemType type = ItemTypeUtil.ParseItemType(p.ItemTypeId);
			
			switch (type)
			{
            case ItemType.BULLET:
				if(!Dead)
				{
					PickupAmmo(p.ItemTypeId);
				}
				break;
			default:
				break;
			}
		}

        public void InteractiveCallback(float time, float progress)
        {
        }

        /// <summary>
        /// Pick the ammo.
        /// 拾取子弹
        /// </summary>
        /// <param name="itemType">Item type.</param>
        private void PickupAmmo(uint itemType)
        {
            // The candidate list holds carried weapons whose type lies between PRIMARY_WEAPON and
            // MAIN_WEAPON in ItemType order. It is built once and then reused.
            if (selectWeapons == null)
            {
                selectWeapons = new List<Weapon>();
                foreach (Weapon item in CarryWeapons)
                {
                    if (item == null)
                        continue;
                    ItemType type = ItemTypeUtil.ParseItemType(item.ItemWeapon.ItemTypeId);
                    if (type >= ItemType.PRIMARY_WEAPON && type <= ItemType.MAIN_WEAPON)
                    {
                        selectWeapons.Add(item);
                    }
                }
            }
            // With no candidate weapons, the ammo is discarded.
            if (selectWeapons.Count == 0)
                return;

            // A uniformly random candidate receives the ammo. PickUp has already confirmed that
            // item data exists for this id, and Param1 is the bullet count.
            int select = RandomUtil.RandomIndex(selectWeapons.Count);
            Weapon wea = selectWeapons[select];
            ItemBaseData currentItem = CSVData.ItemBaseCsv.Instance.GetItemData(itemType);
            float bullet = currentItem.Param1;
            int current = wea.AddBullets(bullet);
            // The panel shows the weapon type and the count that AddBullets returned.
            BehaviourLocator<AddBulletPanel, UISystem.AddBulletBhvr>.GetInstance().ShowInfo(wea.ItemWeapon.ItemTypeId, current);
        }

		public void PickUpRage()
		{
            // Rage is entered only while the camera views this pawn; both parameters come from the
            // constant table.
            if (Shortcut.GetViewTarget() != this)
                return;

            pawnState.EnterState(PawnState.EPawnState.Rage, new float[] { ConstantTable.GetFloat(69991), ConstantTable.GetFloat(69999) });
		}

		public void ArmorRage(float rate, float time)
		{
            // Same gate as PickUpRage, but the caller supplies the two rage parameters.
            if (Shortcut.GetViewTarget() != this)
                return;

            pawnState.EnterState(PawnState.EPawnState.Rage, new float[] { rate, time });
		}

        /// <summary>
        /// Plaies the player walk sound.
        /// 踩脚步，播放脚步声
        /// </summary>
        private void PlayPlayerWalkSound()
        {
            // Returning here while dead or without an animation handler also skips the
            // lastPhyState update at the end.
            if (Dead)
                return;

            AnimEventHandler anim = GetAnimEventHandler();
            if (anim == null)
                return;

            // Only horizontal speed counts, so falling or rising alone never triggers footsteps.
            Vector3 v = GetVelocity();
            v.y = 0.0f;

            float mag = v.magnitude;

            // A landing sound plays on the first frame in which physics reads Normal after the
            // previous frame read Jumping.
            if (MoveParam.phyState == PhysicsState.Normal && lastPhyState == PhysicsState.Jumping)
                anim.PlayPlayerSound(SoundType.Jump_Check);

            if (mag > 0.1f)
            {
                if (MoveParam.moveState == CharMoveState.Stand)
                {
                    if (MoveParam.phyState == PhysicsState.Normal)
                    {
                        // Footstep spacing is 0.7 times WalkSoundParam divided by speed; for
                        // example, WalkSoundParam 2 at speed 4 gives 0.35 s, so faster movement
                        // steps more often.
                        if (Time.time > walkSoundTimer + 0.7f * WalkSoundParam / mag)
                        {
                            anim.PlayPlayerSound(SoundType.Walk);
                            walkSoundTimer = Time.time;
                        }
                    }
                }
            }

            lastPhyState = MoveParam.phyState;
        }

        public void ChangeToRageState(float injureFactor, float damageFactor)
        {
            // Carriage tag values above 1 block entering rage; the same test blocks RestoreState.
            if (GetTag(PawnTag.ECarriageBox) > 1)
                return;

            // The held weapon's middle fire effect is swapped for the big one when it has an
            // animation event handler.
            if(Weapon !=  null)
            {
                if (Weapon is Weapon)
                {
                    Weapon owner = this.Weapon as Weapon;
                    AnimEventHandler handler = owner.GetAnimEventHandler();
                    if (handler != null)
                    {
                        handler.StopPlayerEffect(EffectType.WEAPON_FIRE_MIDDLE);
                        handler.PlayWeaponEffect_Program(EffectType.WEAPON_FIRE_BIG, true);
                    }
                }
            }

            // The originals are saved only when no saved value exists, so repeated rage calls keep
            // the pre-rage values rather than the previous rage values.
            if(rageInjureOld < 0)
            {
                rageInjureOld = UseProperty.InjuryFactor;
            }
            UseProperty.InjuryFactor = injureFactor;

            if(rageDamageOld < 0)
            {
                rageDamageOld = UseProperty.DamageFactorWeaponRuntime;
            }
            UseProperty.DamageFactorWeaponRuntime = damageFactor;
        }

        public void RestoreState()
        {
            if (GetTag(PawnTag.ECarriageBox) > 1)
                return;

            // A -1 marker means no rage values are saved, so there is nothing to restore.
            if (rageInjureOld < 0)
                return;

            Weapon weapon;
            // The big fire effect is stopped on every carried weapon. The middle effect comes back
            // only on the weapon in hand, and only when IsMaxWeapon is true.
            foreach (Weapon item in CarryWeapons)
            {
                weapon = item;
                if (weapon != null)
                {
                    AnimEventHandler handler = weapon.GetAnimEventHandler();
                    if (handler != null)
                    {
                        handler.StopWeaponEffect(EffectType.WEAPON_FIRE_BIG);

                        if (this.Weapon == weapon)
                        {
                            if (weapon.IsMaxWeapon())
                            {
                                handler.PlayWeaponEffect_Program(EffectType.WEAPON_FIRE_MIDDLE, true);
                            }
                        }
                    }
                }
            }

            // Both factors are restored and both markers are reset, so the next rage saves fresh
            // originals.
            UseProperty.InjuryFactor = rageInjureOld;
            rageInjureOld = -1;

            UseProperty.DamageFactorWeaponRuntime = rageDamageOld;
            rageDamageOld = -1;
        }

		
		/// <summary>
		/// The carried weapon the selection UI lists first, leaving out the weapon in hand when
		/// excludeUsing is set.
		/// </summary>
		private Weapon GetWeaponToChange(bool excludeUsing)
		{
			List<Weapon> weaponSel = new List<Weapon>();
			foreach (Weapon item in CarryWeapons)
			{
				// The weapon in hand is left out only when excludeUsing is true; if no candidate
				// remains, the result is null.
				if (item.IsUISelectable && !(excludeUsing && item == this.weapon))
					weaponSel.Add(item);
			}
			return FindSelectWeaponToChangeByOrder(weaponSel);
		}

		/// <summary>
		/// Finds the select weapon to change by order.
		/// 找出要装备的武器
		/// </summary>
		/// <returns>The select weapon to change by order.</returns>
		/// <param name="weaponList">Weapon list.</param>
		private Weapon FindSelectWeaponToChangeByOrder(List<Weapon> weaponList)
        {
            // Sorts the caller's list in place by ascending SelectSeq. List.Sort is not stable, so
            // weapons that share a SelectSeq can come out in either order.
            weaponList.Sort(CompareSelectWeapon);
            if(weaponList.Count > 0)
                return weaponList[0];
            return null;
        }

		/// <summary>
		/// Compares the select weapon.
		/// </summary>
		/// <returns>The select weapon.</returns>
		/// <param name="wea1">Wea1.</param>
		/// <param name="wea2">Wea2.</param>
		private static int CompareSelectWeapon(Weapon wea1,Weapon wea2)
		{
			// Ascending order by subtraction; for example, SelectSeq values 2, 0 and 1 sort as 0,
			// 1, 2, so the weapon with 0 is chosen.
			return wea1.SelectSeq - wea2.SelectSeq;
		}

        public delegate void UseHpCallBack();

        public delegate void ChangeWeaponCallBack();

        /// <summary>
        /// Values index the _pawnTags array directly, and ELimit sets its length.
        /// </summary>
        public enum PawnTag
        {
            ECarriageBox = 0, // 加油箱进行中
            ECarriageFuel = 1,
            EAssistBuf = 2,	// 军辅buf，加血
            EInBirth = 3,
            EndlessRound = 4,
            PT_PLAYED_UNLIMIT_ANIM = 5,
            PAWN_TAG_HUNTING_MONSTERRECORD = 6,
            ELimit = 7,
            /// <summary>
            /// These aliases share values with earlier members, so they read and write the same tag
            /// slots.
            /// </summary>
            PAWN_ITEM = ECarriageBox,
            IsPowerTarget = ECarriageFuel,
            PowerEngine_Capacity = ECarriageFuel,
        }
	}
}
