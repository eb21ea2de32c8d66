namespace GameWeapon
{
    /// <summary>
    /// A weapon that puts out a gadget (LittleUtility) instead of shooting; the gadget out now is
    /// kept here.
    /// </summary>
    public class WeaponGadget : GameBase.Weapon
    {
        public LittleUtility Gadget;
    }
}
