using UnityEngine;
using System.Collections.Generic;

namespace Gameplay
{
    /// <summary>
    /// 系统提示弹出框界面帧处理
    /// </summary>
    public sealed class NotifyMessageBox : BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>
    {
        //准备显示的消息提示文本内容数据集
        private List<string> pendingMessages = new List<string>();
    }
}
