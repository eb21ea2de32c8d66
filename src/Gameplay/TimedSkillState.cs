/*
 * Declares the timed boss skill state: a BossController, movement fields, an effectReady flag, a
 * state key, a motion position, a skill caster and a skill index. Its coroutine waits a
 * table-length delay and then sets effectReady from a table value. The nested StateKey struct
 * wraps raw table ints as unsigned numbers.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using GameBase;
using GameAI;


namespace Gameplay
{
	public sealed partial class TimedSkillState : ActionBase
	{
		BossController bossController;

		/// モーション中に利用する移動時間
		float moveTime;
		bool isMoving;

		float elapsedTime;

		/// モーション中に利用する移動先
		Vector3 destination;
		float moveSpeed;
		bool isArrived;

		/// エフェクトの準備ができたかどうか
		bool effectReady;

		/// 移動方向
		Vector3 moveDirection;

		/// 状態をあらわす列挙型
		partial struct StateKey : ObClassBase
		{
			uint value;

			/// <summary>
			/// Wraps a raw table value.
			/// </summary>
			public static StateKey FromValue(int a)
			{
				StateKey r;
				r.value = (uint)a;
				return r;
			}

			public static StateKey FirstKey = FromValue(ConstantTable.ayn(47450));
			public static StateKey SecondKey = FromValue(ConstantTable.ayn(47454));
		}

		/// 状態
		StateKey state;

		float waitTime;

		/// 今回のアニメーションにあわせて設定される位置情報
		Vector3 motionPosition;

		SkillCaster skillCaster;

		int skillIndex;

		public TimedSkillState(Animation animation, Entity2 entity) : base(animation, entity)
		{
		}

		/// <summary>
		/// モーションを設定する
		/// </summary>
		/// タイムアウトまで待ちます
		IEnumerator MotionRoutin()
		{
			yield return new WaitForSeconds(ConstantTable.nif(233838));
			// effectReady changes only after the whole wait has elapsed.
			effectReady = ConstantTable.ayn(233846) != 0;
		}
	}
}
