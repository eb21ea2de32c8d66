namespace GameWeapon
{
    /// <summary>
    /// A melee weapon; its fire mode comes from its item type as for every Weapon.
    /// </summary>
    public class WeaponKnife : GameBase.Weapon
    {
    }
}
