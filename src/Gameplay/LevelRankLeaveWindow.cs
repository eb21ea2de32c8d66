using UnityEngine;
using BaseData;
using UISystem;
using UnityEngine.SceneManagement;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with LevelRankLeaveMsgBhvr.
    /// </summary>
    public sealed class LevelRankLeaveWindow : BehaviourLocator<LevelRankLeaveWindow, LevelRankLeaveMsgBhvr>
    {
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(LevelRankLeaveMsgBhvr.GroupKey.OnSubmitLeaveMsg, OnSubmitLeaveMsg);
            GetBhvr().RegisterMessage(LevelRankLeaveMsgBhvr.GroupKey.OnHide, CloseWindow);
        }

        /// <summary>Opens with an empty message.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            if (GetBhvr() != null)
            {
                GetBhvr().MessageInput.value = string.Empty;
            }
        }

        /// <summary>Leaves the message written on the character's rank row, unless it is empty.</summary>
        private void OnSubmitLeaveMsg()
        {
            string message = GetBhvr().MessageInput.value;
            if (string.IsNullOrEmpty(message) || message.Trim().Length == 0)
            {
                BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_MsgCantBeNull));
                return;
            }
            ChatRequester.LeaveRankMessage(message);
        }

        /// <summary>
        /// The answer to the message left (Page the error code, 0 when left): a refusal is shown,
        /// a message left is confirmed and the window closes.
        /// </summary>
        public void OnLeft(PlayerRankPagePacket packet)
        {
            if (packet.Page != (ushort)EErrorCode.E_ECode_Succeed)
            {
                ServerMessageHandler.HandleMessage((EErrorCode)packet.Page);
                return;
            }
            BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_MessageSuccessfully));
            CloseWindow();
        }
    }
}
