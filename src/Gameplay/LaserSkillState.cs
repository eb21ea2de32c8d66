/*
 * Runs the queen boss laser as a coroutine. It opens the laser at the player and waits until the
 * boss exposes LaserTransform. Then, for a table-length period, it steers the beam toward the
 * player's last seen eye position and deals damage while the beam stays within an angle of that
 * offset. Damage builds from the owner's attack times delta time, and the fractional remainder
 * carries between frames. The laser is closed and skillFinished is set whether the time ran out or
 * the player was lost.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameAI;
using UnityEngine;

using GameBase;

namespace Gameplay
{
	public sealed partial class LaserSkillState : ActionBase
	{
		/// サーチライト用アニメーション名
		const string SearchlightAnimName = "jiguang01";

		/// レーザー用アニメーション名
		const string LaserAnimName = "jiguang03";

		LaserController laserController;

		float moveTime;
		bool isMoving;

		/// モーション中に利用する移動先
		Vector3 destination;
		float moveSpeed;
		float elapsedTime;
		bool isArrived;
		bool skillFinished;

		/// 移動方向
		Vector3 moveDirection;

		/// 状態をあらわす列挙型
		partial struct LaserSkillKey : ObClassBase
		{
			uint value;

			/// <summary>
			/// Wraps a raw table value.
			/// </summary>
			public static LaserSkillKey FromValue(int a)
			{
				LaserSkillKey r;
				r.value = (uint)a;
				return r;
			}

			public static LaserSkillKey FirstKey = FromValue(ConstantTable.ayn(47914));
			public static LaserSkillKey SecondKey = FromValue(ConstantTable.ayn(47918));
		}

		/// 状態
		LaserSkillKey state;

		float waitTime;

		/// 最後に見た場所
		Vector3 lastSeenPosition;

		public LaserSkillState(Animation animation, Entity2 entity) : base(animation, entity)
		{
		}

		IEnumerator LaserRoutin()
		{
			BossQueen queenBoss = owner.GetPawn() as BossQueen;
			PlayerController playerController = PlayerController.TheController;
			queenBoss.OpenLaser(playerController.Position);
			anim[StringTable.ays(126261)].wrapMode = (WrapMode)ConstantTable.ayn(234074);
			CrossFade(StringTable.ays(126261), ConstantTable.nif(234078), (PlayMode)ConstantTable.ayn(234082));

			// Polls at a table interval until the boss assigns LaserTransform, because
			// laserForward is read from it next.
			while (queenBoss.LaserTransform == null)
			{
				yield return new WaitForSeconds(ConstantTable.nif(234086));
			}

			Vector3 laserForward = queenBoss.LaserTransform.forward;
			float startTime = TimeSource.GetTime(ConstantTable.ayn(234094) != 0);
			float accumulator = ConstantTable.nif(234098);

			while (TimeSource.GetTime(ConstantTable.ayn(234150) != 0) - startTime < ConstantTable.nif(234154))
			{
				yield return new WaitForEndOfFrame();

				// A missing or dead player pawn ends the loop early, but the laser is still closed
				// below.
				if (playerController.MyPawn == null || playerController.MyPawn.Dead)
				{
					break;
				}

				float smoothTime = TimeSource.GetDeltaTime(ConstantTable.ayn(234106) != 0);
				// offset is taken from the position stored on the previous frame, so the aim
				// trails the player by one frame. On the first pass it uses the field's starting
				// value.
				Vector3 offset = lastSeenPosition - queenBoss.LaserTransform.position;
				lastSeenPosition = playerController.MyPawn.GetEyePosition();
				// velocity is reset every frame, so SmoothDamp carries no momentum from one frame
				// to the next.
				Vector3 velocity = Vector3.zero;
				laserForward = Vector3.SmoothDamp(laserForward, offset, ref velocity, ConstantTable.nif(234110), ConstantTable.nif(234114), smoothTime);
				queenBoss.LaserTransform.forward = laserForward;

				if (Vector3.Angle(laserForward, offset) < ConstantTable.nif(234118))
				{
					// Example: with attack 30 and delta 0.05 the sum is 1.5, so 1 tick is dealt
					// and 0.5 is kept. The next such frame reaches 2.0, dealing 2 and leaving 0.
					float damageTicks = owner.GetAtk() * smoothTime + accumulator;
					float tickCount = Mathf.Floor(damageTicks);
					accumulator = damageTicks - tickCount;
					if (tickCount > ConstantTable.nif(234122))
					{
						long bulletId = BulletGUID.GenerateBulletGUID();
						// DamageParam comes from a pool and is returned right after TakeDamage, so
						// it must not be kept past this block.
						DamageParam damageParam = DamageParam.Pop();
						damageParam.SetParam(playerController.Position, Vector3.Normalize(queenBoss.Position - playerController.Position), tickCount, (AttackerType)ConstantTable.ayn(234126), queenBoss, ConstantTable.ayn(234130), (HitBoxPos)ConstantTable.ayn(234134), ConstantTable.ayn(234138), bulletId, ConstantTable.nif(234142), ConstantTable.nif(234146));
						playerController.MyPawn.TakeDamage(damageParam);
						damageParam.PushBack();
					}
				}
			}

			queenBoss.CloseLaser();
			skillFinished = ConstantTable.ayn(234158) != 0;
		}
	}
}
