/*
 * Declares the Stoner boss skill state, with the same field layout as the attack state: a
 * StonerController, movement data, a wait time, a motion position and a skill caster. Its
 * coroutine waits a table-length delay and then sets skillFinished from a table value. The nested
 * key struct turns raw table ints into unsigned state keys.
 */
using System.Collections;
using System.Collections.Generic;
using GameAI;
using UnityEngine;

using GameBase;

namespace Gameplay
{
	public sealed partial class StonerSkillState : ActionBase
	{
		StonerController stonerController;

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
		partial struct StonerSkillKey : ObClassBase
		{
			uint value;

			/// <summary>
			/// Wraps a raw table value.
			/// </summary>
			public static StonerSkillKey FromValue(int a)
			{
				StonerSkillKey r;
				r.value = (uint)a;
				return r;
			}

			public static StonerSkillKey FirstKey = FromValue(ConstantTable.ayn(48082));
			public static StonerSkillKey SecondKey = FromValue(ConstantTable.ayn(48086));
		}

		/// 状態
		StonerSkillKey state;

		float waitTime;

		/// 今回のアニメーションにあわせて設定される位置情報
		Vector3 motionPosition;

		SkillCaster skillCaster = null;

		public StonerSkillState(Animation animation, Entity2 entity) : base(animation, entity)
		{
		}

		IEnumerator SkillRoutin()
		{
			AIBossStoner stonerBoss = owner.GetPawn() as AIBossStoner;
			yield return new WaitForSeconds(ConstantTable.nif(234222));
			// The flag is set only once the delay has fully passed.
			skillFinished = ConstantTable.ayn(234230) != 0;
		}
	}
}
