namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpStateView window's prefab.
    /// </summary>
    public class PVPStateBhvr : UIBehavior
    {
    }
}
