/*
 * Boss breath attack that chooses landing points near the player on the navigation mesh and
 * launches a BossWormBall at each one. BreathBallRoutine steps a probe distance down from a table
 * value and keeps the first point that NavMesh.SamplePosition finds along the boss-to-player line.
 * It then adds sampled points on both sides of that point along the perpendicular, stopping at a
 * table limit. Finally it spawns and aims one ball per point, plays an animation, waits, and sets
 * finished. BreathState wraps the table values that name the attack's phases.
 */
using GameAI;
using GameBase;
using System;
using System.Collections;
using UnityEngine;
namespace Gameplay
{
	public sealed partial class BreathAttack : ActionBase
	{
		private const string BreathAnimation = "breath";
		private partial struct BreathState : ObClassBase
		{
			/// <summary>
			/// The value is stored unsigned; FromValue casts the int, so a negative table value
			/// wraps to a large number.
			/// </summary>
			private uint value;

			/// <summary>
			/// Wraps a raw table value.
			/// </summary>
			public static BreathState FromValue(int a)
			{
				BreathState r;
				r.value = (uint)a;
				return r;
			}
			public static BreathAttack.BreathState Start = FromValue(ConstantTable.ayn(48806));
			public static BreathAttack.BreathState Finish = FromValue(ConstantTable.ayn(48810));
		}
		private Modifier13 settings;
		private float attackTime;
		private bool started;
		private float startTime;
		private Vector3 startPosition;
		private float duration;
		private bool playing;
		private bool finished;
		private Vector3 lookTarget;
		private BreathAttack.BreathState state;
		private float stateStartTime;
		/// <summary>
		/// Its size comes from the table. pointCount must stay below this length, or the writes in
		/// BreathBallRoutine throw IndexOutOfRangeException.
		/// </summary>
		private Vector3[] ballTargets = new Vector3[ConstantTable.ayn(48798)];
		public BreathAttack(Animation am, Entity2 na) : base(am, na)
		{
		}
		private IEnumerator BreathBallRoutine()
		{
			BossWorm boss = this.owner.GetPawn() as BossWorm;
			PawnBase player = PlayerController.TheController.MyPawn;
			// Points from the player toward the ball gun, with its y replaced by a table value
			// before normalising. Probes are offset from the player along this line.
			Vector3 direction = boss.BallGun.position - player.Position;
			direction.y = ConstantTable.nif(234494);
			direction.Normalize();
			// If no probe lands on the mesh, the player's own position is used as the centre
			// point.
			Vector3 targetPoint = player.Position;
			int distance = ConstantTable.ayn(234498);
			while (distance >= ConstantTable.ayn(234518))
			{
				Vector3 probePoint = player.Position + direction * distance * ConstantTable.nif(234502);
				NavMeshHit navHit;
				// The sample radius and area mask are table values, and the first hit ends the
				// search.
				if (NavMesh.SamplePosition(probePoint, out navHit, ConstantTable.nif(234506), ConstantTable.ayn(234510)))
				{
					targetPoint = navHit.position;
					break;
				}
				distance -= ConstantTable.ayn(234514);
			}
			int pointCount = ConstantTable.ayn(234522);
			this.ballTargets[pointCount] = targetPoint;
			pointCount += ConstantTable.ayn(234526);
			// A cross product with up is always horizontal, which gives the side axis for
			// spreading points around the centre.
			direction = Vector3.Cross(direction, Vector3.up);
			int sideOffset = ConstantTable.ayn(234530);
			// Each pass tries one point on each side at the current offset. A failed sample skips
			// only that side, so fewer points than the limit can result.
			while (sideOffset < ConstantTable.ayn(234578))
			{
				Vector3 sidePoint = targetPoint + direction * sideOffset * ConstantTable.nif(234534);
				NavMeshHit sideHit;
				if (NavMesh.SamplePosition(sidePoint, out sideHit, ConstantTable.nif(234538), ConstantTable.ayn(234542)))
				{
					this.ballTargets[pointCount] = sideHit.position;
					pointCount += ConstantTable.ayn(234546);
					// The count is checked after every addition, so the loop ends as soon as it
					// passes the table limit.
					if (pointCount > ConstantTable.ayn(234550))
					{
						break;
					}
				}
				sidePoint = targetPoint - direction * sideOffset * ConstantTable.nif(234554);
				if (NavMesh.SamplePosition(sidePoint, out sideHit, ConstantTable.nif(234558), ConstantTable.ayn(234562)))
				{
					this.ballTargets[pointCount] = sideHit.position;
					pointCount += ConstantTable.ayn(234566);
					if (pointCount > ConstantTable.ayn(234570))
					{
						break;
					}
				}
				sideOffset += ConstantTable.ayn(234574);
			}
			int ballIndex = ConstantTable.ayn(234582);
			while (ballIndex < pointCount)
			{
				BossWormBall ball = this.owner.GetPawn().GameLevel.Spawn<BossWormBall>(boss, boss.BallGun.position, Quaternion.identity, ConstantTable.ayn(234586) != 0, null);
				// Each ball gets the owner's attack value, its own target point, the weapon's item
				// type id, and two table values.
				ball.SetParams(this.owner.GetAtk(), ConstantTable.nif(234590), this.ballTargets[ballIndex], this.owner.GetPawn().Weapon.ItemWeapon.ItemTypeId, ConstantTable.nif(234594));
				ballIndex += ConstantTable.ayn(234598);
			}
			this.anim[StringTable.ays(33354)].wrapMode = (WrapMode)ConstantTable.ayn(234602);
			this.CrossFade(StringTable.ays(33354), ConstantTable.nif(234606), (PlayMode)ConstantTable.ayn(234610));
			yield return new WaitForSeconds(ConstantTable.nif(234614));
			// finished is set only after the wait has passed.
			this.finished = (ConstantTable.ayn(234622) != 0);
		}
	}
}
