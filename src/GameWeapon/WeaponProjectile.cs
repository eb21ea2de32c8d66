using GameBase;
using GameVehicle;
using Gameplay;
using LocalGame.Weapon.Projectile;

namespace GameWeapon
{
    /// <summary>
    /// A vehicle's launcher: one automatic fire mode on its item, a full clip, and a rocket
    /// (RocketRPG) launched along the view on each shot.
    /// </summary>
    public class WeaponProjectile : VehicleWeapon
    {
        /// <summary>
        /// Sets the launcher up from its item (ItemWeaponTemplate must be set first).
        /// </summary>
        public override void LoadConfig()
        {
            base.LoadConfig();
            FireModeList[0] = gameObject.AddComponent<AutoFireMode>();
            FireModeList[0].Init(this, 0, ItemWeapon);
            FireModeList[0].PreApplyConfig();
            PrimaryAmmo = SecureInt.Create(ItemWeapon.CartridgeCapacity);
            IsEnableFire = true;
        }

        public override void PlayFire(bool isLoop, int mode)
        {
            base.PlayFire(isLoop, mode);
            RocketRPG.Launch(this);
        }
    }
}
