using UnityEngine;
using UISystem;
namespace Gameplay
{
    public sealed class OtherInfo : BehaviourLocator<OtherInfo, OtherInfoBhvr>
    {
        //当前跟随目标ID
        private uint followTargetId = 0;

        /// <summary>Opens the window on the player's information.</summary>
        public void LookupInfoWindows(uint cid)
        {
            followTargetId = cid;
            OpenWindow();
        }

        /// <summary>Opens the window on the player's information, as LookupInfoWindows does.</summary>
        public void kmd(uint cid)
        {
            LookupInfoWindows(cid);
        }

        /// <summary>Opens the window on the player's information, as LookupInfoWindows does.</summary>
        public void ShowPlayerInfo(uint cid)
        {
            LookupInfoWindows(cid);
        }
    }
}
