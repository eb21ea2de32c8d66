/*
 * Turns a randomly chosen set of BattleNPC hold points into one task. OnStart hides and disables
 * every BattleNPC in the scene, then activates targetNum of them and wires their finish, enter and
 * exit callbacks to this class. Entering one locks it as the current target and disables the
 * others, so only its timer can run. When it finishes, SetFinishTarget counts it, drops it from
 * the active list, re-enables the rest, and either completes the task or guides the player to the
 * remaining ones. LoadStaticData must run before OnStart, because targetNum sets how many NPCs are
 * chosen.
 */
using System;
using System.Collections.Generic;
using Gameplay;
using UISystem;
using UnityEngine;

namespace GamePlayTarget
{
    public class BattleTarget : BaseTarget
    {
        public delegate void FinishTask();
        public FinishTask FinishCallBack;

        public delegate void UpdateProgress(int curCnt,int maxCnt);
        public UpdateProgress UICallBack;

        public delegate void GuideTargetArray(Vector3[] currentPos);
        public GuideTargetArray GuideCallBack;

        private int m_targetCount;
        private int m_startMessageId;
        private int m_curCount;
        private int m_targetId;
        private BattleNPC[] m_battleNpcs;
        private List<BattleNPC> m_curBattleNpcs;
        private BattleNPC m_curTarget;

        protected override void LoadStaticData(CSVTable targetT)
        {
            base.LoadStaticData(targetT);
            m_startMessageId = CastUtil.ParseInt(targetT[this.mTargetId]["startMsgId"], 0);
            m_targetCount = CastUtil.ParseInt(targetT[this.mTargetId]["targetNum"], 0);
        }

        protected override void OnStart()
        {
            if( m_startMessageId>0 )
            {
                GameMessage.ReceiveMessage(m_startMessageId);
                SetGoadText(m_startMessageId);
            }
            m_curCount = 0;
            // Every BattleNPC starts hidden and disabled, so NPCs not picked below stay out of
            // play for the whole task.
            m_battleNpcs = UnityEngine.Object.FindObjectsOfType(typeof(BattleNPC)) as BattleNPC[];
            foreach(BattleNPC battleNpc in m_battleNpcs)
            {
                battleNpc.gameObject.SetActive(false);
                battleNpc.SetEnable(false);
            }

            m_curBattleNpcs = RandomUtil.RandomByCount<BattleNPC>(m_battleNpcs, m_targetCount);

            foreach( BattleNPC battleNpc in m_curBattleNpcs )
            {
                battleNpc.FinishCallBack = SetFinishTarget;
                battleNpc.gameObject.SetActive(true);
                battleNpc.SetEnable(true);
                battleNpc.EnterZoneCallBack = OnEnterTarget;
                battleNpc.ExitZoneCallBack = OnExitTarget;
                ShowGuide();
            }

            LoadResource();
        }
        protected override void OnFinish()
        {
            base.OnFinish();
            m_curCount = 0;
            m_targetCount = 0;
            if(FinishCallBack!=null)
            {
                FinishCallBack();
            }
            BehaviourLocator<TaskProgressbarView, TaskProgressbarBhvr>.GetInstance().CloseView();
        }

        public void SetFinishTarget(BattleNPC battleNpc)
        {
            ++m_curCount;
            if( UICallBack!=null )
            {
                UICallBack(m_curCount,m_targetCount);
            }

            GuideHelper.Instance().FinishTaskGuide(battleNpc.gameObject);
            // Clearing the lock lets the next zone entry choose a new target; the finished NPC is
            // removed before the others are re-enabled, so it is not switched back on.
            m_curTarget = null;
            m_curBattleNpcs.Remove(battleNpc);

            foreach( BattleNPC tmpBattleNpc in m_curBattleNpcs )
            {
                tmpBattleNpc.SetEnable(true);
            }

            // Completion compares the finished count with targetNum from the table. With targetNum
            // 3, the third finished NPC calls Succeed, while earlier ones show the next-target
            // text and guide.
            if( m_targetCount == m_curCount )
            {
                SetGoadText(StaticText.TextType.COMPLETE_TASK);
                Succeed();
            }
            else
            {
                SetGoadText(StaticText.TextType.FIND_NEXT_TARGET);
                ShowGuide();
            }
        }
        public void OnEnterTarget(BattleNPC battleNpc)
        {
            GuideHelper.Instance().ClearCurrentGuide();
            // While a target is locked the call changes nothing; the loop below disables every
            // other active NPC, so only the locked one keeps counting time.
            if( m_curTarget != null )
            {
                return;
            }
            m_curTarget = battleNpc;
            foreach( BattleNPC tmpBattleNpc in m_curBattleNpcs )
            {
                tmpBattleNpc.SetEnable(tmpBattleNpc==m_curTarget);
            }
            SetGoadText(StaticText.TextType.WAIT_A_MINUTE);
        }
        public void OnExitTarget(BattleNPC battleNpc)
        {
            if( m_curTarget != null )
            {
                // Leaving keeps the lock, and the others stay disabled; only the locked NPC's
                // guide marker is restored, so the player is pointed back to it.
                if( m_curTarget == battleNpc )
                {
                    GuideHelper.Instance().SetCurrentGuide( m_curTarget.gameObject,true);
                }
            }
            SetGoadText(StaticText.TextType.WAIT_A_MINUTE);
        }
        private void ShowGuide()
        {
            foreach( BattleNPC battleNpc in m_curBattleNpcs )
            {
                GuideHelper.Instance().SetCurrentGuide(battleNpc.gameObject,true);
            }
        }
        private void LoadResource()
        {
        }
    }
}
