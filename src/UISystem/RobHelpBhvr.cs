namespace UISystem
{
    /// <summary>
    /// The widgets of the RobHelpPanel window's prefab.
    /// </summary>
    public class RobHelpBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnHide,
            /// <summary>Asks for help to defend the airship out now.</summary>
            OnAskHelp
        }

        public UILabel HelpCount;

        /// <summary>The helpers' rows are made from HelpItemPrefab under HelperGrid.</summary>
        public UIGrid HelperGrid;
        public RobHelpItem HelpItemPrefab;
    }
}
