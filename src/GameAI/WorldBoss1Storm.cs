/*
 * A storm attack actor. Deploy starts a coroutine that plays the boss's idle clip up to a
 * threshold. It then repeatedly spawns StormParticle projectiles from random points in posList
 * toward a jittered spot around a fixed world position. Finally it plays the strike clip and
 * destroys itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using GameBase;
using Gameplay;

namespace GameAI
{
	sealed class WorldBoss1Storm : Actor
	{
		public WorldBoss1Storm()
		{
		}

		public float dampSpeed = ConstantTable.nif(36306);

		private PawnBase pawn;

		public void Deploy(float damage, float time, List<Vector3> posList)
		{
			// An empty list leaves no spawn point to pick, so nothing starts.
			if (posList.Count == 0)
			{
				return;
			}
			// Needs a live PlayerController; TheController is read without a null check.
			this.pawn = PlayerController.TheController.MyPawn;
			base.StartCoroutine(this.DeployCoroutine(damage, time, posList));
		}

		private IEnumerator DeployCoroutine(float damage, float time, List<Vector3> posList)
		{
			string idleAnimName = StringTable.ays(126038);
			string strikeAnimName = StringTable.ays(126063);
			string endAnimName = StringTable.ays(126090);
			// Owner must be an AIworldBoss1; otherwise the cast yields null and the next line
			// throws.
			AIworldBoss1 owner = Owner as AIworldBoss1;
			Animation anim = owner.PlayerEntity.CachedAnim;
			anim[idleAnimName].wrapMode = (WrapMode)ConstantTable.ayn(232198);
			anim[strikeAnimName].wrapMode = (WrapMode)ConstantTable.ayn(232202);
			anim[endAnimName].wrapMode = (WrapMode)ConstantTable.ayn(232206);
			anim.Play(idleAnimName);
			// Polls at a table interval until the idle clip's normalized time reaches a table
			// threshold.
			while (anim[idleAnimName].normalizedTime < ConstantTable.nif(232218))
			{
				yield return new WaitForSeconds(ConstantTable.nif(232210));
			}
			anim.Play(endAnimName);
			float radius = ConstantTable.nif(232222);
			for (int shotCounter = ConstantTable.ayn(232226); shotCounter < ConstantTable.ayn(232286); shotCounter += ConstantTable.ayn(232282))
			{
				yield return new WaitForSeconds(ConstantTable.nif(232230));
				Vector3 targetPosition = new Vector3(ConstantTable.nif(232238), ConstantTable.nif(232242), ConstantTable.nif(232246));
				Transform.forward = (targetPosition - Position).normalized;
				// The guard clamps the index to the last element if it ever reaches Count.
				int pointIndex = Random.Range(ConstantTable.ayn(232250), posList.Count);
				if (pointIndex >= posList.Count)
				{
					pointIndex = posList.Count - ConstantTable.ayn(232254);
				}
				Vector3 pointPosition = posList[pointIndex];
				float offsetX = Random.Range(ConstantTable.nif(232258), ConstantTable.nif(232262));
				float offsetZ = Random.Range(ConstantTable.nif(232266), ConstantTable.nif(232270));
				Vector3 spawnPosition = targetPosition + Vector3.right * offsetX + Vector3.forward * offsetZ;
				StormParticle spawnedParticle = GameLevel.Spawn<StormParticle>(Owner, pointPosition, Rotation, ConstantTable.ayn(232274) != 0, null);
				// StormParticle.SetParams replaces this radius with its own table value for the
				// path offsets.
				spawnedParticle.SetParams(damage, radius, spawnPosition, ConstantTable.ayn(232278), time);
			}
			anim.Play(strikeAnimName);
			this.Destroy();
		}

		public override void Destroy()
		{
			base.Destroy();
		}
	}
}
