/*
 * A boss missile that first rises to an apex above and ahead of its spawn. From there it either
 * arcs onto a BossMissileTarget or, without one, flies straight toward a randomised fall point.
 * SetParams builds the curves and the straight-line direction, and CalcDstPos chooses between
 * sampling the curves and stepping along that direction. Update destroys the missile once it is
 * near targetPosition.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using GameBase;
using Gameplay;

namespace GameAI
{
	sealed class WorldBoss1Projectile : AISpitProjectile
	{
		public WorldBoss1Projectile()
		{
			this.modelPath = StringTable.ays(32893);
			this.impactEffectPath = StringTable.ays(29330);
		}

		private AnimationCurve xCurve;

		private AnimationCurve yCurve;

		private AnimationCurve zCurve;

		private Vector3 dir;

		private float firstTime;

		private BossMissileTarget missileTarget;

		public BossMissileTarget MissileTarget
		{
			get
			{
				return this.missileTarget;
			}
			set
			{
				this.missileTarget = value;
			}
		}

		public override void SetParams(float inDamage, float inRadius, Vector3 dest, int inItemUniqueId, float time)
		{
			base.SetParams(inDamage, inRadius, dest, inItemUniqueId, time);
			this.xCurve = new AnimationCurve();
			this.yCurve = new AnimationCurve();
			this.zCurve = new AnimationCurve();
			Vector3 position = this.Position;
			// dest is overwritten with the apex, so the caller's destination only reaches
			// base.SetParams.
			dest = this.Position + Vector3.up * ConstantTable.nif(36234) + Transform.forward * ConstantTable.nif(36238);
			this.xCurve.AddKey(ConstantTable.nif(36242), position.x);
			this.yCurve.AddKey(ConstantTable.nif(36246), position.y);
			this.zCurve.AddKey(ConstantTable.nif(36250), position.z);
			// firstTime, a table fraction of time, marks when the apex is reached and the launch
			// segment ends.
			this.firstTime = time / ConstantTable.nif(36254);
			this.xCurve.AddKey(this.firstTime, dest.x);
			this.yCurve.AddKey(this.firstTime, dest.y);
			this.zCurve.AddKey(this.firstTime, dest.z);
			if (this.MissileTarget == null)
			{
				Quaternion rotation = this.Rotation;
				float sideOffset = ConstantTable.nif(36258);
				// The random yaw is applied only to compute fallPoint and is then undone, giving a
				// sideways drift without turning the missile.
				Transform.Rotate(Transform.up, Random.Range(ConstantTable.nif(36262), ConstantTable.nif(36266)));
				Vector3 fallPoint = this.Position - Vector3.up * ConstantTable.nif(36270) - Transform.right * sideOffset;
				this.Rotation = rotation;
				this.dir = (fallPoint - dest).normalized;
			}
			else
			{
				Vector3 targetPos = this.MissileTarget.transform.position;
				// A middle key, placed between the apex and the target and raised by a table
				// height, bends the second segment into an arc.
				float midTime = this.firstTime + (time - this.firstTime) / ConstantTable.nif(36274);
				Vector3 midPoint = (dest + targetPos) / ConstantTable.nif(36278);
				midPoint.y += ConstantTable.nif(36282);
				this.xCurve.AddKey(midTime, midPoint.x);
				this.yCurve.AddKey(midTime, midPoint.y);
				this.zCurve.AddKey(midTime, midPoint.z);
				this.xCurve.AddKey(time, targetPos.x);
				this.yCurve.AddKey(time, targetPos.y);
				this.zCurve.AddKey(time, targetPos.z);
				this.targetPosition = targetPos;
			}
			// flightDuration is set from a table value rather than from time.
			this.flightDuration = ConstantTable.nif(36286);
		}

		public override void Destroy()
		{
			if (this.MissileTarget != null)
			{
				// Changing the marker's active state can trigger OnDisable on its components, such
				// as PlayerInMissileRange.
				this.MissileTarget.gameObject.SetActive(ConstantTable.ayn(36290) != 0);
			}
			if (PlayerController.TheController != null)
			{
				CameraShakeEffect component = Camera.main.GetComponent<CameraShakeEffect>();
				if (component != null)
				{
					if (Vector3.Distance(this.Position, component.transform.position) < component.AffectDistance)
					{
						component.DoShake();
					}
				}
			}
			base.Destroy();
		}

		protected override Vector3 CalcDstPos()
		{
			float elapsed = Time.time - this.flightStartTime;
			if (elapsed < this.firstTime || this.MissileTarget != null)
			{
				return new Vector3(this.xCurve.Evaluate(elapsed), this.yCurve.Evaluate(elapsed), this.zCurve.Evaluate(elapsed));
			}
			// Past firstTime with no target, each call moves the missile a fixed speed times the
			// frame delta along dir.
			float scale = TimeSource.GetDeltaTime(ConstantTable.ayn(36294) != 0);
			float speed = ConstantTable.nif(36298);
			Vector3 vector = this.dir;
			return this.Position + vector * speed * scale;
		}

		public void Update()
		{
			if (Vector3.Distance(this.Position, this.targetPosition) < ConstantTable.nif(36302))
			{
				this.Destroy();
			}
			else
			{
				base.Update();
			}
		}
	}
}
