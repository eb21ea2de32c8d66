namespace UISystem
{
    /// <summary>
    /// The widgets of the WeaponLevelUpWindow window's prefab.
    /// </summary>
    public class WeaponLevelUpBhvr : UIBehavior
    {
    }
}
