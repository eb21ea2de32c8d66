using UnityEngine;
using UISystem;

namespace Gameplay
{    
    /// <summary>
    /// A crosshair slot for the target.
    /// </summary>
    public sealed class CrosshairTarget : CrosshairSlotBase
    {
    }

    /// <summary>
    /// A crosshair slot for the reticle.
    /// </summary>
    public sealed class CrosshairReticle : CrosshairSlotBase
    {
    }

    public sealed class CrosshairPanel : BehaviourLocator<CrosshairPanel, UISystem.CrosshairBhvr>  
    {   
        public delegate void AimCallBack(); 
        
        /// <summary>
        /// mInitAimData is the starting aim data and is kept so aim can be reset to it. mAimData is
        /// the aim data in use.
        /// </summary>
        CrosshairSlotBase mInitAimData;
        CrosshairSlotBase mAimData;
        AimCallBack mCallBack;
        float mMoveSpeedRate;
        /// <summary>
        /// Starts off; it is read and written through IsNetMode.
        /// </summary>
        bool bNetMode = false;

        public bool IsNetMode
        {
            get { return bNetMode; }
            set { bNetMode = value; }
        }
    }
}
