namespace UISystem
{
    /// <summary>
    /// The widgets of the PKRuleWindow window's prefab.
    /// </summary>
    public class PKRuleBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnClose,
            OnToggle
        }

        public UIToggle[] Toggle;

        /// <summary>The text of the rule whose toggle is on.</summary>
        public UILabel RuleText;
    }
}
