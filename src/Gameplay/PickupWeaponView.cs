namespace Gameplay
{
    using NetGame.Player;
    using NetGame.Weapon.Projectile;
    using UISystem;
    using UnityEngine;
    
    /// <summary>
    /// Pickup prompt tied to one NetWeaponDrop at a time.
    /// </summary>
    public sealed class PickupWeaponView : BehaviourLocator<PickupWeaponView, PickupWeaponBhvr>
    {
        private NetWeaponDrop weaponDrop;

        /// <summary>Whether a drop is listed.</summary>
        public bool HasWeaponDrops()
        {
            return weaponDrop != null;
        }

        /// <summary>Lists the drop the player stands on and opens the pick-up button.</summary>
        public void AddWeaponDrop(NetWeaponDrop drop)
        {
            weaponDrop = drop;
            OpenWindow();
        }

        /// <summary>Takes the drop off the list and closes the button, if it is the one listed.</summary>
        public void RemoveWeaponDrop(NetWeaponDrop drop)
        {
            if (weaponDrop == drop)
            {
                weaponDrop = null;
                CloseWindow();
            }
        }
    }
}
