using UnityEngine;


namespace Gameplay
{
    /// <summary>
    /// Window controller paired with HelpBhvr.
    /// </summary>
    public sealed class HelpWindow : BehaviourLocator<HelpWindow, UISystem.HelpBhvr>
    {
        public float scrollOffset = 0;
    }
}
