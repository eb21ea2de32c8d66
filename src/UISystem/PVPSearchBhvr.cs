namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpSearchView window's prefab.
    /// </summary>
    public class PVPSearchBhvr : UIBehavior
    {
        public UILabel SearchText;
    }
}
