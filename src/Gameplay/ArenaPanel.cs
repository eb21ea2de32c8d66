using UISystem;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Locator for the arena screen; it keeps no state.
    /// </summary>
    public sealed class ArenaPanel : BehaviourLocator<ArenaPanel, ArenaBhvr>
    {
    }
}
