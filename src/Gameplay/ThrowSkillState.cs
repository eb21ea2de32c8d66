/*
 * Holds the data for the throw skill state: a ThrowController, movement fields, a wait time, a
 * SpawnThrowObject that starts null, and a phase key. The nested key struct turns raw
 * ConstantTable ints into unsigned values through FromValue, and its two static keys are built
 * that way.
 */
using GameAI;
using UnityEngine;

using GameBase;

namespace Gameplay
{
	/// <summary>
	/// ストーナーモーション
	/// </summary>
	public sealed partial class ThrowSkillState : ActionBase
	{
		ThrowController throwController;

		float moveTime;
		bool isMoving;

		/// モーション中に利用する移動先
		Vector3 destination;
		float moveSpeed;
		float elapsedTime;
		bool isArrived;

		/// 移動方向
		Vector3 moveDirection;

		/// 状態をあらわす列挙型
		partial struct ThrowSkillKey : ObClassBase
		{
			uint value;

			/// <summary>
			/// Wraps a raw table value.
			/// </summary>
			public static ThrowSkillKey FromValue(int a)
			{
				ThrowSkillKey r;
				r.value = (uint)a;
				return r;
			}

			public static ThrowSkillKey FirstKey = FromValue(ConstantTable.ayn(47830));
			public static ThrowSkillKey SecondKey = FromValue(ConstantTable.ayn(47834));
		}

		/// 状態
		ThrowSkillKey state;

		float waitTime;

		SpawnThrowObject spawnThrowObject = null;

		public ThrowSkillState(Animation animation, Entity2 entity) : base(animation, entity)
		{
		}
	}
}
