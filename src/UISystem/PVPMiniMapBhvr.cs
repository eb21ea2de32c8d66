namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpMiniMapView window's prefab.
    /// </summary>
    public class PVPMiniMapBhvr : UIBehavior
    {
    }
}
