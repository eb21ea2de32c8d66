namespace UISystem
{
    /// <summary>
    /// The widgets of the PickupWeaponView window's prefab.
    /// </summary>
    public class PickupWeaponBhvr : UIBehavior
    {
    }
}
