using UnityEngine;
using UISystem;
namespace Gameplay
{
    public sealed class OtherInfo : BehaviourLocator<OtherInfo, OtherInfoBhvr>
    {
        //当前跟随目标ID
        private uint followTargetId = 0;
    }
}
