/*
 * Starts the queen boss thunder skill as a coroutine. It launches the boss's MustKill routine,
 * sets the wrap mode of the cast animation, crossfades into it and opens the cast effect. It then
 * waits a table-length delay.
 */
using System.Collections;
using System.Collections.Generic;
using GameAI;
using UnityEngine;

using GameBase;

namespace Gameplay
{
	public sealed partial class ThunderSkillState : ActionBase
	{
		/// レーザー用アニメーション名
		const string LaserAnimName = "leiyu01";

		/// サーチライト用アニメーション名
		const string SearchlightAnimName = "leiyu02";

		/// 召喚用アニメーション名
		const string SummonAnimName = "leiyu03";

		ThunderController thunderController;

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
		partial struct ThunderSkillKey : ObClassBase
		{
			uint value;

			/// <summary>
			/// Wraps a raw table value.
			/// </summary>
			public static ThunderSkillKey FromValue(int a)
			{
				ThunderSkillKey r;
				r.value = (uint)a;
				return r;
			}

			public static ThunderSkillKey FirstKey = FromValue(ConstantTable.ayn(47998));
			public static ThunderSkillKey SecondKey = FromValue(ConstantTable.ayn(48002));
		}

		/// 状態
		ThunderSkillKey state;

		float waitTime;

		/// 召喚情報
		SpawnThrowObject spawnThrowObject = null;

		public ThunderSkillState(Animation animation, Entity2 entity) : base(animation, entity)
		{
		}

		IEnumerator ThunderRoutin()
		{
			BossQueen queenBoss = owner.GetPawn() as BossQueen;
			IEnumerator mustKillRoutine = queenBoss.MustKill();
			// MustKill runs on the boss's own coroutine runner and is not awaited, so it continues
			// independently of this routine.
			queenBoss.StartCoroutine(mustKillRoutine);
			// The wrap mode is set before CrossFade so that this playback of the clip uses it.
			anim[StringTable.ays(126280)].wrapMode = (WrapMode)ConstantTable.ayn(234182);
			CrossFade(StringTable.ays(126280), ConstantTable.nif(234186), (PlayMode)ConstantTable.ayn(234190));
			queenBoss.OpenCastEffect();
			yield return new WaitForSeconds(ConstantTable.nif(234194));
		}
	}
}
