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
    }
}
