/*
 * Runs a defend-the-zone objective: the player must survive a countdown while each AI pawn
 * reaching the DefenceZone body costs the zone one point. OnStart finds the scene's zone, refills
 * it, subscribes to its body and guard entries, and starts the timer and HP bar. OnTick counts
 * down, and OnMainTimer succeeds if the player's pawn is alive. Emptying the zone calls
 * WaitRevive, and OnRevive then either refills the zone or fails; OnFinish unsubscribes and closes
 * both views.
 */
using System;
using Gameplay;
using UnityEngine;
using UISystem;

namespace GamePlayTarget
{
	public class DefenceTarget : BaseTarget
	{
		private const int ZoneHpMinusPerAi = -1;

		private int mStartMessageId;

		private int mGuardMessageId;

		private float mTimeLimit;

		private DefenceZone mDefenceZone;

		/// <summary>
		/// Counts down in seconds. Once it drops below zero it stays there, which stops OnTick from
		/// firing OnMainTimer again.
		/// </summary>
		private float mMainTimer = 0f;

		protected override void LoadStaticData(CSVTable targetT)
		{
			base.LoadStaticData(targetT);
			this.mStartMessageId = CastUtil.ParseInt(targetT[this.mTargetId][104], 0);
			this.mTimeLimit = CastUtil.ParseFloat(targetT[this.mTargetId][109], 0f);
			this.mGuardMessageId = CastUtil.ParseInt(targetT[this.mTargetId][113], 0);
		}

		protected override void OnStart()
		{
			this.mDefenceZone = (UnityEngine.Object.FindObjectOfType(typeof(DefenceZone)) as DefenceZone);
			if (this.mDefenceZone != null)
			{
				this.mDefenceZone.FullHp();
				this.mDefenceZone.Register(new DefenceZone.AIEnterDefenceZoneNotify(this.OnAIEnterBodyZone), new DefenceZone.AIEnterDefenceZoneNotify(this.OnAIEnterGuardZone));
				this.mDefenceZone.SetBaitActive(false);
			}
			if (this.mStartMessageId > 0)
			{
				GameMessage.ReceiveMessage(this.mStartMessageId, new object[0]);
				base.SetGoadText(this.mStartMessageId);
			}
			// A limit of 0 expires on the first tick; a negative limit never starts the countdown.
			this.SetMainTimer(this.mTimeLimit);
			TaskTimerView taskTimerView = BehaviourLocator<TaskTimerView, TaskTimerBhvr>.GetInstance();
			if (taskTimerView != null)
			{
				taskTimerView.BeginCount(this.mTargetType, new TaskTimerView.GetCurTime(this.GetMainTimerValue));
			}
			TaskProgressbarView taskProgressbarView = BehaviourLocator<TaskProgressbarView, TaskProgressbarBhvr>.GetInstance();
			if (taskProgressbarView != null)
			{
				taskProgressbarView.ShowProgressbar(TaskProgressbarBhvr.Type.ZONE_HP_DESC, new TaskProgressbarView.GetProgress(this.GetZoneHpPercent), 0f);
			}
		}

		protected override void OnTick()
		{
			if (this.mMainTimer >= 0f)
			{
				this.mMainTimer -= Time.deltaTime;
				if (this.mMainTimer <= 0f)
				{
					// Pushing a further second below zero keeps the >= 0 guard false on later
					// ticks, so OnMainTimer runs once; e.g. 0.01 left with a 0.02 s frame gives
					// -0.01, then -1.01.
					this.mMainTimer -= 1f;
					this.OnMainTimer();
				}
			}
		}

		protected override void OnFinish()
		{
			if (this.mDefenceZone != null)
			{
				this.mDefenceZone.Unregister(new DefenceZone.AIEnterDefenceZoneNotify(this.OnAIEnterBodyZone), new DefenceZone.AIEnterDefenceZoneNotify(this.OnAIEnterGuardZone));
				this.mDefenceZone.SetBaitActive(false);
			}
			TaskTimerView taskTimerView = BehaviourLocator<TaskTimerView, TaskTimerBhvr>.GetInstance();
			if (taskTimerView != null)
			{
				taskTimerView.FinishProgress();
			}
			TaskProgressbarView taskProgressbarView = BehaviourLocator<TaskProgressbarView, TaskProgressbarBhvr>.GetInstance();
			if (taskProgressbarView != null)
			{
				taskProgressbarView.FinishProgress();
			}
		}

		protected override void OnSucceed()
		{
		}

		protected override void OnFail()
		{
		}

		protected override void OnRevive(bool revived)
		{
			if (!revived)
			{
				this.Fail();
			}
			else if (this.mDefenceZone != null)
			{
				this.mDefenceZone.FullHp();
			}
		}

		private void SetMainTimer(float time)
		{
			this.mMainTimer = time;
		}

		private void OnMainTimer()
		{
			// With no controller or pawn at expiry the target neither succeeds nor retries, since
			// the timer is already below zero.
			if (GameBase.PlayerController.TheController == null || GameBase.PlayerController.TheController.MyPawn == null)
			{
				return;
			}
			GameBase.PawnBase myPawn = GameBase.PlayerController.TheController.MyPawn;
			if (!myPawn.Dead)
			{
				this.Succeed();
			}
		}

		private float GetMainTimerValue()
		{
			return this.mMainTimer;
		}

		private float GetZoneHpPercent()
		{
			if (this.mDefenceZone == null)
			{
				return 1f;
			}
			return this.mDefenceZone.HpPercent;
		}

		private void OnAIEnterBodyZone(GameAI.AIPawn ai)
		{
			GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnMonsterEnterDefenceZone>(new object[0]);
			// The entering AI is removed by the system before the zone loses its point.
			ai.KilledBySystem(AttackerType.DefenceTgt);
			if (this.mDefenceZone != null)
			{
				this.mDefenceZone.AddHp(-1);
				// Exact zero comparison: the revive wait begins only when AddHp brings the zone
				// fully to empty.
				if (this.mDefenceZone.HpPercent == 0f)
				{
					this.OnDefenceZoneDead();
				}
			}
		}

		private void OnAIEnterGuardZone(GameAI.AIPawn ai)
		{
			if (this.mGuardMessageId < 0)
			{
				return;
			}
			GameMessage.ReceiveMessage(this.mGuardMessageId, new object[0]);
		}

		private void OnDefenceZoneDead()
		{
			base.WaitRevive(GameBase.DieType.NORMAL);
		}
	}
}
