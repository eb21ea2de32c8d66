using UnityEngine;
using Engine;
using UnityEngine.Events;
using Engine.Utility;
using ZhuXian2;

namespace Gameplay
{
    /// <summary>
    /// Window controller for the fire button, paired with FireBtnBhvr.
    /// </summary>
    public sealed class FireBtnWindow : BehaviourLocator<FireBtnWindow, UISystem.FireBtnBhvr>
    {
        private bool isFiring = false;
    }
}
