/*
 * Base pawn that keeps movement, view and weapon state for a networked character. Owner and proxy
 * serialization both read the weapon actor reference and a target value after the base fields. A
 * weapon change either goes through a put-down that is already running or through an immediate
 * put-down or bring-up. When the new weapon's visuals are not ready, the switch waits on its ready
 * event through one stored handler, which Destroy and later changes detach. Derived classes
 * override the empty Play* hooks and the view methods.
 */
using Gameplay;
using NetGame;
using NetGame.Weapon;
using ShareCode.AC;
using System;
using System.Runtime.CompilerServices;
using UISystem;
using UnityEngine;
using Util;

namespace NetGame
{
	public class NetPawnBase : NetAttackable
	{
		protected int TeamIndex;

		protected System.Random randomSource;

		private CharMoveParam moveParam = new CharMoveParam();

		/// <summary>
		/// Per-move-state speed multipliers, indexed by the byte value of MoveParam.moveState. The
		/// array size comes from the constant table, so every move state value must fit in it.
		/// Entries not set in Initialize stay 0f.
		/// </summary>
		protected float[] speedFactors = new float[ConstantTable.GetInt(92952)];

		private Vector3 mPunchViewAngle = new Vector3(ConstantTable.GetFloat(92956), ConstantTable.GetFloat(92960), ConstantTable.GetFloat(92964));

		protected Vector3 velocity;

		/// <summary>
		/// Layer the object had before IgnoreRaycast moved it, restored when raycasts are enabled
		/// again.
		/// </summary>
		protected int savedLayer;

		protected bool firstViewFlag;

		private CharPropertyStatic mPropertyStatic;

		private StateHolder mPropertyDyn;

		private NetWeaponBase mWeapon;

		private NetWeapon mPutDownWeapon;

		private NetWeapon mBackWeapon;

		private bool mIsDisabledAttack;

		/// <summary>
		/// Weapon whose ready event currently holds mAppReadyHandler. Each new subscription first
		/// removes the previous one, so at most one is tracked here.
		/// </summary>
		private NetWeaponBase mAppPendingWeapon;

		private System.Action mAppReadyHandler;

		protected Transform[] weaponBoneArray = new Transform[ConstantTable.GetInt(92968)];

		protected float bodyRadiusValue = ConstantTable.GetFloat(92972);

		protected float bodyHeightValue = ConstantTable.GetFloat(92976);

		public CharMoveParam MoveParam
		{
			get
			{
				return this.moveParam;
			}
		}

		public Vector3 PunchViewAngle
		{
			get
			{
				return this.mPunchViewAngle;
			}
			set
			{
				this.mPunchViewAngle = value;
			}
		}

		public virtual Transform[] WeaponBones
		{
			get
			{
				return this.weaponBoneArray;
			}
		}

		public CharPropertyStatic PropertyStatic
		{
			get
			{
				return this.mPropertyStatic;
			}
			protected set
			{
				this.mPropertyStatic = value;
			}
		}

		public StateHolder PropertyDyn
		{
			get
			{
				return this.mPropertyDyn;
			}
			protected set
			{
				this.mPropertyDyn = value;
			}
		}

		public NetWeaponBase Weapon
		{
			get
			{
				return this.mWeapon;
			}
			protected set
			{
				this.mWeapon = value;
			}
		}

		public NetWeapon PutDownWeapon
		{
			get
			{
				return this.mPutDownWeapon;
			}
			set
			{
				this.mPutDownWeapon = value;
			}
		}

		public NetWeapon BackWeapon
		{
			get
			{
				return this.mBackWeapon;
			}
			set
			{
				this.mBackWeapon = value;
			}
		}

		public System.Random RandGenerator
		{
			get
			{
				return this.randomSource;
			}
		}

		public float BodyRadius
		{
			get
			{
				return this.bodyRadiusValue;
			}
		}

		public float BodyHeight
		{
			get
			{
				return this.bodyHeightValue;
			}
		}

		public virtual bool FirstView
		{
			get
			{
				return this.firstViewFlag;
			}
			set
			{
				this.firstViewFlag = value;
			}
		}

		public bool IsDisabledAttack
		{
			get
			{
				return this.mIsDisabledAttack;
			}
			set
			{
				this.mIsDisabledAttack = value;
			}
		}

