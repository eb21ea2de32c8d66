/*
 * Counts down the seconds read from target_condition and calls Succeed at zero only if the local
 * player's pawn exists and is alive. A dead or missing pawn leaves the target unresolved here. The
 * timer view polls GetMainTimerValue.
 */
using UnityEngine;
using UISystem;
using GameBase;
using Gameplay;

namespace GamePlayTarget
{
	public class SurvivalTarget : BaseTarget
	{
		private int mStartMessageId;

		private float mTimeLimit;

		private float mMainTimer = 0f;

		private void SetMainTimer(float time)
		{
			this.mMainTimer = time;
		}

		protected override void LoadStaticData(CSVTable targetT)
		{
			base.LoadStaticData(targetT);
			this.mStartMessageId = CastUtil.ParseInt(targetT[this.mTargetId]["target_start"], 0);
			this.mTimeLimit = CastUtil.ParseFloat(targetT[this.mTargetId]["target_condition"], 0f);
		}

		protected override void OnStart()
		{
			if (this.mStartMessageId > 0)
			{
				GameMessage.ReceiveMessage(this.mStartMessageId, new object[0]);
				base.SetGoadText(this.mStartMessageId);
			}
			this.SetMainTimer(this.mTimeLimit);
			TaskTimerView instance = BehaviourLocator<TaskTimerView, TaskTimerBhvr>.GetInstance();
			if (instance != null)
			{
				instance.BeginCount(this.mTargetType, new TaskTimerView.GetCurTime(this.GetMainTimerValue));
			}
		}

		protected override void OnTick()
		{
			if (this.mMainTimer < 0f)
			{
				return;
			}
			float num = this.mMainTimer;
			this.mMainTimer -= Time.deltaTime;
			// Runs on every tick from the moment the timer reaches 5 s until the tick that crosses
			// 0, not just once. A limit of 0 skips it because the prior value is not above 0.
			if (num > 0f && this.mMainTimer <= 5f)
			{
				this.OnEffectTimer();
			}
			if (this.mMainTimer <= 0f)
			{
				// The extra 2 s pushes the timer below 0 so the guard at the top stops ticking,
				// even when a tick lands exactly on 0.
				this.mMainTimer -= 2f;
				this.OnMainTimer();
			}
		}

		protected override void OnFinish()
		{
			TaskTimerView instance = BehaviourLocator<TaskTimerView, TaskTimerBhvr>.GetInstance();
			if (instance != null)
			{
				instance.Hide();
			}
		}

		protected override void OnSucceed()
		{
		}

		private void OnMainTimer()
		{
			if (PlayerController.TheController == null || PlayerController.TheController.MyPawn == null)
			{
				return;
			}
			PawnBase myPawn = PlayerController.TheController.MyPawn;
			if (!myPawn.Dead)
			{
				this.Succeed();
			}
		}

		private void OnEffectTimer()
		{
			TaskTimerView instance = BehaviourLocator<TaskTimerView, TaskTimerBhvr>.GetInstance();
			if (instance != null)
			{
				instance.TimerColorChange();
			}
		}

		private float GetMainTimerValue()
		{
			return this.mMainTimer;
		}
	}
}
