namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpPropView window's prefab.
    /// </summary>
    public class PVPPropBhvr : UIBehavior
    {
    }
}
