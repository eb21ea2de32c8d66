/*
 * Tracks a kill-the-boss objective in which kills of one NPC type are counted up to a goal against
 * a countdown. Settings come from the target table row in LoadStaticData. OnStart may override
 * them and subscribes KillAINotify to the level's killing host. Reaching the goal calls Succeed.
 * OnTick drains m_curTime and, on timeout, fails or asks for a revive, and OnRevive restarts the
 * clock.
 */
using UnityEngine;
using CSVData;
using LocalGame.Event;
using UISystem;
using GameBase;
using GameAI;
using Gameplay;

namespace GamePlayTarget
{
	public class KillBossTarget : BaseTarget
	{
		private int m_startMessageId;
		private int m_bossTypeId;
		private int m_limitTime;
		private int m_bossNum;
		private bool m_TimeOutFail;
		private float m_curTime;
		private int m_curCnt;
		private NPCTemplateData m_targetData;
		private bool gameOver;
		private bool showTaskTimer;

		public KillBossTarget()
		{
			showTaskTimer = true;
		}

		protected override void LoadStaticData(CSVTable targetT)
		{
			base.LoadStaticData(targetT);
			m_startMessageId = CastUtil.ParseInt(targetT[mTargetId]["target_start"], 0);
			m_bossTypeId = CastUtil.ParseInt(targetT[mTargetId]["target_condition"], 0);
			m_limitTime = CastUtil.ParseInt(targetT[mTargetId]["time_limit"], 0);
			m_bossNum = CastUtil.ParseInt(targetT[mTargetId]["goal"], 0);
			// When fail_condition is 1, running out of time fails the target outright; any other
			// value sends the timeout to WaitRevive instead.
			m_TimeOutFail = CastUtil.ParseInt(targetT[mTargetId]["fail_condition"], 0) == 1;
			m_targetData = NPCTemplate.Instance.GetNpcById(m_bossTypeId);
			if (m_targetData == null)
			{
				UnityEngine.Debug.LogError("NPC id not found: " + m_bossTypeId);
			}
		}

		protected override void OnStart()
		{
			base.OnStart();
			if (mGamePlay.OutlandInfo.mode == ModeType.PerformanceCompare)
			{
				// PerformanceCompare ignores the table values: the boss type is drawn per round
				// and spawn group, with a fixed 180 s limit, 3 kills and no timer view.
				m_bossTypeId = NpcStepUnlimitedModeCsv.Instance.RandomBossByRound(mGamePlay.RoundCounter, mGamePlay.GameLevel.NpcSpawnPointHost.RandomGroupId);
				m_limitTime = 180;
				m_bossNum = 3;
				showTaskTimer = false;
			}
			m_curTime = m_limitTime;
			// Looked up again because the mode branch above may have replaced the boss type.
			m_targetData = NPCTemplate.Instance.GetNpcById(m_bossTypeId);
			if (m_startMessageId > 0)
			{
				if (mGamePlay.OutlandInfo.mode == ModeType.PerformanceCompare)
				{
					string text = string.Empty;
					if (mGamePlay.GamePlayDBCache.RankingConfig != null)
					{
						text = mGamePlay.GamePlayDBCache.RankingConfig.Name;
					}
					GameMessage.ReceiveMessage(m_startMessageId, new object[]
					{
						text
					});
				}
				else
				{
					GameMessage.ReceiveMessage(m_startMessageId, new object[]
					{
						m_targetData.NpcName
					});
				}
				SetGoadText(StaticText.TextType.Start);
			}
			if (showTaskTimer)
			{
				// A time_limit of -1 makes m_curTime -1, which skips the timer view here and the
				// countdown in OnTick.
				if (GetCurTime() != -1f)
				{
					BehaviourLocator<TaskTimerView, TaskTimerBhvr>.GetInstance().BeginCount(GamePlayTargetType.KillBossSameTime, new TaskTimerView.GetCurTime(GetCurTime));
				}
			}
			if (mGamePlay != null)
			{
				mGamePlay.GameLevel.KillingHost.RegistKillingEvent(new KillingHost.KillingEventNotify(KillAINotify));
			}
			GameFlow.GetEventCenter().Trigger<OnKillBossTargetStart>(m_bossTypeId);
		}

		public bool KillAINotify(AttackerType attackerType, PawnBase attacker, PawnBase suffer, int WeaponTypeId, bool isHeadKilling)
		{
			// Kills after the goal are ignored, as are kills credited to AsSelfWeapon or
			// AsNpcKilling; only an AIPawn whose NpcId matches the boss type is counted.
			if (m_curCnt >= m_bossNum)
			{
				return true;
			}
			if (attackerType == AttackerType.AsSelfWeapon || attackerType == AttackerType.AsNpcKilling)
			{
				return true;
			}
			if (suffer is AIPawn)
			{
				AIPawn aIPawn = suffer as AIPawn;
				if (aIPawn.NpcId != m_bossTypeId)
				{
					return true;
				}
				m_curCnt++;
				if (m_curCnt == m_bossNum)
				{
					// Zeroed so the timer view, which polls GetCurTime, reads 0 once the goal is
					// met.
					m_curTime = 0f;
					Succeed();
				}
			}
			return true;
		}

		protected override void OnRevive(bool revived)
		{
			if (revived)
			{
				m_curTime = m_limitTime;
				if (showTaskTimer)
				{
					BehaviourLocator<TaskTimerView, TaskTimerBhvr>.GetInstance().BeginCount(GamePlayTargetType.KillBossLimitTime, new TaskTimerView.GetCurTime(GetCurTime));
				}
				PlayerPawnBase mainChar = Shortcut.GetMainChar();
				if (mainChar != null)
				{
					mainChar.GameTargetRespawn();
				}
				// Clears the latch so OnTick can react to the next timeout.
				gameOver = false;
			}
			else
			{
				Fail();
			}
		}

		protected override void OnPlayerRevived()
		{
			m_curTime = m_limitTime;
			if (showTaskTimer)
			{
				BehaviourLocator<TaskTimerView, TaskTimerBhvr>.GetInstance().BeginCount(GamePlayTargetType.KillBossLimitTime, new TaskTimerView.GetCurTime(GetCurTime));
			}
		}

		public float GetCurTime()
		{
			return this.m_curTime;
		}

		public string GetTargetName()
		{
			return this.m_targetData.NpcName;
		}

		public int GetTargetId()
		{
			return m_targetData.NpcTypeId;
		}

		protected override void OnTick()
		{
			if (m_curTime == -1f)
			{
				return;
			}
			m_curTime -= Time.deltaTime;
			// gameOver latches the timeout so it fires once per countdown. With a 180 s limit, the
			// first tick after 180 s of frame time triggers it, and later ticks skip it until
			// OnRevive clears the latch.
			if (m_curTime <= 0f && !gameOver)
			{
				gameOver = true;
				if (!m_TimeOutFail)
				{
					WaitRevive(DieType.Normal);
				}
				else
				{
					Fail();
				}
			}
		}
	}
}
