/*
 * Pawn with the Spitter move mode whose base tuning is changed only to an attack range of 4.
 */
using Gameplay;
using UnityEngine;

namespace GameAI
{
	public class AIradiator : AIPawn
	{
		public static string prefabName = "Ds_Testoff_Waver";

		protected override ItemKind GetMoveMode()
		{
			return ItemKind.Spitter;
		}

		protected override void ApplyBrainTuning()
		{
			base.ApplyBrainTuning();
			playerEntity.Behavior.AttackRange = 4f;
		}
	}
}
