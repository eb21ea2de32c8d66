/*
 * Runs a cargo-delivery task. OnStart hides every CarriageItemNpc, activates a random set of
 * distinct ones, wires their pickup callbacks, and wires the TargetNpc's put-down callback to this
 * class. Picking up an item removes it from the active list and guides the player to the
 * TargetNpc. Each put-down raises the delivered count and either succeeds once it equals targetNum
 * or guides the player back to the remaining items. A task counter view shows how many items are
 * left to deliver, and the training flag from the table only changes the guide texts.
 */
using System.Collections.Generic;
using Gameplay;
using UISystem;
using UnityEngine;

namespace GamePlayTarget
{
    public class CarriageTarget : BaseTarget
    {
        private int m_carriageRandomRange;

        private int m_carriageNum;
        private int m_curCarriageNum;

        private int m_startMessageId;

        private bool m_isTraining;
        public bool IsTraining
        {
            get { return m_isTraining; }
        }

        private CarriageItemNpc[] m_carriageItems;
        private List<CarriageItemNpc> m_curCarriageItems;

        private TargetNpc targetNpc;
        private int m_curTargetId;

        public delegate void FinishTask();
        public FinishTask FinishCallBack;
        protected override void LoadStaticData(CSVTable targetT)
        {
            base.LoadStaticData(targetT);
            m_startMessageId = CastUtil.ParseInt(targetT[this.mTargetId]["startMsgId"], 0);
            m_carriageNum = CastUtil.ParseInt(targetT[this.mTargetId]["targetNum"], 0);
            m_carriageRandomRange = CastUtil.ParseInt(targetT[this.mTargetId]["randomScope"], 0);
            m_isTraining = CastUtil.ParseInt(targetT[this.mTargetId]["training"], 0) == 1;
        }

        protected override void OnStart()
        {
            if (m_startMessageId > 0)
            {
                GameMessage.ReceiveMessage(m_startMessageId);
            }

            m_carriageItems = UnityEngine.Object.FindObjectsOfType(typeof(CarriageItemNpc)) as CarriageItemNpc[];
            // The scene must contain a TargetNpc, since the found object is used at once.
            targetNpc = UnityEngine.Object.FindObjectOfType(typeof(TargetNpc)) as TargetNpc;
            targetNpc.PutDownCallBack = PutDownTarget;
            m_curCarriageItems = new List<CarriageItemNpc>();

            foreach(CarriageItemNpc cargoTmp in m_carriageItems)
            {
                cargoTmp.gameObject.SetActive(false);
            }
            int minRandomRange = 0;
            List<int> valTmp = new List<int>();
            // Capping the count at the number of items keeps the draw loop below from running
            // forever. The loop redraws any index already chosen, so with 5 items and targetNum 3
            // it ends with 3 distinct indices in the range 0–4.
            int maxCount = Mathf.Min(m_carriageNum,m_carriageItems.Length);
            while (minRandomRange < maxCount)
            {
                int val = UnityEngine.Random.Range(0,m_carriageItems.Length);
                if (valTmp.Contains(val))
                {
                    continue; // 去重
                }
                valTmp.Add(val);
                ++minRandomRange;
            }

            foreach( int index in valTmp )
            {
                m_curCarriageItems.Add(m_carriageItems[index]);
                m_carriageItems[index].gameObject.SetActive(true);
            }

            foreach (CarriageItemNpc cargoTmp in m_curCarriageItems)
            {
                cargoTmp.PickUpCallBack = PickUpTarget;
            }

            // 更新界面数据
            BehaviourLocator<TaskCounterView, TaskCounterBhvr>.GetInstance().OpenView(TaskCounterView.Type.TRANSPORT,m_carriageNum);

            ShowGuide(true);
        }

        public void PickUpTarget(CarriageItemNpc param)
        {
            // Guides are finished while the picked item is still in the list, so its marker is
            // cleared with the others before the item is removed.
            ShowGuide(false);
            m_curCarriageItems.Remove(param);
            GuideHelper.Instance().SetCurrentGuide(targetNpc.gameObject,true);
            SetGoadText(m_isTraining ? StaticText.TextType.PICK_UP_CARRIAGE_TRAINNING : StaticText.TextType.RETURN_CARRIAGE);
            // The delivered count only rises in PutDownTarget, so the counter here shows the same
            // remaining number as before the pickup, for example 3 of 3 until the first item is
            // put down.
            BehaviourLocator<TaskCounterView, TaskCounterBhvr>.GetInstance().OpenView(TaskCounterView.Type.TRANSPORT,m_carriageNum-m_curCarriageNum);
        }

        public void PutDownTarget(TargetNpc param)
        {
            ++m_curCarriageNum;
            // With targetNum 3, the third put-down clears the guide, closes the counter and
            // succeeds; the earlier ones show the counter at 2 and then 1.
            if( m_curCarriageNum == m_carriageNum)
            {
                GuideHelper.Instance().ClearCurrentGuide();
                BehaviourLocator<TaskCounterView, TaskCounterBhvr>.GetInstance().CloseView();
                Succeed();
            }
            else
            {
                GuideHelper.Instance().FinishTaskGuide(param.gameObject);
                ShowGuide(true);
                BehaviourLocator<TaskCounterView, TaskCounterBhvr>.GetInstance().OpenView(TaskCounterView.Type.TRANSPORT,m_carriageNum-m_curCarriageNum);
            }
        }
        
        private void ShowGuide(bool param)
        {
            if( param )
            {
                SetGoadText(m_isTraining ? StaticText.TextType.DELIVERY_TRAINNING_TARGET : StaticText.TextType.DELIVERY_TARGET);
            }
            foreach( CarriageItemNpc cargoTmp in m_curCarriageItems )
            {
                if(param)
                {
                    // Only items that are still active get a guide marker; picked items have
                    // already been removed from m_curCarriageItems.
                    if(cargoTmp.gameObject.activeInHierarchy)
                    {
                        GuideHelper.Instance().SetCurrentGuide(cargoTmp.gameObject,true);
                    }
                }
                else
                {
                    GuideHelper.Instance().FinishTaskGuide(cargoTmp.gameObject);
                }
            }
        }
        public delegate void UpdateCarriageNum(int curNum,int maxNum);
        public delegate void GuideTargetArray(Vector3[] currentPos);
    }
}
