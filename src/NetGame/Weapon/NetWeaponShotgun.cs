using NetGame.Weapon.WeapFire;

namespace NetGame.Weapon
{
    /// <summary>
    /// A shotgun: its normal fire logic sends PropertyStatic.BulletCount pellets per shot.
    /// </summary>
    public class NetWeaponShotgun : NetWeapon
    {
        public override void CreateWeaponFire()
        {
            FireMode[(int)EFireMode.MODE_NORMAL] = new NetWeapFireShotgun();
            FireMode[(int)EFireMode.MODE_NORMAL].Initialize(this, EFireMode.MODE_NORMAL);
        }
    }
}
