namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpRadarView window's prefab.
    /// </summary>
    public class PVPRadarBhvr : UIBehavior
    {
    }
}
