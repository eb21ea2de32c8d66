/*
 * Fires the worm boss projectiles in sequence as a coroutine. Each one is created and followed by
 * a table-length wait, and skillFinished is set after the last. The nested key struct wraps raw
 * table ints as unsigned state values.
 */
using System.Collections;
using System.Collections.Generic;
using GameAI;
using UnityEngine;

using GameBase;

namespace Gameplay
{
	public sealed partial class WormProjectileState : ActionBase
	{
		WormController wormController;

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
		partial struct WormProjectileKey : ObClassBase
		{
			uint value;

			/// <summary>
			/// Wraps a raw table value.
			/// </summary>
			public static WormProjectileKey FromValue(int a)
			{
				WormProjectileKey r;
				r.value = (uint)a;
				return r;
			}

			public static WormProjectileKey FirstKey = FromValue(ConstantTable.ayn(48338));
			public static WormProjectileKey SecondKey = FromValue(ConstantTable.ayn(48342));
		}

		/// 状態
		WormProjectileKey state;

		float waitTime;

		public WormProjectileState(Animation animation, Entity2 entity) : base(animation, entity)
		{
		}

		IEnumerator ProjectileRoutin()
		{
			BossWorm wormBoss = owner.GetPawn() as BossWorm;
			// The start, end and step of the loop all come from ConstantTable. Each index is
			// passed to CreateProjectile, so the projectile count is set by those three values.
			for (int projectileIndex = ConstantTable.ayn(234286); projectileIndex < ConstantTable.ayn(234302); projectileIndex = projectileIndex + ConstantTable.ayn(234298))
			{
				wormBoss.CreateProjectile(projectileIndex);
				// The wait comes after every projectile, including the last, so skillFinished is
				// set one interval after the final one.
				yield return new WaitForSeconds(ConstantTable.nif(234290));
			}
			skillFinished = ConstantTable.ayn(234306) != 0;
		}
	}
}
