using CSVData;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with FirstChargeNewBhvr.
    /// </summary>
    public sealed class FirstChargeWindow : BehaviourLocator<FirstChargeWindow, UISystem.FirstChargeNewBhvr>
    {
    }
}
