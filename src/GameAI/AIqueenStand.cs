/*
 * Makes a queen that stays put and spawns child NPCs at two health thresholds. Animation setup
 * starts a coroutine that waits for the opening clip, plays a second clip and then lets the boss
 * move. Once health drops below the first threshold it spawns one child with id spitCountLow;
 * below the second it spawns two with spitCountHigh. Around each spawn, NextMoveTime is pushed 150
 * seconds ahead and then reset to the current time.
 */
using System;
using System.Collections;
using Gameplay;
using UnityEngine;

namespace GameAI
{
	public class AIqueenStand : AIqueen
	{
		public AIqueenStand()
		{
			// These values are passed to BornChildNpc as NPC ids.
			this.spitCountLow = 19039;
			this.spitCountHigh = 19040;
		}

		protected override ItemKind GetMoveMode()
		{
			return ItemKind.InstableBug;
		}

		protected override void ApplyBrainTuning()
		{
			base.ApplyBrainTuning();
			playerEntity.Behavior.eex = 9f;
			playerEntity.Behavior.eey = 9f;
			playerEntity.Behavior.AttackInterval = -0.5f;
			playerEntity.Behavior.efm = 4f;
			this.BossMoveToDataInit2();
		}

		private void BossMoveToDataInit2()
		{
			// Pushes NextMoveTime 150 seconds past the current time; BossMoveToDataInit3 resets it
			// to the current time.
			this.playerEntity.Behavior.NextMoveTime = TimeSource.GetTime(ConstantTable.ayn(38098) != 0) + 150f;
		}

		private void BossMoveToDataInit3()
		{
			this.playerEntity.Behavior.NextMoveTime = TimeSource.GetTime(ConstantTable.ayn(38110) != 0);
		}

		protected override void InitializeAnimation(Animation anim)
		{
			base.InitializeAnimation(anim);
			Coroutine coroutine = base.StartCoroutine(this.BorningChildNpc(anim));
			this.playerEntity.Behavior.efp = true;
		}

		private void BornChildNpc(int npcId)
		{
			NavMeshHit navMeshHit;
			// A random direction on the XZ plane, scaled to 8 units; if both random values are
			// zero, normalized gives zero and the target is the queen's own position.
			Vector3 position = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0f, UnityEngine.Random.Range(-1f, 1f));
			Vector3 vector = position.normalized * 8f;

			Vector3 a = this.Position + vector;
			int num = GameLevel.GetGamePlay().NavMeshManager.GetNavMeshMask(GameBase.NavMeshManager.NavMeshMaskType.BackgroundAIMask);
			// NavMesh.Raycast returns true when something blocks the line, and the child then
			// spawns at the blocking point instead of the full 8 units out.
			if (NavMesh.Raycast(this.Position, a, out navMeshHit, num))
			{
				a = navMeshHit.position;
			}
			NpcSpawnData npcSpawnData = new NpcSpawnData(npcId, a, base.Rotation);
			npcSpawnData.OutlandStepId = this.SpawnData.OutlandStepId;
			// A failed creation is logged and skipped, so the coroutine that calls this method
			// keeps running.
			try
			{
				AIPawn aipawn = AIPawn.CreateBot(npcSpawnData, this.GameLevel);
				if (aipawn != null)
				{
					// Only a successfully created pawn is registered, with this queen passed
					// alongside it.
					this.GameLevel.GetSwitchCenter().NpcSpawnPointHost.InjectAiDivision(aipawn, this);
				}
			}
			catch (Exception)
			{
				UnityEngine.Debug.LogError(StringTable.ays(30176));
			}
		}

		private IEnumerator BorningChildNpc(Animation anim)
		{
			// Polls while the opening clip is still playing and below a normalized-time threshold,
			// and stops early if the queen dies.
			while (!this.Dead && anim.IsPlaying(StringTable.ays(28699)) && anim[StringTable.ays(28699)].normalizedTime < ConstantTable.nif(232762))
			{
				yield return new WaitForSeconds(ConstantTable.nif(232766));
			}
			anim[StringTable.ays(126115)].layer = ConstantTable.ayn(232774);
			anim.Play(StringTable.ays(126115));
			yield return new WaitForSeconds(ConstantTable.nif(232778));
			this.BossMoveToDataInit3();
			// Each poll while health stays above the first threshold sets Stat11 on the status.
			while (!this.Dead && this.Health >= this.MaxHealth * ConstantTable.nif(232786))
			{
				yield return new WaitForSeconds(ConstantTable.nif(232790));
				this.playerEntity.Status.SetBool(StatId.Stat11, ConstantTable.ayn(232798) != 0);
			}
			if (!this.Dead && this.spitCountLow > ConstantTable.ayn(232802))
			{
				this.BossMoveToDataInit2();
				anim.Play(StringTable.ays(126115));
				yield return new WaitForSeconds(ConstantTable.nif(232806));
				this.BornChildNpc(this.spitCountLow);
				yield return new WaitForSeconds(ConstantTable.nif(232814));
				this.BossMoveToDataInit3();
			}
			// Ends early if the queen dies; the spawn blocks below check Dead as well as the
			// spit count.
			while (!this.Dead && this.Health >= this.MaxHealth * ConstantTable.nif(232822))
			{
				yield return new WaitForSeconds(ConstantTable.nif(232826));
			}
			if (!this.Dead && this.spitCountHigh > ConstantTable.ayn(232834))
			{
				this.BossMoveToDataInit2();
				anim.Play(StringTable.ays(126115));
				yield return new WaitForSeconds(ConstantTable.nif(232838));
				this.BornChildNpc(this.spitCountHigh);
				this.BornChildNpc(this.spitCountHigh);
				yield return new WaitForSeconds(ConstantTable.nif(232846));
				this.BossMoveToDataInit3();
			}
		}

		protected int spitCountLow;

		protected int spitCountHigh;
	}
}
