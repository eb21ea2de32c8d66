/*
 * Boss laser beam that tracks the player and deals damage over time. LaserFireRoutine opens the
 * laser toward the player, plays an animation, and waits until the boss provides LaserTransform.
 * Each frame it turns the beam toward the player with SmoothDamp. While the angle is under a table
 * threshold, it turns attack per second into whole damage points and carries the fraction forward.
 * It stops after a table duration or when the player pawn is missing or dead, then closes the
 * laser and sets finished.
 */
using GameAI;
using GameBase;
using System;
using System.Collections;
using UnityEngine;
namespace Gameplay
{
	public sealed partial class LaserAttack : ActionBase
	{
		private partial struct LaserState : ObClassBase
		{
			private uint value;

			/// <summary>
			/// Wraps a raw table value.
			/// </summary>
			public static LaserState FromValue(int a)
			{
				LaserState r;
				r.value = (uint)a;
				return r;
			}
			public static LaserAttack.LaserState Enter = FromValue(ConstantTable.ayn(48434));
			public static LaserAttack.LaserState Exit = FromValue(ConstantTable.ayn(48438));
		}
		private Modifier15 settings;
		private float attackTime;
		private bool started;
		private float startTime;
		private Vector3 startPosition;
		private float duration;
		private bool playing;
		private bool finished;
		private Vector3 lookTarget;
		private LaserAttack.LaserState state;
		private float stateStartTime;
		private Vector3 targetPosition;
		public LaserAttack(Animation am, Entity2 na) : base(am, na)
		{
		}
		private IEnumerator LaserFireRoutine()
		{
			BossWorm boss = this.owner.GetPawn() as BossWorm;
			PlayerController player = PlayerController.TheController;
			boss.OpenLaser(player.Position);
			this.anim[StringTable.ays(33354)].wrapMode = (WrapMode)ConstantTable.ayn(234330);
			this.CrossFade(StringTable.ays(33354), ConstantTable.nif(234334), (PlayMode)ConstantTable.ayn(234338));
			// Polls at a table interval until the boss exposes the beam transform.
			while (boss.LaserTransform == null)
			{
				yield return new WaitForSeconds(ConstantTable.nif(234342));
			}
			Vector3 aimDirection = boss.LaserTransform.forward;
			// Records when firing begins; the loop compares the time since then against a table
			// duration.
			float laserEndTime = TimeSource.GetTime(ConstantTable.ayn(234350) != 0);
			float damageRemainder = ConstantTable.nif(234354);
			while (TimeSource.GetTime(ConstantTable.ayn(234406) != 0) - laserEndTime < ConstantTable.nif(234410))
			{
				yield return new WaitForEndOfFrame();
				if (player.MyPawn == null || player.MyPawn.Dead)
				{
					break;
				}
				float smoothTime = TimeSource.GetDeltaTime(ConstantTable.ayn(234362) != 0);
				// toTarget is computed before targetPosition is updated, so it uses the player
				// position stored on the previous pass.
				Vector3 toTarget = this.targetPosition - boss.LaserTransform.position;
				this.targetPosition = player.MyPawn.Position;
				// velocityRef is reset every frame, so SmoothDamp carries no velocity between
				// frames.
				Vector3 velocityRef = Vector3.zero;
				aimDirection = Vector3.SmoothDamp(aimDirection, toTarget, ref velocityRef, ConstantTable.nif(234366), ConstantTable.nif(234370), smoothTime);
				boss.LaserTransform.forward = aimDirection;
				if (Vector3.Angle(aimDirection, toTarget) < ConstantTable.nif(234374))
				{
					// Carries fractions between frames. For example, attack 30 times 0.05 s gives
					// 1.5; adding a remainder of 0.3 gives 1.8, so 1 point is dealt and 0.8 is
					// kept.
					float damageAccumulator = this.owner.GetAtk() * smoothTime + damageRemainder;
					float damageAmount = Mathf.Floor(damageAccumulator);
					damageRemainder = damageAccumulator - damageAmount;
					if (damageAmount > ConstantTable.nif(234378))
					{
						long bulletId = BulletGUID.GenerateBulletGUID();
						// Pop and PushBack pair around the TakeDamage call.
						DamageParam damageParam = DamageParam.Pop();
						// The hit point is the controller's position and the direction runs from
						// the player toward the boss. The remaining fields are table values and a
						// fresh bullet id.
						damageParam.SetParam(player.Position, Vector3.Normalize(boss.Position - player.Position), damageAmount, (AttackerType)ConstantTable.ayn(234382), boss, ConstantTable.ayn(234386), (HitBoxPos)ConstantTable.ayn(234390), ConstantTable.ayn(234394), bulletId, ConstantTable.nif(234398), ConstantTable.nif(234402));
						player.MyPawn.TakeDamage(damageParam);
						damageParam.PushBack();
					}
				}
			}
			boss.CloseLaser();
			this.finished = (ConstantTable.ayn(234414) != 0);
		}
	}
}
