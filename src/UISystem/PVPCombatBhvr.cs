namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpCombatView window's prefab.
    /// </summary>
    public class PVPCombatBhvr : UIBehavior
    {
    }
}
