namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpPlayerInfoView window's prefab.
    /// </summary>
    public class PvpPlayerInfoBhvr : UIBehavior
    {
    }
}
