/*
 * Defines the shared base for in-game characters, holding their health, team, weapon, movement,
 * hit-box and ragdoll state. Health reads and writes go through the dynamic property object, and
 * the maximum comes from the pawn property object; both are created in the constructor through a
 * virtual hook. The per-frame Update ticks the player entity and runs periodic healing, and
 * LateUpdate then moves the model. Weapon switches go through ChangeWeapon, which links each
 * Weapon's pending and previous weapons. Death drives the ragdoll, which subclasses build through
 * CreateRagdollObject and register with SetupRagdoll.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Gameplay;
using LocalGame.Event;



namespace GameBase
{
	//角色基类
	public class PawnBase : Actor
	{
		//使用属性
		protected PawnPropertyBase pawnProperty;
		public PawnPropertyBase UseProperty { get { return pawnProperty; } }

		//临时属性
		protected DynPropertyBase dynProperty;
		public DynPropertyBase DynProperty { get { return dynProperty; } }

		//血量
		public float Health { get { return (float)(dynProperty.CurHp); } set { dynProperty.CurHp = (int)value; } }
		public float MaxHealth { get { return pawnProperty.MaxHp; } set { pawnProperty.MaxHp = value; } }

		public PawnBase()
		{
			// Runs before any field initializer of a subclass body, so overrides of
			// InitializeProperties must not rely on subclass fields being set yet.
			InitializeProperties();
		}

		/// <summary>
		/// Subclasses override this to put derived property types in place; every health and speed
		/// accessor reads these two objects.
		/// </summary>
		protected virtual void InitializeProperties()
		{
			pawnProperty = new PawnPropertyBase();
			dynProperty = new DynPropertyBase();
		}

		protected bool isRagdollMode = false;
		//引用玩家实体
		protected Entity2 playerEntity = null;
		public Entity2 PlayerEntity { get { return playerEntity; } }

		//阵营
		public ECampIndex mCampIndex = ECampIndex.ECI_Team1;
		public ECampIndex Team
		{
			get { return mCampIndex; }
			set { mCampIndex = value; }
		}

		//角色职业
		public ERole mRole = ERole.Role_Cas;

		//角色昵称
		public string NickNameKey = string.Empty;
		protected string _nickNameValue = string.Empty;
		public string NickNameValue
		{
			get { return _nickNameValue; }
			// Setting a literal name clears the localization key, so the literal is the one
			// NickName returns.
			set
			{
				_nickNameValue = value;
				NickNameKey = string.Empty;
			}
		}
		public virtual string NickName
		{
			// A non-empty literal value takes priority. Otherwise the key is looked up through
			// Localization. With neither set, the result is an empty string.
			get
			{
				if (!string.IsNullOrEmpty(NickNameValue))
				{
					return NickNameValue;
				}
				else if (!string.IsNullOrEmpty(NickNameKey))
				{
					return Localization.Get(NickNameKey);
				}
				return string.Empty;
			}
		}

		//角色血条管理信息
		public virtual bool IsHideHPBar
		{
			get { return false; }
		}

		//是否是Boss目标
		private bool _isBossTarget = false;
		public bool IsBossTarget
		{
			get { return _isBossTarget; }
			set { _isBossTarget = value; }
		}

		//是否当前武器可开镜
		public bool IsCurWeaponInScope()
		{
			// Only the zoom state of the first fire mode counts; see IsWeaponInScope.
			return weapon != null && IsWeaponInScope(weapon);
		}

		public virtual float GetHitBoxDamageRate(HitBoxPos hitBox)
		{
			return 1.0f;
		}

		//获取部位中心节点
		public virtual Transform GetHitBoxTransform(HitBoxPos hitBox)
		{
			// Returns the first entry for the part, or null when none is registered, for example
			// before SetupRagdoll has filled hitBoxList.
			foreach (KeyValuePair<HitBoxPos, Collider> pair in hitBoxList)
			{
				if (pair.Key == hitBox)
				{
					return pair.Value.gameObject.transform;
				}
			}
			return null;
		}

		public bool IsWeaponInScope(WeaponBase weapon)
		{
			// Only slot 0 is checked, and only a BurstFireComponent there can report zooming; any
			// other component type returns false.
			if (weapon.FireMode[0] != null)
			{
				if ((weapon.FireMode[0] is BurstFireComponent))
				{
					BurstFireComponent fireModeEx = weapon.FireMode[0] as BurstFireComponent;
					if (fireModeEx.IsZooming())
					{
						return true;
					}
				}
			}
			return false;
		}

		//Pickup Drop信息
		protected int PickupDropRate { get { return _pickupDropRate; } set { _pickupDropRate = value; } }
		protected int PickupDropGroupId { get { return _pickupDropGroupId; } set { _pickupDropGroupId = value; } }
		private int _pickupDropRate = 0;
		private int _pickupDropGroupId = 0;

		//随机数产生器
		private static System.Random _seedRandom = new System.Random();
		private System.Random _randGenerator = null;
		private int _randSeed;
		public System.Random RandGenerator { get { return _randGenerator; } }
		/// <summary>
		/// Each pawn gets its own generator seeded from one shared static generator. RandGenerator
		/// stays null until Start has run.
		/// </summary>
		public void Start()
		{
			_randSeed = _seedRandom.Next();
			_randGenerator = new System.Random(_randSeed);
		}

		//死亡状态
		protected bool isDead = false;
		public bool Dead
		{
			get { return isDead; }
			set
			{
				// Acts only on a real change, so setting the same value twice does not fire
				// OnDeath or OnRevive again.
				if (isDead != value)
				{
					isDead = value;
					if (isDead)
					{
						OnDeath();
					}
					else
					{
						// Reviving also clears the join-dead flag before OnRevive runs.
						isJoinDead = false;
						OnRevive();
					}
				}
			}
		}

		//加入死亡状态
		protected bool isJoinDead = false;
		public bool JoinDead { get { return isJoinDead; } set { isJoinDead = false; Dead = false; } }

		//角色半径
		protected float bodyRadius = 0.5f;
		public float BodyRadius { get { return bodyRadius; } }

		protected bool isAutoBalance;

		public float fallingDamageHeight;
		public float fallingDyingHeight;

		protected virtual void OnRevive()
		{
		}

		//死亡前处理
		protected virtual void OnDeath()
		{
			// Clears any pending push so a dead pawn does not keep moving.
			acceleration = new Vector3();
		}

		//锁住相机
		private bool _isFreezeCamera = false;
		public bool FreezeCamera
		{
			get { return _isFreezeCamera; }
			set { _isFreezeCamera = value; }
		}

		//移动状态参数
		protected CharMoveParam moveParam = new CharMoveParam();
		public CharMoveParam MoveParam { get { return moveParam; } }

		//武器后坐力偏移
		private Vector3 _vRecoil = new Vector3(0.0f, 0.0f, 0.0f);
		public Vector3 PunchViewAngle
		{
			get { return _vRecoil; }
			set { _vRecoil = value; }
		}

		private Weapon _putDownWeapon;
		public Weapon PutDownWeapon
		{
			get { return _putDownWeapon; }
			set { _putDownWeapon = value; }
		}

		//拥有的武器
		protected WeaponBase weapon = null;
		public WeaponBase Weapon { get { return weapon; } }

		private Weapon _backWeapon = null;
		public Weapon BackWeapon
		{
			get { return _backWeapon; }
			set { _backWeapon = value; }
		}

		//保存当前推力
		protected Vector3 acceleration = new Vector3(0.0f, 0.0f, 0.0f);
		public virtual Vector3 Acceleration
		{
			get { return acceleration; }
			set
			{
				acceleration = value;
				// Only the direction is kept. Input (3,0,4) becomes (0.6,0,0.8), and a zero vector
				// stays zero. A dead pawn always stores zero.
				acceleration.Normalize();

				if (Dead)
				{
					acceleration = new Vector3(0.0f, 0.0f, 0.0f);
				}
			}
		}

		protected Vector3 velocityCache;

		//第一人称判断
		public virtual bool FirstView { get { return false; } set { } }

		//人物上次开枪效果时间
		private bool _bInLastShotEffect = false;
		private float _lastShotEffectTime = 0.0f;
		public bool IsInLastShotEffect { get { return _bInLastShotEffect; } set { _bInLastShotEffect = value; } }
		public float LastShotEffectTime { get { return _lastShotEffectTime; } set { _lastShotEffectTime = value; } }

		//最近杀死玩家
		private PawnBase _latestKiller;
		public PawnBase LatestKiller { get { return _latestKiller; } set { _latestKiller = value; } }

		protected float _moveSpeedFactor = 1.0f;

		//移动状态移动速率系数
		public float[] moveSpeedRate = new float[Enum.GetValues(typeof(MOVESTATE)).Length];

		//获取移动速度
		public float GetMoveSpeed()
		{
			// Example: BaseSpeed 5 and AddSpeedFactor 0.2 give 6. The crouch rate of 0.7 makes
			// that 4.2, a weapon factor of -0.1 gives 3.78, and a _moveSpeedFactor of 1 leaves
			// 3.78.
			float fSpeed = UseProperty.BaseSpeed * (1.0f + UseProperty.AddSpeedFactor);

			float moveParamStateCoef = moveSpeedRate[(byte)MoveParam.moveState];
			// A rate of 0 (the default for unset states) is skipped rather than multiplied, so it
			// cannot zero the speed.
			if (moveParamStateCoef > 0.0f)
			{
				fSpeed *= moveParamStateCoef;
			}

			if (weapon != null)
			{
				fSpeed *= 1.0f + weapon.ItemWeapon.WeapAddSpeedFactor;
			}

			fSpeed *= _moveSpeedFactor;
			return fSpeed;
		}

		//武器骨骼节点数据
		//权重从大到小: 主武器 -> 副武器 -> 近战 -> 背板
		protected Transform[] weaponBones = new Transform[4];
		public virtual Transform[] WeaponBones { get { return weaponBones; } }

		protected Transform weaponBoneBack;
		public virtual Transform WeaponBoneBack { get { return weaponBoneBack; } }

		protected Transform namePosition;
		public virtual Transform NamePosition { get { return namePosition; } }

		protected GameObject ragdollObject;
		protected List<Rigidbody> ragdollRigidbodies = new List<Rigidbody>();
		public List<Rigidbody> RagdollRigidbody { get { return ragdollRigidbodies; } }

		protected List<KeyValuePair<HitBoxPos, Collider>> hitBoxList = new List<KeyValuePair<HitBoxPos, Collider>>();
		public virtual List<KeyValuePair<HitBoxPos, Collider>> HitBoxes { get { return hitBoxList; } }

		//贴图信息
		protected TextureType texType = TextureType.Normal;
		public TextureType TexType { get { return texType; } }

		//周知参数
		public float mWalkSoundParam = 1.0f;
		public float WalkSoundParam { get { return mWalkSoundParam; } }

		//受袭击优先度
		protected int attackPriority = 1;
		public int AttackPriority { get { return attackPriority; } }

		//视野检测
		protected bool isEnableSightCheck = false;
		public bool IsEnableSightCheck { get { return isEnableSightCheck; } }

		//HOT
		private bool _HOTing = false;
		public bool HOTing { get { return _HOTing; } set { _HOTing = value; } }

		//禁止武器切换
		private bool _bDisableChangeWeapon = false;
		public bool DisableChangeWeapon { get { return _bDisableChangeWeapon; } set { _bDisableChangeWeapon = value; } }

		//禁止攻击
		private bool _bDisabledAttack = false;
		public bool DisabledAttack { get { return _bDisabledAttack; } set { _bDisabledAttack = value; } }

		private float _fHealTime;
		private int _oldLayer;

		//获得动作处理接口
		public virtual AnimEventHandler GetAnimEventHandler()
		{
			return null;
		}

		/// <summary>
		/// Truncates the float maximum to int, so a MaxHp of 99.9 restores 99.
		/// </summary>
		protected void RestoreFullHp()
		{
			DynProperty.CurHp = (int)UseProperty.MaxHp;
		}

		//对外接口Initializer
		public override void Initialize()
		{
			base.Initialize();

			//初始化移动状态移动速率系数
			moveSpeedRate[(byte)MOVESTATE.CROUCHMOVE] = 0.7f;
			moveSpeedRate[(byte)MOVESTATE.JUMPRUSH] = 1.5f;
		}

		//清理操作, 释放操作前一定要先判断资源存在性
		public override void Destroy()
		{
			System.Collections.Generic.List<Actor> weaponList = new System.Collections.Generic.List<Actor>();
			// Weapons are collected in a first pass and destroyed in a second pass, so the
			// enumeration over GetActors finishes before any weapon is destroyed.
			foreach (WeaponBase weapon in GameLevel.GetActors<WeaponBase>())
			{
				if (weapon.Instigator == this)
				{
					weaponList.Add(weapon);
				}
			}

			foreach (Actor item in weaponList)
			{
				item.Destroy();
			}

			if (ragdollObject != null)
			{
				GameObject.Destroy(ragdollObject);
				ragdollObject = null;
			}

			if (playerEntity != null)
			{
				playerEntity.Release();
			}

			base.Destroy();
		}

		public virtual bool IsInvincible()
		{
			return false;
		}

		//是否处于地图加载过程特殊状态
		public virtual bool IsLoadingMap()
		{
			return false;
		}

		//死亡处理
		//触发死亡ragdoll
		protected void ApplyHitReaction(int damageID, int itemID, Vector3 vForce, HitBoxPos hitBox, AttackerType attacker)
		{
			// The ragdoll is built lazily through the virtual hook. If the subclass builds
			// nothing, the method stops without sound or force.
			if (ragdollObject == null)
			{
				CreateRagdollObject();
			}

			if (ragdollObject == null)
			{
				return;
			}

			AnimEventHandler handler = GetAnimEventHandler();
			if (handler != null)
			{
				handler.PlayPlayerSound(SoundType.Death);
			}

			//开启Ragdoll刚体系统
			AttackalbeObjRagdoll ober = ragdollObject.AddComponent<AttackalbeObjRagdoll>();
			if (ober != null)
			{
				ober.SetParam(isRagdollMode, ragdollRigidbodies);
			}

			if (vForce != Vector3.zero)
			{
				//hit box 无效则使用默认部位
				if (hitBox == HitBoxPos.NONE)
				{
					// A missing part falls back to the body so that the force still lands on some
					// rigidbody.
					hitBox = isRagdollMode ? HitBoxPos.HBP_BODY : HitBoxPos.HBP_BODY;
				}

				//受力系数
				int forceIndex = (int)DeathForceScale.NORMAL;

				if (itemID > 0)
				{
					ItemType itemType = ItemTypeUtil.ParseItemType(itemID);

					if (itemType == ItemType.WEAPON)
					{
						forceIndex = (int)DeathForceScale.WEAPON;
					}
					else if (itemType == ItemType.HIT_PACK)
					{
						forceIndex = (int)DeathForceScale.HIT_PACK;
					}
					else if (itemType == ItemType.PLANT)
					{
						forceIndex = (int)DeathForceScale.PLANT;
					}
					else if (itemType == ItemType.TRAP_BOOM)
					{
						forceIndex = (int)DeathForceScale.TRAP_BOOM;
					}
					else if (itemType == ItemType.TRAP_REMOTE)
					{
						forceIndex = (int)DeathForceScale.TRAP_REMOTE;
					}
					else if (itemType == ItemType.BULLET)
					{
						forceIndex = (int)DeathForceScale.BULLET;
					}
					else if (itemType == ItemType.ARROW)
					{
						forceIndex = (int)DeathForceScale.ARROW;
					}
					else
					{
						forceIndex = (int)DeathForceScale.NORMAL;
					}
				}

				// Force goes to the first rigidbody whose HitBoxFlag matches the part. Rigidbodies
				// without a flag are skipped.
				foreach (Rigidbody rigid in ragdollRigidbodies)
				{
					HitBoxFlag hitBoxFlag = rigid.GetComponent<HitBoxFlag>();
					if (hitBoxFlag != null && hitBoxFlag.Pos == hitBox)
					{
						float up = 0.25f;

						// Adds a small lift so the body is pushed slightly upward.
						vForce += Vector3.up * up;

						//处理陷阱的反向受力
						vForce = rigid.transform.InverseTransformDirection(vForce);
						if (attacker == AttackerType.Trap)
						{
							vForce = -vForce;
						}
						base.StartCoroutine(ApplyForce(vForce * forceIndex, rigid));
						break;
					}
				}
			}
		}

		//强制加力(ragdoll input)
		IEnumerator ApplyForce(Vector3 dir, Rigidbody body)
		{
			float startTime = TimeSource.GetTimeSinceStartup(false);
			// An impulse is added every frame for one second on this clock, so the total push
			// grows with frame rate: at 60 frames per second it is about 60 impulses.
			while (TimeSource.GetTimeSinceStartup(false) - startTime < 1.0f)
			{
				body.AddRelativeForce(dir, ForceMode.Impulse);
				yield return new WaitForEndOfFrame();
			}
		}

		//加载ragdoll本身
		protected virtual void CreateRagdollObject()
		{
		}

		protected void OnHitReset()
		{
		}

		//Update 保证视角与人物匹配
		public void Update()
		{
			// The entity is ticked before healing; LateUpdate later syncs the model position.
			if (playerEntity != null)
			{
				playerEntity.Tick();
			}

			UpdateHeal();
		}

		//更新回血
		private void UpdateHeal()
		{
			if (Dead) return;

			// Heals once per second of the clock chosen for this pawn, with the main character
			// reading a different time source. Example: MaxHp 200 and CureHpCoef 0.05 give 10 HP
			// each second. A result below 1, such as 100 × 0.005, truncates to 0.
			if (UseProperty.CureHpCoef > 0.0f)
			{
				bool isMainChar = this == Shortcut.GetMainChar() ? true : false;

				// _fHealTime starts at 0, so the first heal comes once the clock passes 1.0.
				if (TimeSource.GetTimeSinceStartup(isMainChar) > _fHealTime + 1.0f)
				{
					_fHealTime = TimeSource.GetTimeSinceStartup(isMainChar);
					int num = (int)(pawnProperty.MaxHp * UseProperty.CureHpCoef);
					AddHp(num);
					PlayHealEffect(num);
				}
			}
		}

		//生命值增减控制点
		public virtual void AddHp(int deltaHp)
		{
			DynPropertyBase _props = DynProperty;
			// The result is clamped to the range 0..MaxHealth. Example: CurHp 95 plus 10 with a
			// maximum of 100 gives 100, and 5 minus 20 gives 0.
			_props.CurHp = (int)((float)(_props.CurHp) + deltaHp);
			DynProperty.CurHp = (int)Mathf.Clamp(DynProperty.CurHp, 0, MaxHealth);
		}

		protected void PlayHealEffect(int num)
		{
			AnimEventHandler handler = GetAnimEventHandler();
			if (handler != null)
			{
				handler.PlayPlayerEffect(EffectType.FX_HEAL);
			}
		}

		public void LateUpdate()
		{
			if (playerEntity != null)
			{
				playerEntity.UpdateModelPos();
			}
		}

		//武器切换状态变量
		private void ChangeWeaponState(WeaponBase curWeapon, WeaponBase newWeapon)
		{
			// When a current Weapon exists, the new one is only queued as pending and the old one
			// is put down; otherwise the new one is brought up at once.
			Weapon oldw = curWeapon as Weapon;
			if (oldw != null)
			{
				oldw.PendingWeapon = newWeapon as Weapon;
				if (oldw.PendingWeapon != null)
				{
					// Only UI-selectable weapons become the previous weapon. A non-selectable one
					// passes on its own previous weapon, so it is skipped in the chain.
					if (oldw.IsUISelectable)
					{
						oldw.PendingWeapon.PreviousWeapon = oldw;
					}
					else
					{
						oldw.PendingWeapon.PreviousWeapon = oldw.PreviousWeapon;
					}
				}
				oldw.PutDown();
			}
			else
			{
				Weapon neww = newWeapon as Weapon;
				if (neww != null)
				{
					neww.PreviousWeapon = null;
					neww.BringUp();
				}
			}
		}

		//是否可进行open aim 瞄准或拿其他武器
		public virtual bool IsCanShoot()
		{
			return true;
		}

		//更换武器
		public void ChangeWeapon(WeaponBase newWeapon, bool isAutoMelee = false, bool isForceChange = false)
		{
			// Reads newWeapon before any check, so a null newWeapon cannot be passed.
			ItemType itemType = ItemTypeUtil.ParseItemType(newWeapon.ItemWeapon.ItemTypeId);

			// The switch is ignored for the current weapon, when dead unless forced, and when
			// switching is disabled unless this is an automatic melee switch.
			if (newWeapon == weapon ||
				(isForceChange == false && Dead) ||
				(isAutoMelee == false && DisableChangeWeapon))
			{
				return;
			}

			// While a put-down is already set, the request only redirects its pending weapon
			// instead of starting a new put-down.
			if (PutDownWeapon == null)
			{
				ChangeWeaponState(weapon, newWeapon);
			}
			else
			{
				PutDownWeapon.PendingWeapon = newWeapon as Weapon;
				if (PutDownWeapon.PendingWeapon != null)
				{
					if (PutDownWeapon.PendingWeapon != null)
					{
						Weapon curr = weapon as Weapon;
						if (curr != null)
						{
							if (curr.IsUISelectable)
							{
								PutDownWeapon.PendingWeapon.PreviousWeapon = curr;
							}
							else
							{
								PutDownWeapon.PendingWeapon.PreviousWeapon = curr.PreviousWeapon;
							}
						}
						else
						{
							PutDownWeapon.PendingWeapon.PreviousWeapon = null;
						}
					}
				}
			}

			//设置当前装备武器
			weapon = newWeapon;

			if (this is Pawn)
			{
				if ((this as Pawn).IsMainChar())
				{
					GameFlow.GetEventCenter().Trigger<OnMainCharChangedWeapon>(weapon.ItemWeapon.ItemTypeId);
				}
			}
		}

		//忽略raycast
		public virtual void IgnoreRaycast(bool ignore)
		{
			// The original layer is saved only when the pawn is not already on HIDE_BULLET, so
			// repeated ignore calls do not overwrite it.
			if (ignore)
			{
				if (Transform.gameObject.layer != LayerDefine.HIDE_BULLET)
				{
					_oldLayer = Transform.gameObject.layer;
				}
			}

			if (ignore)
			{
				if (Transform.gameObject.layer == _oldLayer)
				{
					Transform.gameObject.layer = LayerDefine.HIDE_BULLET;
				}
			}
			else
			{
				// Restores only when the pawn is still on HIDE_BULLET, leaving any layer set
				// elsewhere in place.
				if (Transform.gameObject.layer == LayerDefine.HIDE_BULLET)
				{
					Transform.gameObject.layer = _oldLayer;
				}
			}
		}

		public virtual float GetEyeFOV()
		{
			if (weapon != null)
			{
				if (weapon.MainFireMode != null)
				{
					return weapon.MainFireMode.GetDefaultFov();
				}
			}

			// Default field of view when there is no weapon or no main fire mode.
			return 65.0f;
		}

		//LOOK VERTICAL CLAMP
		public virtual Vector3 LimitCameraView(Vector3 eulerAngles)
		{
			return eulerAngles;
		}

		public virtual Vector3 GetPunchViewAngle()
		{
			return _vRecoil;
		}

		//旋转
		public virtual void FaceRotation(Vector3 eulerAngles, bool isLimitPitch)
		{
			// With the pitch limited, the body turns only in yaw and roll. The pitch is stored in
			// moveParam, where GetViewDirection adds it back.
			if (isLimitPitch)
			{
				Transform.localEulerAngles = new Vector3(0, eulerAngles.y, eulerAngles.z);
				moveParam.Pitch = eulerAngles.x;
			}
			else
			{
				Transform.localEulerAngles = eulerAngles;
			}
		}

		//虚拟函数
		public virtual void DoJump()
		{
		}

		public virtual bool IsGodMode()
		{
			return false;
		}

		//显示隐藏人物操作
		protected virtual void SetRenderersVisible(bool bValue)
		{
			Renderer renderer;
			Renderer[] components = base.gameObject.GetComponentsInChildren<Renderer>();
			for (int i = 0; i < components.Length; i += 1)
			{
				renderer = components[i];
				if (renderer != null)
				{
					renderer.enabled = bValue;
				}
			}

			// Showing always restores raycasts. Hiding removes the pawn from raycasts only when it
			// is dead, so a hidden living pawn can still be hit.
			if (bValue || Dead)
			{
				IgnoreRaycast(bValue ? false : true);
			}
		}

		protected void SetupRagdoll(GameObject go)
		{
			Transform trans;
			// Joints and rigidbodies are stripped from every child. Colliders with a HitBoxFlag
			// become solid hit boxes on the ENEMY layer, owned by this pawn; all other colliders
			// are removed.
			Transform[] components = go.GetComponentsInChildren<Transform>();
			for (int i = 0; i < components.Length; i += 1)
			{
				trans = components[i];
				CharacterJoint joint = trans.GetComponent<CharacterJoint>();
				if (joint != null)
				{
					Destroy(joint);
				}
				Rigidbody rigid = trans.GetComponent<Rigidbody>();
				if (rigid != null)
				{
					Destroy(rigid);
				}
				Collider collider = trans.GetComponent<Collider>();
				if (collider != null)
				{
					HitBoxFlag flag = trans.GetComponent<HitBoxFlag>();
					if (flag != null)
					{
						collider.isTrigger = false;
						flag.Owner = this;
						// Each call appends to hitBoxList without clearing it, so
						// GetHitBoxTransform finds the first entry added for each part.
						hitBoxList.Add(new KeyValuePair<HitBoxPos, Collider>(flag.Pos, collider));
						trans.gameObject.layer = LayerDefine.ENEMY;
					}
					else
					{
						Destroy(collider);
					}
				}
			}
		}

		//判定受伤处理
		public virtual void TakeDamage(DamageParam param)
		{
		}

		public virtual Vector3 GetVelocity()
		{
			return Vector3.zero;
		}

		public virtual void SetVelocity(Vector3 vel)
		{
		}

		public virtual float GetWeaponBobSpeed()
		{
			// Stays 0 unless a subclass overrides GetVelocity.
			return GetVelocity().magnitude;
		}

		public EPawnState GetPawnState()
		{
			return EPawnState.Stand;
		}

		public virtual Vector3 GetViewDirection(Vector3 punchAngle)
		{
			// Temporarily adds pitch and recoil to the transform to read the resulting forward
			// vector, then restores the original angles so the body does not tilt.
			Vector3 oldEuler = transform.localEulerAngles;

			//get next look position
			transform.localEulerAngles += new Vector3(moveParam.Pitch, 0.0f, 0.0f) + punchAngle;
			Vector3 forward = transform.forward;

			//restore character pitch angle
			transform.localEulerAngles = oldEuler;
			return forward;
		}

		public virtual Vector3 GetEyePosition()
		{
			return transform.position;
		}

		public virtual Vector3 GetAutoAimPosition()
		{
			return transform.position;
		}

		public virtual void PlayReload(bool isLoop, bool isStop)
		{
		}

		//枪口特效 播放音效 压后系统
		public virtual void PlayFire(bool isLoop)
		{
			AnimEventHandler handler = GetAnimEventHandler();
			if (handler != null)
			{
				handler.PlayWeaponEffect(EffectType.FX_FIRE1);
			}
		}

		//枪口特效 播放音效 压后系统
		public virtual void PlayFire2()
		{
			AnimEventHandler handler = GetAnimEventHandler();
			if (handler != null)
			{
				handler.PlayWeaponEffect(EffectType.FX_FIRE2);
			}
		}

		//枪口特效 播放音效 压后系统
		public virtual void PlayFire3()
		{
			AnimEventHandler handler = GetAnimEventHandler();
			if (handler != null)
			{
				handler.PlayWeaponEffect(EffectType.FX_FIRE3);
			}
		}

		//备战
		public virtual void PlayPrepare(bool isReverse, bool isKeepPrepareState)
		{
		}

		/// <summary>
		/// The live pawns of type T on this pawn's level that are not its teammates.
		/// </summary>
		public System.Collections.Generic.List<T> GetEnemies<T>() where T : PawnBase
		{
			System.Collections.Generic.List<T> enemies = new System.Collections.Generic.List<T>();
			foreach (T pawn in GameLevel.GetPawnsAlive<T>())
			{
				// Pawns in ECI_None count as everyone's teammate, so they are never returned here.
				if (!IsTeammate(pawn))
				{
					enemies.Add(pawn);
				}
			}
			return enemies;
		}

		//是否队友
		public virtual bool IsTeammate(PawnBase pawn)
		{
			if (pawn == null)
			{
				return false;
			}

			// ECI_None on either side means the two pawns are treated as allies.
			if (mCampIndex == ECampIndex.ECI_None || pawn.mCampIndex == ECampIndex.ECI_None)
			{
				return true;
			}
			else
			{
				return (mCampIndex == pawn.mCampIndex);
			}
		}

		//是否敌对阵营
		public virtual bool IsEnemyTeam()
		{
			// Returns true only for ECI_Team1.
			return (mCampIndex != ECampIndex.ECI_Team1) ? false : true;
		}

		//to target  distance
		public float GetDistanceTo(PawnBase target)
		{
			if (target == null)
			{
				// A missing target is reported as very far away instead of failing.
				return 10000.0f;
			}

			float dist = Vector3.Distance(Position, target.Position);

			// Measures the gap between body surfaces: centers 3 apart with two radii of 0.5 give
			// 2. Overlapping bodies give 0.
			dist = Mathf.Max(0.0f, dist - bodyRadius - target.bodyRadius);

			return dist;
		}

		public float GetDistanceTo(Vector3 target)
		{
			float dist = Vector3.Distance(Position, target);

			// Only this pawn's radius is subtracted, because a point has no body.
			dist = Mathf.Max(0.0f, dist - bodyRadius);
			return dist;
		}

		public enum EPawnState
		{
			Stand = 0,
			Walk = 1,
			Jump = 2,
			Crouch = 3,
			Max = 4,
		}
	}
}
