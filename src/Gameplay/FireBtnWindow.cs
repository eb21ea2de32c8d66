using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for the fire button, paired with FireBtnBhvr.
    /// </summary>
    public sealed class FireBtnWindow : BehaviourLocator<FireBtnWindow, UISystem.FireBtnBhvr>
    {
        private bool isFiring = false;

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(UISystem.FireBtnBhvr.GroupKey.OnBtnPress, OnBtnPress);
            GetBhvr().RegisterMessage(UISystem.FireBtnBhvr.GroupKey.OnBtnRelease, OnBtnRelease);
        }

        /// <summary>Pressing the button fires the player's weapon until the button is released.</summary>
        private void OnBtnPress()
        {
            isFiring = true;
            SetInputFiring();
        }

        private void OnBtnRelease()
        {
            isFiring = false;
            SetInputFiring();
        }

        /// <summary>Hands the button's state to the player's weapon, as the fire guide's button does.</summary>
        private void SetInputFiring()
        {
            GameBase.Weapon weapon = GameFlow.GetMyPlayer().Weapon as GameBase.Weapon;
            if (weapon != null)
            {
                weapon.IsInputFiring = isFiring;
            }
        }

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
