using UnityEngine;
using UISystem;
using System.Runtime.CompilerServices;
namespace Gameplay
{
    //本玩家信息
    public sealed class MySelfInfo : BehaviourLocator<MySelfInfo, MySelfInfoBhvr>
    {
        /// <summary>
        /// Text shown for the local player. Empty until set.
        /// </summary>
        private string infoText = "";
    }
}
