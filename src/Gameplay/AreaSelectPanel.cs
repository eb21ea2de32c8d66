using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Locator for the area select screen; it keeps no state.
    /// </summary>
    public sealed class AreaSelectPanel : BehaviourLocator<AreaSelectPanel, AreaSelectBhvr>
    {
    }
}