		public override void Initialize()
		{
			base.Initialize();
			// Only two factors are filled here. Other move states keep 0f, which GetSpeed compares
			// with a table threshold before multiplying.
			this.speedFactors[ConstantTable.GetInt(92828)] = ConstantTable.GetFloat(92832);
			this.speedFactors[ConstantTable.GetInt(92836)] = ConstantTable.GetFloat(92840);
		}

		public override void Destroy()
		{
			// Detaches the pending ready handler, so a weapon that becomes ready later cannot
			// switch weapons on a destroyed pawn.
			if (this.mAppPendingWeapon != null)
				this.mAppPendingWeapon.WeaponAppReadyEvent -= this.mAppReadyHandler;
			this.mAppPendingWeapon = null;
			base.Destroy();
		}

		private void NotifyWepChange(RPCStreamParser ar, SerializeState state)
		{
			// Reads the weapon actor reference first, then an int for PropertyDyn.Target. This
			// order must match the writer's, or every later field is read from the wrong position.
			base.ApplyNetChanged(ar, new AassignNetActor(this.OnWeaponActorChanged), state);
			int rhs;
			ar.Out(out rhs);
			this.PropertyDyn.Target = SecureInt.FromInt(rhs);
		}

		public override void OnSerializeOwner(RPCStreamParser serializer, SerializeState state)
		{
			base.OnSerializeOwner(serializer, state);
			// Base fields come first in both owner and proxy streams, so the weapon data is read
			// after them.
			this.NotifyWepChange(serializer, state);
		}

		public override void OnSerializeProxy(RPCStreamParser serializer, SerializeState state)
		{
			base.OnSerializeProxy(serializer, state);
			this.NotifyWepChange(serializer, state);
		}

		public virtual void ChangeWeapon(NetWeaponBase newWeapon)
		{
			// Returns before touching PutDownWeapon or Weapon, so no put-down, previous-weapon
			// link or ammo display changes.
			if (this.IsDead())
			{
				return;
			}
			if (newWeapon == this.Weapon)
			{
				return;
			}
			// With no put-down running, the old weapon is lowered now. Otherwise the weapon
			// already going down is retargeted, so the latest request wins; a new weapon that is
			// not a NetWeapon sets PendingWeapon to null.
			if (this.PutDownWeapon == null)
			{
				this.ChangeWepNow(this.Weapon, newWeapon);
			}
			else
			{
				this.PutDownWeapon.PendingWeapon = (newWeapon as NetWeapon);
				if (this.PutDownWeapon.PendingWeapon != null)
				{
					// PreviousWeapon skips weapons that are not UI-selectable. With A selectable
					// and B not, switching A to B gives B.PreviousWeapon = A, then B to C gives
					// C.PreviousWeapon = B.PreviousWeapon = A.
					if (this.PutDownWeapon.IsUISelectable)
					{
						this.PutDownWeapon.PendingWeapon.PreviousWeapon = this.PutDownWeapon;
					}
					else
					{
						this.PutDownWeapon.PendingWeapon.PreviousWeapon = this.PutDownWeapon.PreviousWeapon;
					}
				}
			}
			// Weapon is assigned whichever branch ran. The ammo display shows only when the new
			// weapon's parsed item type equals a table value.
			this.Weapon = newWeapon;
			BehaviourLocator<PvpCombatView, PVPCombatBhvr>.GetInstance().ShowAmmo((int)ItemTypeUtil.ParseItemType(this.Weapon.PropertyStatic.WeaponBaseId.ItemTypeId) == ConstantTable.GetInt(92848));
		}

		private void ChangeWepNow(NetWeaponBase oldWeapon, NetWeaponBase newWeapon)
		{
			// An old NetWeapon is lowered with the new one queued as pending. The new weapon is
			// brought up directly, with no previous weapon, only when there is no old NetWeapon.
			NetWeapon netWeapon = oldWeapon as NetWeapon;
			if (netWeapon != null)
			{
				netWeapon.PendingWeapon = (newWeapon as NetWeapon);
				if (netWeapon.PendingWeapon != null)
				{
					if (netWeapon.IsUISelectable)
					{
						netWeapon.PendingWeapon.PreviousWeapon = netWeapon;
					}
					else
					{
						netWeapon.PendingWeapon.PreviousWeapon = netWeapon.PreviousWeapon;
					}
				}
				netWeapon.PutDown();
			}
			else
			{
				NetWeapon netWeapon2 = newWeapon as NetWeapon;
				if (netWeapon2 != null)
				{
					netWeapon2.PreviousWeapon = null;
					netWeapon2.BringUp();
				}
			}
		}

