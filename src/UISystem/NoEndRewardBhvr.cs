namespace UISystem
{
    /// <summary>
    /// The widgets of the NoEndRewardWindow window's prefab.
    /// </summary>
    public class NoEndRewardBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnConfirm
        }

        public UILabel GameCoin;
        public ResultItem Item;
    }
}
