using UnityEngine;
using UISystem;

namespace Gameplay
{
    /// <summary>
    /// Locator for the trumpet purchase screen; it keeps no state.
    /// </summary>
    public sealed class BuyTrumpePanel : BehaviourLocator<BuyTrumpePanel, BuyTrumpeBhvr>
    {
    }
}
