namespace UISystem
{
    /// <summary>
    /// The widgets of the TaskOverArenaView window's prefab.
    /// </summary>
    public class TaskOverArenaBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnConfirm
        }

        /// <summary>The rank held after the fight, and the won or lost sign of its record.</summary>
        public UILabel Rank;
        public UnityEngine.GameObject Win;
        public UnityEngine.GameObject Lose;
    }
}
