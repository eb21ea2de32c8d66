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
    }
}
