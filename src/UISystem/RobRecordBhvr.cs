namespace UISystem
{
    /// <summary>
    /// The widgets of the RobRecordPanel window's prefab.
    /// </summary>
    public class RobRecordBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnHide,
            /// <summary>A record tab, with its place (0 attack, 1 defence).</summary>
            OnSelectTab
        }

        public UIToggle[] RecordCheckbox;

        /// <summary>The records of the selected tab, one PVPLootRecordItem row each.</summary>
        public EndlessList RecordList;
    }
}
