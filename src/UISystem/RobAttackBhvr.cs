namespace UISystem
{
    /// <summary>
    /// The widgets of the RobAttackPanel window's prefab.
    /// </summary>
    public class RobAttackBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnHide,
            OnAttack,
            /// <summary>Looks for another airship.</summary>
            OnChange
        }

        /// <summary>The airship found: its owner, ship, power and the reward it carries.</summary>
        public UILabel EnemyName;
        public UILabel ShipName;
        public UILabel EnemyPower;
        public UILabel AwardCount;
    }
}
