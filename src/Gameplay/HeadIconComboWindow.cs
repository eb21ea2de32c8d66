using UnityEngine;


namespace Gameplay
{
    /// <summary>
    /// Window controller paired with HeadIconZuHeBhvr.
    /// </summary>
    public sealed class HeadIconComboWindow : BehaviourLocator<HeadIconComboWindow, UISystem.HeadIconZuHeBhvr>
    {
    }
}
