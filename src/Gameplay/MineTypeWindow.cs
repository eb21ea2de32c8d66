using UnityEngine;
using UISystem;
namespace Gameplay
{
    /// <summary>
    /// Window with no state of its own.
    /// </summary>
    public sealed class MineTypeWindow : BehaviourLocator<MineTypeWindow, MineTypeBhvr>
    {

    }
}
