using UnityEngine;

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
