/*
 * Shows a maintenance notice with a given text and answers its two buttons. Hide closes the
 * notice. The update-info button opens the maintenance board window through that window's locator
 * instance and leaves this notice open.
 */
using Gameplay;
using UnityEngine;
using System.Collections.Generic;

namespace Gameplay
{
    ///维护通知界面场景帧处理
    public sealed class MaintenanceMsg : BehaviourLocator<MaintenanceMsg, MaintenanceMsgBhvr>
    {
        //维护公告列表数据
        private List<MaintainBoardItem> boardItems = new List<MaintainBoardItem>();

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(MaintenanceMsgBhvr.GroupKey.OnHide, CloseWindow);
            GetBhvr().RegisterMessage(MaintenanceMsgBhvr.GroupKey.OnUpdateInfoClick, OnUpdateInfoClick);
        }

        /// <summary>Opens the message with its text.</summary>
        public void ShowMsg(string text)
        {
            OpenWindow();
            // The text is filled after OpenWindow, so it is written into the label of the opened
            // window.
            UISystem.UITools.FillLabel(GetBhvr().Text, text);
        }

        /// <summary>The update-info button opens the maintenance board.</summary>
        private void OnUpdateInfoClick()
        {
            BehaviourLocator<MaintenanceBoard, MaintenanceBoardBhvr>.GetInstance().OpenWindow();
        }
    }
}
