using UnityEngine;
using UISystem;

namespace Gameplay
{
    /// <summary>
    /// Locator for the arena records screen; it keeps no state.
    /// </summary>
    public sealed class ArenaRecordsPanel : BehaviourLocator<ArenaRecordsPanel, ArenaRecordsBhvr>  
    {

    }
}
