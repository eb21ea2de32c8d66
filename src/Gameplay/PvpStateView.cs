/*
 * Locator for PVPStateBhvr with no members of its own.
 */
namespace Gameplay
{
    using UISystem;
    
    public sealed class PvpStateView : BehaviourLocator<PvpStateView, PVPStateBhvr>
    {
    }
}
