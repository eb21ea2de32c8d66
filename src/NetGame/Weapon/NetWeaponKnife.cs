namespace NetGame.Weapon
{
    /// <summary>
    /// A melee weapon. Its fire logic comes from its item type as for every NetWeapon; it uses
    /// no ammo because it has no magazine.
    /// </summary>
    public class NetWeaponKnife : NetWeapon
    {
    }
}
