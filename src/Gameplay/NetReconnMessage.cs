using UnityEngine;

namespace Gameplay
{
    //网络中断时显示
    public sealed class NetReconnMessage : BehaviourLocator<NetReconnMessage,UISystem.NetReconnMessageBhvr>
    {
        /// <summary>
        /// Both callbacks may be null. Their parameters are kept in callBackParams.
        /// </summary>
        public delegate void CallBack(object param);
        public CallBack OkCallBack;
        public CallBack CancelCallBack;
        private object[] callBackParams;
    }
}
