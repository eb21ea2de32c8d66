/*
 * Sets up a spit projectile that has no model, faces its direction of travel and arcs 10 units
 * high.
 */
using UnityEngine;

namespace GameAI
{
	public class AIQueenProjectile : AISpitProjectile
	{
		public AIQueenProjectile()
		{
			this.modelPath = string.Empty;
			this.attackerKind = AttackerType.NpcDefault;
			this.impactEffectPath = "Exp_Egg";
			this.faceMoveDirection = true;
			this.arcHeight = 10f;
		}
	}
}
