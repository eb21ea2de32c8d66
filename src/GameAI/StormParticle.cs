/*
 * A storm projectile that follows a jittered path. SetParams bakes the waypoints into three
 * per-axis AnimationCurves keyed by flight time, and CalcDstPos samples them at the time elapsed
 * since flightStartTime. Destroy shakes the main camera when the impact is close to it.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using GameBase;
using Gameplay;

namespace GameAI
{
	class StormParticle : AISpitProjectile
	{
		public StormParticle()
		{
			this.modelPath = StringTable.ays(33174);
			this.impactEffectPath = StringTable.ays(29330);
			this.attackerKind = (AttackerType)ConstantTable.ayn(36230);
		}

		private AnimationCurve xCurve;

		private AnimationCurve yCurve;

		private AnimationCurve zCurve;

		public override void SetParams(float inDamage, float inRadius, Vector3 dest, int inItemUniqueId, float time)
		{
			base.SetParams(inDamage, inRadius, dest, inItemUniqueId, time);
			this.xCurve = new AnimationCurve();
			this.yCurve = new AnimationCurve();
			this.zCurve = new AnimationCurve();
			Vector3 position = this.Position;
			// Spacing of waypoints along the forward axis: the distance to dest divided by a table
			// value.
			float step = Vector3.Distance(dest, position) / ConstantTable.nif(36186);
			// The radius argument is replaced by a table value for the offsets below;
			// base.SetParams has already received the caller's value.
			inRadius = ConstantTable.nif(36190);
			for (int i = ConstantTable.ayn(36194); i < ConstantTable.ayn(36226); i += ConstantTable.ayn(36222))
			{
				// Indices up to the table threshold keep the spawn position, so the path leaves
				// straight from where the projectile starts.
				if (i > ConstantTable.ayn(36198))
				{
					float offsetRight = Random.Range(-inRadius, inRadius);
					float offsetUp = Random.Range(-inRadius, inRadius);
					// Offsets beyond the table thresholds snap to the full plus or minus radius,
					// which pushes those waypoints to the edge of the band.
					if (offsetRight < ConstantTable.nif(36202))
					{
						offsetRight = -inRadius;
					}
					else if (offsetRight > ConstantTable.nif(36206))
					{
						offsetRight = inRadius;
					}
					if (offsetUp < ConstantTable.nif(36210))
					{
						offsetUp = -inRadius;
					}
					else if (offsetUp > ConstantTable.nif(36214))
					{
						offsetUp = inRadius;
					}
					position = this.Position + Transform.forward * step * i + Transform.right * offsetRight + Transform.up * offsetUp;
				}
				float keyTime = i * time / ConstantTable.nif(36218);
				this.xCurve.AddKey(keyTime, position.x);
				this.yCurve.AddKey(keyTime, position.y);
				this.zCurve.AddKey(keyTime, position.z);
			}
			// The final key pins each curve to dest at exactly time, whatever jitter the loop
			// added.
			this.xCurve.AddKey(time, dest.x);
			this.yCurve.AddKey(time, dest.y);
			this.zCurve.AddKey(time, dest.z);
		}

		protected override Vector3 CalcDstPos()
		{
			float num = Time.time - this.flightStartTime;
			return new Vector3(this.xCurve.Evaluate(num), this.yCurve.Evaluate(num), this.zCurve.Evaluate(num));
		}

		public override void Destroy()
		{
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
	}
}
