using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for the fire button, paired with FireBtnBhvr.
    /// </summary>
    public sealed class FireBtnWindow : BehaviourLocator<FireBtnWindow, UISystem.FireBtnBhvr>
    {
        private bool isFiring = false;

        /// <summary>The fire button now fires the turret: it stops any firing and shows the turret arrow.</summary>
        public void EnterTurretMode()
        {
            isFiring = false;
            UISystem.UITools.SetActive(GetBhvr().FireArrow, true);
        }

        /// <summary>The fire button fires the weapon again.</summary>
        public void ExitTurretMode()
        {
            isFiring = false;
            UISystem.UITools.SetActive(GetBhvr().FireArrow, false);
        }
    }
}
