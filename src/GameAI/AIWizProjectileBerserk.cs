/*
 * Defines a spit projectile that on its first impact explodes, deals damage and then starts a
 * timed poison area. The area effect is placed at the ground below the projectile. For about three
 * seconds it stops the player from moving while the player is within areaRadius of the projectile.
 * When the time runs out the projectile destroys itself. Destroy gives movement back if the area
 * still holds it, so the lock cannot outlive the projectile. The poison effect path is added to
 * the preload list so the cache can hand it out at impact.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

namespace GameAI
{
	public class AIWizProjectileBerserk : AISpitProjectile
	{
		public AIWizProjectileBerserk()
		{
			this.poisonEffect = "Res/FX/Prefabs/EffectMonster/FxRadiatorWiz/Skill1";
			this.areaRadius = 6f;
			this.sweepForHits = true;
			this.modelPath = "Exp_Bottle03";
			this.impactEffectPath = string.Empty;
		}

		protected override void CollectModelPaths(List<string> preloadGoList)
		{
			base.CollectModelPaths(preloadGoList);
			preloadGoList.Add(this.poisonEffect);
		}

		private IEnumerator PoisonArea()
		{
			// If the cache returns nothing, no effect is spawned, but the timed movement lock
			// below still runs.
			UnityEngine.Object obj = ResKit.ObjCache.GetObj(this.poisonEffect);
			if (obj != null)
			{
				Vector3 position = this.Position;
				RaycastHit raycastHit;
				// When the downward sphere cast hits, the effect sits 0.2 above the hit point;
				// otherwise it stays at the projectile's own position.
				if (Physics.SphereCast(position, 10f, Vector3.down, out raycastHit, 21f, 2048))
				{
					position = raycastHit.point + Vector3.up * 0.2f;
				}
				GameObject gameObject = UnityEngine.Object.Instantiate(obj, position, (obj as GameObject).transform.rotation) as GameObject;
				// Parenting makes the effect follow the projectile's transform.
				gameObject.transform.parent = base.transform;
			}
			float myCreatedTime = TimeSource.GetTime(ConstantTable.ayn(232890) != 0);
			float num = myCreatedTime;
			// The loop checks once per frame; it ends early if the owner or the player controller
			// becomes null.
			while (num < myCreatedTime + 3f)
			{
				yield return new WaitForEndOfFrame();
				if (this.Owner == null)
				{
					break;
				}
				num = TimeSource.GetTime(ConstantTable.ayn(232898) != 0);
				GameBase.PlayerController instance = GameBase.PlayerController.TheController;
				if (instance == null)
				{
					break;
				}
				// The clamp keeps the distance at 0.001 or more, so a player standing exactly on
				// the projectile still counts as inside.
				float d = Mathf.Max(Vector3.Distance(instance.Position, this.Position), 0.001f);
				bool flag = d < this.areaRadius;
				// DisableMove is called only when the inside/outside state changes, and
				// areaTrigger records whether this projectile currently holds the lock.
				if (flag != this.areaTrigger)
				{
					this.areaTrigger = flag;
					GameGlobals.Player.DisableMove(flag);
				}
			}
			this.Destroy();
		}

		public override void Destroy()
		{
			base.Destroy();
			if (this.areaTrigger)
			{
				if (GameGlobals.Player != null)
				{
					GameGlobals.Player.DisableMove(false);
				}
			}
		}

		protected override void OnImpact()
		{
			// Later impacts return here, so the explosion and the poison area run only once per
			// projectile.
			if (this.first)
			{
				return;
			}
			this.first = true;
			this.ExplodeAndDamage();
			base.StartCoroutine(this.PoisonArea());
		}

		private string poisonEffect;

		private bool areaTrigger;

		private bool first;

		public float areaRadius;
	}
}
