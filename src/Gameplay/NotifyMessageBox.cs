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

        /// <summary>The Time.time at which the message on screen goes away.</summary>
        private float hideTime;

        /// <summary>
        /// Queues a message; it shows at once when none is up, else after the ones before it, each
        /// for the Bhvr's ShowTime seconds.
        /// </summary>
        public void AddMessageBox(string msg)
        {
            pendingMessages.Add(msg);
            if (!isActive)
            {
                ShowNext();
            }
        }

        /// <summary>Takes down the message whose time is up and shows the next one.</summary>
        public override void Tick()
        {
            base.Tick();
            if (isActive && Time.time >= hideTime)
            {
                CloseWindow();
                if (pendingMessages.Count > 0)
                {
                    ShowNext();
                }
            }
        }

        /// <summary>Messages still waiting are dropped when the player goes back to login.</summary>
        public override void ClearDataForLogin()
        {
            pendingMessages.Clear();
        }

        private void ShowNext()
        {
            string msg = pendingMessages[0];
            pendingMessages.RemoveAt(0);
            UISystem.NotifyMessageBoxBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                UISystem.UITools.FillLabel(bhvr.MessageText, msg);
                hideTime = Time.time + bhvr.ShowTime;
            }
            OpenWindow();
        }
    }
}
