namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpScrollView window's prefab.
    /// </summary>
    public class PVPScrollBhvr : UIBehavior
    {
    }
}
