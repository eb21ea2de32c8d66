using UnityEngine;

namespace Gameplay
{    
    /// <summary>
    /// Locator for the quit confirmation screen; it keeps no state.
    /// </summary>
    public sealed class ConfirmQuitPanel : BehaviourLocator<ConfirmQuitPanel, UISystem.ConfirmQuitBhvr>  
    {

    }
}