		public virtual void ShowObj(bool show)
		{
			// Covers every Renderer on this object and its children. The loop's start and step
			// come from the constant table.
			Renderer[] componentsInChildren = base.gameObject.GetComponentsInChildren<Renderer>();
			for (int i = ConstantTable.GetInt(92852); i < componentsInChildren.Length; i += ConstantTable.GetInt(92856))
			{
				Renderer renderer = componentsInChildren[i];
				if (renderer != null)
				{
					renderer.enabled = show;
				}
			}
			// The raycast layer changes only when showing, or when hiding a dead pawn. Hiding a
			// living pawn leaves its layer as it is.
			if (show || this.IsDead())
			{
				this.IgnoreRaycast(show == (ConstantTable.GetInt(92860) != 0));
			}
		}

		public virtual void IgnoreRaycast(bool ignore)
		{
			// Ignoring saves the current layer unless it equals a table layer, and moves the
			// object only while it sits on the saved layer. Clearing restores the saved layer only
			// if the object is on the table layer checked below, so other layer changes are left
			// alone.
			if (ignore && base.Transform.gameObject.layer != ConstantTable.GetInt(92864))
			{
				this.savedLayer = base.Transform.gameObject.layer;
			}
			if (ignore)
			{
				if (base.Transform.gameObject.layer == this.savedLayer)
				{
					base.Transform.gameObject.layer = ConstantTable.GetInt(92868);
				}
			}
			else if (base.Transform.gameObject.layer == ConstantTable.GetInt(92872))
			{
				base.Transform.gameObject.layer = this.savedLayer;
			}
		}

		public float GetSpeed()
		{
			// Base speed is scaled by a table value plus AddSpeedFactor. It is then scaled by the
			// move-state factor if that factor passes a table threshold, and by a table value plus
			// the weapon's speed factor when a weapon is held.
			float num = this.PropertyStatic.BaseSpeed * (ConstantTable.GetFloat(92876) + this.PropertyStatic.AddSpeedFactor);
			byte moveState = (byte)this.MoveParam.moveState;
			float num2 = this.speedFactors[moveState];
			if (num2 > ConstantTable.GetFloat(92880))
			{
				num *= num2;
			}
			if (this.Weapon != null)
			{
				num *= ConstantTable.GetFloat(92884) + this.Weapon.PropertyStatic.WeapAddSpeedFactor;
			}
			return num;
		}

		public virtual void SetVelocity(Vector3 vel)
		{
			this.velocity = vel;
		}

		public virtual Vector3 GetVelocity()
		{
			return this.velocity;
		}

		public virtual void FaceRotation(Vector3 eulerAngles)
		{
			// Pitch is not applied to the transform. It is kept in MoveParam.Pitch for
			// GetViewDirection, while the transform takes yaw and roll, with a table value for x.
			base.Transform.localEulerAngles = new Vector3(ConstantTable.GetFloat(92888), eulerAngles.y, eulerAngles.z);
			this.MoveParam.Pitch = eulerAngles.x;
		}

		public virtual float GetEyeFOV()
		{
			if (this.Weapon != null && this.Weapon.MainFireMode != null)
			{
				return this.Weapon.MainFireMode.CameraFOV;
			}
			return ConstantTable.GetFloat(92892);
		}

		public virtual Vector3 LimitCameraView(Vector3 eulerAngles)
		{
			return eulerAngles;
		}

		public virtual Vector3 GetPunchViewAngle()
		{
			return this.mPunchViewAngle;
		}

