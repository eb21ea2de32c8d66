using UnityEngine;
using UISystem;

namespace Gameplay
{
    public sealed class BagPanel : BehaviourLocator<BagPanel, UISystem.BagBhvr>
    {
        /// <summary>
        /// Guide steps for the bag. ELimit is the count of steps and also the value meaning no
        /// step.
        /// </summary>
        public enum GuideType
        {
            ELevelUp,
            EEquip,
            EClose,
            EReform,
            ELimit
        }

        /// <summary>
        /// Starts at ELimit, the value meaning no guide step is active.
        /// </summary>
        public int guideLimit = (int)GuideType.ELimit;
        public int ItemCount;
        bool mIsGuiding = false;
        bool mIsGuideType;
    }
}
