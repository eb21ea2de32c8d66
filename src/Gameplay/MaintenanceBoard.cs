/*
 * Ties the maintenance board window to its Bhvr: once the Bhvr is attached, the Bhvr's hide
 * message closes the window.
 */
using Gameplay;
using UnityEngine;
using System.Collections.Generic;

namespace Gameplay
{
    ///维护公告场景帧处理
    public sealed class MaintenanceBoard : BehaviourLocator<MaintenanceBoard, MaintenanceBoardBhvr>
    {
        //维护公告列表数据
        private List<MaintainBoardItem> boardItems = new List<MaintainBoardItem>();

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(MaintenanceBoardBhvr.GroupKey.OnHide, CloseWindow);
        }
    }
}
