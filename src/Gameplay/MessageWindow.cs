using UnityEngine;
using UISystem;
namespace Gameplay
{
    /// <summary>
    /// 新式消息弹出框界面帧
    /// </summary>
    public sealed class MessageWindow : BehaviourLocator<MessageWindow,MessageBhvr>
    {
    }
}
