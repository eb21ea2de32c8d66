namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpComboKillView window's prefab.
    /// </summary>
    public class PVPComboKillBhvr : UIBehavior
    {
    }
}
