using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for firing guidance, paired with FireGuidBhvr.
    /// </summary>
    public sealed class FireGuideWindow : BehaviourLocator<FireGuideWindow, UISystem.FireGuidBhvr>
    {
        public bool isGuideShown = false;
        private GuideType guideType = GuideType.ShootFire;

        public enum GuideType
        {
            ShootFire,			//射击
            GrenadeFire,		//手雷
            /// <summary>
            /// Count is the number of guide kinds rather than a real kind, so new kinds must be
            /// placed before it.
            /// </summary>
            Count
        }
    }
}
