namespace Gameplay
{
    using UISystem;
    using UnityEngine;
    
    /// <summary>
    /// Prop button flags. hasProp, isUsing and isCoolingDown are kept separately.
    /// </summary>
    public sealed class PvpPropView : BehaviourLocator<PvpPropView, PVPPropBhvr>
    {
        private bool hasProp;
        private bool isUsing;
        private bool isCoolingDown;
    }
}
