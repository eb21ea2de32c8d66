using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Locator for the airship attack message screen; it keeps no state of its own.
    /// </summary>
    public sealed class AirShipAttackMessagePanel : BehaviourLocator<AirShipAttackMessagePanel, UISystem.AirShipAttackMessageBhvr>
    {
    }
}
