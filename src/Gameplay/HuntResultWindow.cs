using CSVData;
using UISystem;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with HuntResultBhvr.
    /// </summary>
    public sealed class HuntResultWindow : BehaviourLocator<HuntResultWindow, UISystem.HuntResultBhvr>
    {
    }
}
