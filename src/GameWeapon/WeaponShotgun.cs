namespace GameWeapon
{
    /// <summary>
    /// A shotgun; its fire mode comes from its item type as for every Weapon.
    /// </summary>
    public class WeaponShotgun : GameBase.Weapon
    {
    }
}
