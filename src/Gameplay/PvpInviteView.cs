namespace Gameplay
{
    using UISystem;
    using UnityEngine;
    
    /// <summary>
    /// Locator for PvpInviteBhvr with no state of its own.
    /// </summary>
    public sealed class PvpInviteView : BehaviourLocator<PvpInviteView, PvpInviteBhvr>
    {
    }
}
