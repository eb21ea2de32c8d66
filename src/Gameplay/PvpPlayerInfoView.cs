namespace Gameplay
{
    using UISystem;
    using UnityEngine;
    
    /// <summary>
    /// Locator for PvpPlayerInfoBhvr with no state of its own.
    /// </summary>
    public sealed class PvpPlayerInfoView : BehaviourLocator<PvpPlayerInfoView, PvpPlayerInfoBhvr>
    {
    }
}
