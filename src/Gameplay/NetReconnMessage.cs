/*
 * Shows a dialog when the network drops and hands the player's answer back to the caller. Show
 * stores an ok callback, a cancel callback and their parameters; the reconnect button runs ok and
 * the go-to-login button runs cancel.
 */
using UnityEngine;

namespace Gameplay
{
    //网络中断时显示
    public sealed class NetReconnMessage : BehaviourLocator<NetReconnMessage,UISystem.NetReconnMessageBhvr>
    {
        public delegate void CallBack(object param);
        public CallBack OkCallBack;
        public CallBack CancelCallBack;
        private object[] callBackParams;

        /// <summary>
        /// Shows the dialog: OnReconnect answers with ok, OnGotoLogin with cancel, each given the params.
        /// </summary>
        public void Show(CallBack ok, CallBack cancel, params object[] param)
        {
            OkCallBack = ok;
            CancelCallBack = cancel;
            callBackParams = param;
            OpenWindow();
        }

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(UISystem.NetReconnMessageBhvr.GroupKey.OnGotoLogin, OnGotoLogin);
            GetBhvr().RegisterMessage(UISystem.NetReconnMessageBhvr.GroupKey.OnReconnect, OnReconnect);
        }

        private void OnGotoLogin()
        {
            Answer(CancelCallBack);
        }

        private void OnReconnect()
        {
            Answer(OkCallBack);
        }

        private void Answer(CallBack callBack)
        {
            // The window closes before the callback runs, so a callback that calls Show again
            // reopens the dialog with its new callbacks instead of having it closed by this
            // answer.
            CloseWindow();
            if (callBack != null)
            {
                // The whole params array is passed as the one object argument, not its first item.
                callBack(callBackParams);
            }
        }
    }
}
