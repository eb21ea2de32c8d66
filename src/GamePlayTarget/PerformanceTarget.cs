/*
 * Runs a scripted duel between two performers whose outcome is fixed in advance by the cached
 * PerformResult. OnStart creates the performers, with index 0 as the player side and 1 as the
 * enemy, and sets a countdown from their dpscore values. When the countdown ends, PerformOver
 * zeroes the loser's health and plays a last-shot effect. On a win the pose camera animation
 * plays, and its finish event calls OutlandSucceed; on a loss the movie view closes and a revive
 * is requested.
 */
using UnityEngine;
using LocalGame.Event;
using UISystem;
using GameBase;
using GameAI;
using Gameplay;

namespace GamePlayTarget
{
	public class PerformanceTarget : BaseTarget
	{
		private int mPoseAnimGroupId;

		private AIPerformer[] mPerformers;

		private bool mPerformResult;

		private float mPerformTime;

		private float mTimer;

		public bool IsOver;

		protected override void LoadStaticData(CSVTable targetT)
		{
			base.LoadStaticData(targetT);
			this.mPoseAnimGroupId = CastUtil.ParseInt(targetT[this.mTargetId]["target_start"], 0);
		}

		protected override void OnStart()
		{
			base.OnStart();
			GameFlow.GetEventCenter().Register<OnCameraAnimFinish>(new OnCameraAnimFinish(this.OnCameraAnimFinish));
			BehaviourLocator<MovieMode, MovieModeBhvr>.GetInstance().Show();
			Pawn pawn = Shortcut.GetMainChar() as Pawn;
			if (pawn != null)
			{
				pawn.SwitchNullWeapon();
			}
			if (this.mGamePlay != null)
			{
				this.mGamePlay.GameLevel.KillingHost.RegistKillingEvent(new KillingHost.KillingEventNotify(this.KillAINotify));
			}
			this.mPerformers = this.mGamePlay.CreatePerformers();
			// If either performer is missing, mTimer keeps its default of 0, so OnTick never
			// starts the countdown.
			if (this.mPerformers[0] == null)
			{
				UnityEngine.Debug.LogError("Can't find performer, please check it");
				return;
			}
			if (this.mPerformers[1] == null)
			{
				UnityEngine.Debug.LogError("Can't find boss, please check it");
				return;
			}
			this.mPerformResult = this.mGamePlay.GamePlayDBCache.PerformResult;
			int dpscore = this.GetPlayer().SpawnData.Data.dpscore;
			int dpscore2 = this.GetEnemy().SpawnData.Data.dpscore;
			// Every branch reduces to 1.5 × loser's dpscore / winner's dpscore, falling back to
			// 1.5 when the winner's score is 0; the comparison itself does not change the result.
			if (dpscore > dpscore2)
			{
				if (this.mPerformResult)
				{
					this.mPerformTime = ((dpscore == 0) ? 1.5f : (1.5f * dpscore2 / dpscore));
				}
				else
				{
					this.mPerformTime = ((dpscore2 == 0) ? 1.5f : (1.5f * dpscore / dpscore2));
				}
			}
			else if (!this.mPerformResult)
			{
				this.mPerformTime = ((dpscore2 == 0) ? 1.5f : (1.5f * dpscore / dpscore2));
			}
			else
			{
				this.mPerformTime = ((dpscore == 0) ? 1.5f : (1.5f * dpscore2 / dpscore));
			}
			// Clamped to 3–7 s: player 1000 vs enemy 4000 with a player win gives 6 s, while
			// player 2000 vs enemy 1000 gives 0.75, which becomes 3 s.
			this.mPerformTime = Mathf.Clamp(this.mPerformTime, 3f, 7f);
			this.mTimer = this.mPerformTime;
			this.IsOver = false;
		}

		protected override void OnFinish()
		{
			GameFlow.GetEventCenter().Unregister<OnCameraAnimFinish>(new OnCameraAnimFinish(this.OnCameraAnimFinish));
			BehaviourLocator<MovieMode, MovieModeBhvr>.GetInstance().Hide();
		}

		public bool KillAINotify(AttackerType attackerType, PawnBase attacker, PawnBase suffer, int WeaponTypeId, bool isHeadKilling)
		{
			// A death of either performer cuts off any running camera animation; the kill is not
			// otherwise handled here.
			if (suffer == this.GetPlayer())
			{
				this.mGamePlay.CameraController.StopCameraAnim();
				return true;
			}
			if (suffer == this.GetEnemy())
			{
				this.mGamePlay.CameraController.StopCameraAnim();
				return true;
			}
			return true;
		}

		protected override void OnTick()
		{
			if (this.mTimer <= 0f)
			{
				return;
			}
			this.mTimer -= Time.deltaTime;
			if (this.mTimer <= 0f)
			{
				// Parking the timer at -3 makes the guard above skip later ticks, so PerformOver
				// runs once.
				this.mTimer = -3f;
				this.PerformOver();
			}
		}

		private AIPerformer GetPlayer()
		{
			return this.mPerformers[0];
		}

		private AIPerformer GetEnemy()
		{
			return this.mPerformers[1];
		}

		private void PerformOver()
		{
			if (!this.mPerformResult)
			{
				this.GetPlayer().Health = 0;
				this.GetPlayer().SetPerformLastShot(new LastShotEffect.FinishEvent(this.PerformFail));
			}
			else
			{
				this.GetEnemy().Health = 0;
				this.GetEnemy().SetPerformLastShot(new LastShotEffect.FinishEvent(this.PerformSucceed));
			}
		}

		private void PerformSucceed()
		{
			this.IsOver = true;
			this.mGamePlay.CameraController.PlayCameraAnim(this.mPoseAnimGroupId, true);
			SimplePosPoint point = SimplePosPoint.GetPoint(SimplePosPoint.SimplePosPointType.PerformPose, 2);
			if (point != null)
			{
				// Navigation and gravity are switched off so the player stays at the pose point
				// while the outro animation plays.
				this.GetPlayer().PlayerEntity.CachedNav.enabled = false;
				this.GetPlayer().Position = point.transform.position;
				this.GetPlayer().PlayerEntity.MyData.IsGravity = false;
				this.GetPlayer().PlayAnim("OutGame");
			}
		}

		private void OnCameraAnimFinish(int group, bool isFinsh)
		{
			// Only the pose group read from target_start ends the outland with success; other
			// groups and the finish flag are ignored.
			if (group == this.mPoseAnimGroupId)
			{
				this.mGamePlay.OutlandSucceed();
			}
		}

		private void PerformFail()
		{
			this.IsOver = true;
			this.mGamePlay.CameraController.StopCameraAnim();
			BehaviourLocator<MovieMode, MovieModeBhvr>.GetInstance().Hide();
			this.mGamePlay.WaitRevive(RevivePanel.ReviveType.Normal, DieType.Normal);
		}
	}
}
