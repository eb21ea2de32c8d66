/*
 * Declares the Stoner boss attack state. Its fields are a controller, movement data, a wait time,
 * a motion position and a skill caster. Its coroutine waits a table-length delay and then sets
 * skillFinished, which is the only value it changes. The nested key struct wraps raw table values
 * as unsigned numbers for the state field.
 */
using System.Collections;
using System.Collections.Generic;
using GameAI;
using UnityEngine;

using GameBase;

namespace Gameplay
{
	public sealed partial class StonerAttackState : ActionBase
	{
		AttackController attackController;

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
		partial struct StonerAttackKey : ObClassBase
		{
			uint value;

			/// <summary>
			/// Wraps a raw table value.
			/// </summary>
			public static StonerAttackKey FromValue(int a)
			{
				StonerAttackKey r;
				r.value = (uint)a;
				return r;
			}

			public static StonerAttackKey FirstKey = FromValue(ConstantTable.ayn(48170));
			public static StonerAttackKey SecondKey = FromValue(ConstantTable.ayn(48174));
		}

		/// 状態
		StonerAttackKey state;

		float waitTime;

		/// 今回のアニメーションにあわせて設定される位置情報
		Vector3 motionPosition;

		SkillCaster skillCaster = null;

		public StonerAttackState(Animation animation, Entity2 entity) : base(animation, entity)
		{
		}

		IEnumerator AttackRoutin()
		{
			AIBossStoner stonerBoss = owner.GetPawn() as AIBossStoner;
			yield return new WaitForSeconds(ConstantTable.nif(234254));
			// The flag is only set after the full wait has elapsed.
			skillFinished = ConstantTable.ayn(234262) != 0;
		}
	}
}
