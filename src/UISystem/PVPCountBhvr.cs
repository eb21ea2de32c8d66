namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpCountView window's prefab.
    /// </summary>
    public class PVPCountBhvr : UIBehavior
    {
        public UILabel TargetText;
    }
}
