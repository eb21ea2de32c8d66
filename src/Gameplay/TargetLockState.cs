/*
 * Repeatedly checks whether the player pawn is inside the owner's view cone and in clear line of
 * sight, after an initial delay. When every test passes, it stores the pawn, its transform and a
 * direction with y replaced. The loop runs while the owner is alive, the state is not finished and
 * attackSignal holds. targetPawn is cleared at the start of each pass and after the loop ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameAI;
using UnityEngine;
using GameBase;

namespace Gameplay
{
	/// <summary>
	/// 王様モーション
	/// </summary>
	public sealed partial class TargetLockState : ActionBase
	{
		TargetController targetController = null;

		/// 現在のモーションのステート
		string motionState = StringTable.ays(36486);

		/// モーションの状態
		partial struct TargetLockKey : ObClassBase
		{
			uint value;

			/// <summary>
			/// Wraps a raw table value.
			/// </summary>
			public static TargetLockKey FromValue(int a)
			{
				TargetLockKey r;
				r.value = (uint)a;
				return r;
			}

			public static TargetLockKey FirstKey = FromValue(ConstantTable.ayn(47706));
			public static TargetLockKey SecondKey = FromValue(ConstantTable.ayn(47710));
			public static TargetLockKey ThirdKey = FromValue(ConstantTable.ayn(47714));
		}

		/// モーション状態
		TargetLockKey phase;

		/// 一連の行動に関わるタイムアウト時間
		float timeout;

		/// 脈絡とした攻撃が始まる合図
		bool attackSignal;

		float waitTime;
		UnityEngine.Vector3 offset = UnityEngine.Vector3.zero;
		bool isLocked;
		GameObject effectObject;
		Transform targetTransform;
		GameBase.PawnBase targetPawn;
		float lockTime;
		Vector3 targetDirection;

		public TargetLockState(Animation animation, Entity2 entity) : base(animation, entity)
		{
		}

		/// <summary>
		/// モーションメインモジュール
		/// </summary>
		IEnumerator BeatRoutin()
		{

			yield return new WaitForSeconds(ConstantTable.nif(234002));

			// The player pawn is read once, so the same pawn is tested on every pass.
			PawnBase enemyPawn = GameGlobals.Player.Entity.GetPawn();

			float tryDist = ConstantTable.nif(234010);
			float lenth = ConstantTable.nif(234014);
			// k and h define a line where angle = k*dist + h. At dist equal to tryDist the angle
			// is nif(234022). At dist equal to lenth it is nif(234022) minus nif(234018). tryDist
			// equal to lenth would divide by zero.
			float k = ConstantTable.nif(234018) / (tryDist - lenth);
			float h = ConstantTable.nif(234022) - k * tryDist;
			while (!owner.GetPawn().Dead && !IsFinished() && attackSignal)
			{
				// Cleared every pass so a pawn that leaves the cone or goes behind cover stops
				// being the target.
				targetPawn = null;

				// 探査距離でコングル内にモンスターがいるか？
				if (!enemyPawn.Dead)
				{
					float dist = enemyPawn.GetDistanceTo(owner.GetPawn());
					if (dist < tryDist)
					{
						Vector3 mPos = owner.GetPawn().Position;
						Vector3 mForward = owner.GetPawn().Transform.forward;

						Vector3 pPos = (enemyPawn.Position - mPos).normalized;
						float dotTP = Vector3.Dot(pPos, mForward);
						float angle = k * dist + h;

						// The dot test rejects directions below a table threshold before Acos is
						// computed.
						if (dotTP >= ConstantTable.nif(234026))
						{
							// Acos gives radians, which are scaled by two table values before
							// being compared with the distance-based angle.
							if (angle >= Mathf.Acos(dotTP) * ConstantTable.nif(234030) / ConstantTable.nif(234034))
							{
								pPos = enemyPawn.CenterPosition - owner.GetPawn().CenterPosition;
								RaycastHit hit;


								// Only a ray that hits nothing on the table layer mask between the
								// two centers marks the pawn as a target.
								if (!Physics.Raycast(owner.GetPawn().CenterPosition, pPos.normalized, out hit, pPos.magnitude, ConstantTable.ayn(234038)))
								{
									targetPawn = enemyPawn;

									targetTransform = targetPawn.transform;
									Vector3 diff = targetTransform.position - owner.GetPosition();

									// The y component is replaced by a table value before
									// normalizing, so targetDirection ignores the pawn's real
									// height difference.
									diff.y = ConstantTable.nif(234042);
									diff.Normalize();

									targetDirection = diff;
								}
							}
						}
					}
				}

				yield return new WaitForSeconds(ConstantTable.nif(234046));
			}

			targetPawn = null;
		}
	}
}
