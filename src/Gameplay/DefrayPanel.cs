
namespace Gameplay
{
    /// <summary>
    /// Locator for the payment screen; it keeps no state.
    /// </summary>
    public sealed class DefrayPanel : BehaviourLocator<DefrayPanel, UISystem.DefrayBhvr>
    {

    }
}
