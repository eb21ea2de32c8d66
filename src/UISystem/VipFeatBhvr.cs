namespace UISystem
{
    /// <summary>
    /// The widgets of the VipFeatView window's prefab.
    /// </summary>
    public class VipFeatBhvr : UIBehavior
    {
        /// <summary>One VipFeatureDescItem row per VIP level.</summary>
        public EndlessList EndlessList;
    }
}
