using UISystem;
using UnityEngine;
using GameFramework;
using GameNet;

namespace Gameplay
{
    /// <summary>
    /// Locator for the arena screen; it keeps no state.
    /// </summary>
    public sealed class ArenaPanel : BehaviourLocator<ArenaPanel, ArenaBhvr>
    {
    }
}
