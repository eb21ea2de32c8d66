/*
 * Counts monster kills toward a limit read from the target row and reports the remaining count
 * through UICallBack, which OnStart binds to the task counter view when one exists. KillAINotify
 * is registered with the level's killing host and calls Succeed on the final kill. OnSucceed then
 * zeroes the counters, and OnFinish hides the counter view.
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
	public class KillTarget : BaseTarget
	{
		public delegate void UpdateKillNum(int curNum, int maxNum);

		public delegate void FinishTask();

		public delegate void GuideTarget(int targetId);

		private int m_startMessageId;

		private int m_countLimit;

		private int m_curCount;

		private int m_targetId;

		public KillTarget.UpdateKillNum UICallBack;

		public KillTarget.FinishTask FinishCallBack;

		public KillTarget.GuideTarget GuideCallBack;

		protected override void LoadStaticData(CSVTable targetT)
		{
			base.LoadStaticData(targetT);
			m_startMessageId = CastUtil.ParseInt(targetT[mTargetId]["target_start"], 0);
			m_countLimit = CastUtil.ParseInt(targetT[mTargetId]["target_condition"], 0);
		}

		protected override void OnStart()
		{
			if (m_startMessageId > 0)
			{
				GameMessage.ReceiveMessage(m_startMessageId, new object[0]);
				base.SetGoadText(m_startMessageId);
			}
			if (BehaviourLocator<TaskCounterView, TaskCounterBhvr>.GetInstance() != null)
			{
				// The counter callback receives the remaining count, not the kill count: with a
				// limit of 10 and 3 kills it is called with (7, 10).
				this.UICallBack = new KillTarget.UpdateKillNum(BehaviourLocator<TaskCounterView, TaskCounterBhvr>.GetInstance().ResetText);
				BehaviourLocator<TaskCounterView, TaskCounterBhvr>.GetInstance().OpenView(TaskCounterView.Type.KILLING, 0);
			}
			if (mGamePlay != null)
			{
				mGamePlay.GameLevel.KillingHost.RegistKillingEvent(new KillingHost.KillingEventNotify(KillAINotify));
			}
			m_curCount = 0;
			if (UICallBack != null)
			{
				UICallBack(m_countLimit - m_curCount, m_countLimit);
			}
			// GuideCallBack gets whatever id SetTargetId stored, so SetTargetId has to run before
			// OnStart for a set id to reach it.
			if (GuideCallBack != null)
			{
				GuideCallBack(m_targetId);
			}
		}

		public float GetProgess()
		{
			// Fraction done, e.g. 3 of 10 gives 0.3; after OnSucceed zeroes both fields this is
			// 0/0f, which is NaN.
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
		}

		protected override void OnSucceed()
		{
			// With both counts at 0, the first check in KillAINotify (0 >= 0) drops any later
			// kills.
			m_countLimit = 0;
			m_curCount = 0;
			UICallBack = null;
		}

		public bool KillAINotify(AttackerType attackerType, PawnBase attacker, PawnBase suffer, int WeaponTypeId, bool isHeadKilling)
		{
			if (m_curCount >= m_countLimit)
			{
				return true;
			}
			// Kills by AsSelfWeapon or AsMercenaryKilling, and victims that are not monster
			// AIPawns, leave the count unchanged.
			if (attackerType == AttackerType.AsSelfWeapon || attackerType == AttackerType.AsMercenaryKilling)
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
						// Marks the victim as the final AI before Succeed runs.
						aIPawn.IsLastAI = true;
						Succeed();
					}
				}
			}
			return true;
		}
	}
}
