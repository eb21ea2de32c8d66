/*
 * Runs a fuel-delivery task in which the player picks up FuelNpc items and brings them to the
 * single EngineNpc, whose capacity comes from targetNum. OnStart wires the engine's add-fuel and
 * success callbacks and every fuel item's pickup callback to this class, then opens a progress bar
 * that polls the engine's GetProgress. A pickup moves the guide from the fuel items to the engine.
 * Each delivery below capacity goes through AddFuelFinish, and the engine's success callback goes
 * through FinishCallBack, which ends the task. Both paths raise m_CarryFinishedCount and broadcast
 * it in an OnCarriageFuelCountChange event.
 */
using System;
using Gameplay;
using UnityEngine;
using UISystem;

namespace GamePlayTarget
{
    public class CarriageFuelTarget : BaseTarget
    {
        private int m_startMessageId;
        private int m_maxEngineCapacity;

        private EngineNpc m_engineNpc;
        private FuelNpc[] m_fuelNpcArray;

        private int m_curPickUpCount;

        public delegate void GuideTargetArray(Vector3[] currentPos);
        public GuideTargetArray GuideCallBack;

        private TaskProgressbarView m_taskProgressbar;
        private int m_CarryFinishedCount;

        protected override void LoadStaticData(CSVTable targetT)
        {
            base.LoadStaticData(targetT);
            m_startMessageId = CastUtil.ParseInt(targetT[this.mTargetId]["startMsgId"], 0);
            m_maxEngineCapacity = CastUtil.ParseInt(targetT[this.mTargetId]["targetNum"], 0);
        }

        protected override void OnStart()
        {
            base.OnStart();

            if (m_startMessageId > 0)
            {
                GameMessage.ReceiveMessage(m_startMessageId);
            }

            // The scene must contain an EngineNpc, since the found object is used immediately.
            m_engineNpc = UnityEngine.Object.FindObjectOfType(typeof(EngineNpc)) as EngineNpc;
            m_engineNpc.SetMaxCapacity(m_maxEngineCapacity);
            m_engineNpc.FinishAddFuelCallBack = AddFuelFinish;
            m_engineNpc.SuccessCallBack = this.FinishCallBack;

            m_fuelNpcArray = UnityEngine.Object.FindObjectsOfType(typeof(FuelNpc)) as FuelNpc[];
            m_curPickUpCount = 0;
            foreach (FuelNpc fuelNpc in m_fuelNpcArray)
            {
                fuelNpc.PickUpCallBack = PickUpTarget;
            }

            LoadResource();


            m_taskProgressbar = BehaviourLocator<TaskProgressbarView, TaskProgressbarBhvr>.GetInstance();
            if ( m_taskProgressbar != null)
            {
                m_taskProgressbar.ShowProgressbar(TaskProgressbarBhvr.Type.FUEL_STOCK, m_engineNpc.GetProgress, 3);
            }

            ShowGuide(true);
        }

        private void reActiveFuel()
        {
            foreach (FuelNpc fuelNpc in m_fuelNpcArray)
            {
                fuelNpc.gameObject.SetActive(true);
            }
        }

        public void PickUpTarget(FuelNpc param)
        {
            if( GuideCallBack != null )
            {
                GuideCallBack(new Vector3[] { param.transform.position });
            }
            ShowGuide(false);
            GuideHelper.Instance().SetCurrentGuide(m_engineNpc.gameObject, true);
            SetGoadText(StaticText.TextType.STOCK_FUEL);

            ++m_curPickUpCount;
        }

        public void AddFuelFinish(EngineNpc param)
        {
            ++m_CarryFinishedCount;
            // The fuel supply is refilled only once every item has been picked up. With three
            // FuelNpc objects, the delivery after the third pickup reactivates all three and
            // resets the pickup count.
            if (m_curPickUpCount == m_fuelNpcArray.Length)
            {
                reActiveFuel();
                m_curPickUpCount = 0;
            }

            if (m_taskProgressbar != null)
            {
                m_taskProgressbar.ShowProgressbar(TaskProgressbarBhvr.Type.FUEL_STOCK, m_engineNpc.GetProgress, 3);
            }

            // The engine's guide marker is finished before ShowGuide(true) points the player back
            // to the fuel items still active in the scene.
            GuideHelper.Instance().FinishTaskGuide(param.gameObject);
            ShowGuide(true);

            GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnCarriageFuelCountChange>(m_CarryFinishedCount, false);
        }

        public void FinishCallBack(EngineNpc param)
        {
            // The delivery that fills the engine is counted here as well, so the broadcast total
            // includes it.
            ++m_CarryFinishedCount;

            GuideHelper.Instance().ClearCurrentGuide();

            TaskProgressbarView taskProgressbar = BehaviourLocator<TaskProgressbarView, TaskProgressbarBhvr>.GetInstance();
            if (taskProgressbar != null)
            {
                taskProgressbar.CloseView();
            }

            GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnCarriageFuelCountChange>(m_CarryFinishedCount, false);
            Succeed();
        }

        private void LoadResource()
        {

        }

        public void ShowGuide(bool param)
        {
            if (param)
            {
                SetGoadText(StaticText.TextType.PICK_UP_FUEL);
            }

            // With true, only active fuel objects get a guide marker; with false, every fuel
            // object's marker is finished, whether active or not.
            foreach (var fuelObj in m_fuelNpcArray)
            {
                if (param)
                {
                    if (fuelObj.gameObject.activeInHierarchy)
                    {
                        GuideHelper.Instance().SetCurrentGuide(fuelObj.gameObject, true);
                    }
                }
                else
                {
                    GuideHelper.Instance().FinishTaskGuide(fuelObj.gameObject);
                }
            }
        }
    }
}
