using UnityEngine;
using GameFramework;
using GameNet;
using unitytest;
using UnityEngine.UI;
using ClientService;
using UISystem;
using GameData;

namespace Gameplay
{
    /// <summary>
    /// Locator for the trumpet purchase screen; it keeps no state.
    /// </summary>
    public sealed class BuyTrumpePanel : BehaviourLocator<BuyTrumpePanel, BuyTrumpeBhvr>
    {
    }
}
