using UnityEngine;
using Engine;
using UnityEngine.Events;
using Engine.Utility;


namespace Gameplay
{
    /// <summary>
    /// Window controller paired with HeadIconZuHeBhvr.
    /// </summary>
    public sealed class HeadIconComboWindow : BehaviourLocator<HeadIconComboWindow, UISystem.HeadIconZuHeBhvr>
    {
    }
}
