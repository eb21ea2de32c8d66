namespace UISystem
{
    /// <summary>
    /// The widgets of the TaskOverMainMapView window's prefab.
    /// </summary>
    public class TaskOverMainMapBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnConfirm
        }

        /// <summary>The stars the outland holds now, the experience and the coins the level gave.</summary>
        public UILabel Stars;
        public UILabel Exp;
        public UILabel Coin;
    }
}
