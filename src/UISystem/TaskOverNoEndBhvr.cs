namespace UISystem
{
    /// <summary>
    /// The widgets of the TaskOverNoEndView window's prefab.
    /// </summary>
    public class TaskOverNoEndBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnConfirm
        }

        public UILabel Score;
        public UILabel Step;
        public UILabel GameCoin;
        public UILabel HighestScore;
    }
}