		public PawnPoseState GetPawnState()
		{
			PhysicsState phyState = this.MoveParam.phyState;
			// Physics state is checked first and overrides move state. In the first move state
			// tested, the pose changes only when speed exceeds a table threshold; otherwise the
			// default pose is returned.
			if ((byte)phyState == ConstantTable.GetInt(92896))
			{
				return (PawnPoseState)ConstantTable.GetInt(92900);
			}
			CharMoveState moveState = this.MoveParam.moveState;
			if ((byte)moveState == ConstantTable.GetInt(92904))
			{
				if (this.GetVelocity().magnitude > ConstantTable.GetFloat(92912))
				{
					return (PawnPoseState)ConstantTable.GetInt(92916);
				}
			}
			else if ((byte)moveState == ConstantTable.GetInt(92908))
			{
				return (PawnPoseState)ConstantTable.GetInt(92920);
			}
			return (PawnPoseState)ConstantTable.GetInt(92924);
		}

		public virtual Vector3 GetViewDirection(Vector3 punchAngle)
		{
			Vector3 localEulerAngles = base.Transform.localEulerAngles;
			Transform transform = base.Transform;
			// Temporarily adds pitch, table offsets and punch to the rotation, reads forward, then
			// restores the saved angles. Skipping the restore would leave the pawn rotated.
			transform.localEulerAngles += new Vector3(this.MoveParam.Pitch, ConstantTable.GetFloat(92928), ConstantTable.GetFloat(92932)) + punchAngle;
			Vector3 forward = base.Transform.forward;
			base.Transform.localEulerAngles = localEulerAngles;
			return forward;
		}

		public virtual Vector3 GetEyePosition()
		{
			return base.transform.position;
		}

		public virtual Vector3 GetAutoAimPosition()
		{
			return this.GetEyePosition();
		}

		public float GetDistanceTo(NetPawnBase target)
		{
			if (target == null)
			{
				// A null target gives a fixed table distance instead of throwing.
				return ConstantTable.GetFloat(92936);
			}
			float num = Vector3.Distance(this.Position, target.Position);
			// Measures surface to surface: centers 3 apart with radii 0.5 and 0.4 give 2.1.
			// Overlapping bodies are clamped to a table minimum.
			num = Mathf.Max(ConstantTable.GetFloat(92940), num - this.BodyRadius - target.BodyRadius);
			return num;
		}

		public float GetDistanceTo(Vector3 target)
		{
			float num = Vector3.Distance(this.Position, target);
			// Only this pawn's radius is subtracted, because the target is a point.
			num = Mathf.Max(ConstantTable.GetFloat(92944), num - this.BodyRadius);
			return num;
		}

		public virtual float GetWeaponBobSpeed()
		{
			return ConstantTable.GetFloat(92948);
		}

		public virtual AnimEventHandler GetAnimEventHandler()
		{
			// Callers must handle a null result unless a subclass overrides this.
			return null;
		}

		/// <summary>
		/// Empty animation hooks for subclasses to fill.
		/// </summary>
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

		public virtual void PlayReload(bool isLoop, bool isStop)
		{
		}

		public virtual void PlayPrepare(bool isKeepPrepareState)
		{
		}

		public virtual void PlayFinish()
		{
		}

		private void OnWeaponActorChanged(NetActor owner)
		{
			// The cast gives null for actors that are not weapons, and null then only clears any
			// pending switch.
			NetWeaponBase newWeapon = owner as NetWeaponBase;
			if (this.mAppPendingWeapon != null)
				this.mAppPendingWeapon.WeaponAppReadyEvent -= this.mAppReadyHandler;
			this.mAppPendingWeapon = null;
			// Any earlier pending switch was dropped above, so a newer reference replaces an older
			// waiting one. Null or the current weapon only cancels it.
			if (newWeapon != this.Weapon)
			{
				if (newWeapon != null)
				{
					if (newWeapon.IsWeaponAppReady)
					{
						this.ChangeWeapon(newWeapon);
					}
					else
					{
						// The weapon's visuals are not ready yet, so the switch waits until they
						// are. The handler is removed when the weapon actor changes again or the
						// pawn is destroyed first.
						this.mAppPendingWeapon = newWeapon;
						this.mAppReadyHandler = () =>
						{
							this.mAppPendingWeapon = null;
							this.ChangeWeapon(newWeapon);
						};
						newWeapon.WeaponAppReadyEvent += this.mAppReadyHandler;
					}
				}
			}
		}
	}
}
