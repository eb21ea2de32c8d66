namespace UISystem
{
    /// <summary>
    /// The widgets of the RobPanel window's prefab.
    /// </summary>
    public class RobBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnHide,
            /// <summary>Sends out an airship (chooses how in MineTypeWindow).</summary>
            OnSendShip,
            /// <summary>Takes the reward of the finished airship.</summary>
            OnCollect,
            /// <summary>Looks for an airship to attack.</summary>
            OnSearch,
            OnRecords,
            OnHelp
        }

        /// <summary>The airship out now, and the seconds it still needs.</summary>
        public UILabel ShipName;
        public UILabel RestTime;
        public UILabel HelpCount;
    }
}
