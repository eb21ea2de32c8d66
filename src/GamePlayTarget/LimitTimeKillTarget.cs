/*
 * Counts monster kills toward a limit within a time window measured with
 * Time.realtimeSinceStartup. OnStart records the start time, shows the counter and timer views and
 * subscribes KillAINotify to the killing host; the timer view polls getRestTime. OnTick watches
 * for the remaining time to reach zero and then either requests a revive or fails. OnRevive
 * restarts the full window from the current moment, and OnFinish hides both views and resets the
 * state.
 */
using System;
using UnityEngine;
using LocalGame.Event;
using UISystem;
using GameBase;
using GameAI;
using Gameplay;

namespace GamePlayTarget
{
	public class LimitTimeKillTarget : BaseTarget
	{
		public delegate void UpdateKillNum(int curNum, int maxNum);

		public delegate void FinishTask();

		public delegate void GuideTarget(int targetId);

		private int m_startMessageId;

		private int m_countLimit;

		private int m_timeLimit;

		private int m_curCount;

		private float m_startTime;

		private int m_targetId;

		private bool m_gameStart;

		private TaskTimerView m_timerWin;

		private bool m_timeOutDie;

		public LimitTimeKillTarget.UpdateKillNum UICallBack;

		public LimitTimeKillTarget.FinishTask FinishCallBack;

		public LimitTimeKillTarget.GuideTarget GuideCallBack;

		public LimitTimeKillTarget()
		{
			m_timeOutDie = false;
		}

		protected override void LoadStaticData(CSVTable targetT)
		{
			base.LoadStaticData(targetT);
			m_startMessageId = CastUtil.ParseInt(targetT[mTargetId]["target_start"], 0);
			m_countLimit = CastUtil.ParseInt(targetT[mTargetId]["target_condition"], 0);
			m_timeLimit = CastUtil.ParseInt(targetT[mTargetId]["time_limit"], 0);
			// A goal value of 1 sends a timeout to the revive flow instead of failing.
			m_timeOutDie = (CastUtil.ParseInt(targetT[mTargetId]["goal"], 0) == 1);
		}

		public float getRestTime()
		{
			// Remaining time is the limit minus the elapsed time, clamped at 0: with a 60 s limit
			// started at 100 s, it is 30 at 130 s and 0 from 160 s on. realtimeSinceStartup keeps
			// advancing while Time.timeScale is 0.
			float num = m_timeLimit - Time.realtimeSinceStartup + m_startTime;
			if (num < 0f)
			{
				num = 0f;
			}
			return num;
		}

		protected override void OnStart()
		{
			if (m_startMessageId > 0)
			{
				GameMessage.ReceiveMessage(m_startMessageId, new object[0]);
				base.SetGoadText(m_startMessageId);
			}
			m_curCount = 0;
			// m_gameStart arms the single timeout check in OnTick.
			m_startTime = Time.realtimeSinceStartup;
			m_gameStart = true;
			if (BehaviourLocator<TaskCounterView, TaskCounterBhvr>.GetInstance() != null)
			{
				this.UICallBack = new LimitTimeKillTarget.UpdateKillNum(BehaviourLocator<TaskCounterView, TaskCounterBhvr>.GetInstance().ResetText);
				BehaviourLocator<TaskCounterView, TaskCounterBhvr>.GetInstance().OpenView(TaskCounterView.Type.KILLING, 0);
			}
			m_timerWin = BehaviourLocator<TaskTimerView, TaskTimerBhvr>.GetInstance();
			if (m_timerWin != null)
			{
				m_timerWin.BeginCount(mTargetType, new TaskTimerView.GetCurTime(getRestTime));
			}
			if (mGamePlay != null)
			{
				mGamePlay.GameLevel.KillingHost.RegistKillingEvent(new KillingHost.KillingEventNotify(KillAINotify));
			}
			if (UICallBack != null)
			{
				UICallBack(m_countLimit - m_curCount, m_countLimit);
			}
			if (GuideCallBack != null)
			{
				GuideCallBack(m_targetId);
			}
		}

		public float GetProgess()
		{
			return m_curCount / (float)m_countLimit;
		}

		public void SetTargetId(int id)
		{
			m_targetId = id;
		}

		protected override void OnFinish()
		{
			if (FinishCallBack != null)
			{
				FinishCallBack();
			}
			BehaviourLocator<TaskCounterView, TaskCounterBhvr>.GetInstance().Hide();
			// Uses the timer view cached in OnStart rather than looking it up again.
			m_timerWin.Hide();
			m_countLimit = 0;
			m_curCount = 0;
			m_startTime = 0f;
			UICallBack = null;
			m_gameStart = false;
		}

		public bool KillAINotify(AttackerType attackerType, PawnBase attacker, PawnBase suffer, int WeaponTypeId, bool isHeadKilling)
		{
			if (m_curCount >= m_countLimit)
			{
				return true;
			}
			// Unlike KillTarget, only AsSelfWeapon kills are excluded here, so mercenary kills
			// count.
			if (attackerType == AttackerType.AsSelfWeapon)
			{
				return true;
			}
			if (suffer is AIPawn)
			{
				AIPawn aIPawn = suffer as AIPawn;
				if (AITypeTools.IsMonster(aIPawn.AIType))
				{
					m_curCount++;
					if (UICallBack != null)
					{
						UICallBack(m_countLimit - m_curCount, m_countLimit);
					}
					if (m_curCount == m_countLimit)
					{
						aIPawn.IsLastAI = true;
						Succeed();
					}
				}
			}
			return true;
		}

		protected override void OnTick()
		{
			base.OnTick();
			// getRestTime stays at 0 after expiry, so clearing m_gameStart is what keeps the
			// timeout from firing on every tick.
			if (m_gameStart && this.getRestTime() <= 0f)
			{
				m_gameStart = false;
				if (this.m_timeOutDie)
				{
					base.mGamePlay.WaitRevive(RevivePanel.ReviveType.Normal, DieType.Normal);
				}
				else
				{
					this.Fail();
				}
			}
		}

		protected override void OnRevive(bool revived)
		{
			if (revived)
			{
				this.m_gameStart = true;
				// Resetting the start time gives the revived player the full limit again.
				this.m_startTime = Time.realtimeSinceStartup;
				this.m_timerWin.BeginCount(this.mTargetType, new TaskTimerView.GetCurTime(this.getRestTime));
				PlayerPawnBase mainChar = Shortcut.GetMainChar();
				if (mainChar != null)
				{
					mainChar.GameTargetRespawn();
				}
			}
			else
			{
				this.Fail();
			}
		}
	}
}
