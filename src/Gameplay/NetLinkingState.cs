/*
 * Holds a network-linking window whose one field is the time the window opened.
 */
using UnityEngine;

namespace Gameplay
{
    public sealed class NetLinkingState : BehaviourLocator<NetLinkingState,UISystem.NetLinkingStateBhvr>
    {
        //窗口打开时间
        private float openTime;
    }
}
