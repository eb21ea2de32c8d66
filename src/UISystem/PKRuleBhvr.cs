namespace UISystem
{
    /// <summary>
    /// The widgets of the PKRuleWindow window's prefab.
    /// </summary>
    public class PKRuleBhvr : UIBehavior
    {
        public UIToggle[] Toggle;
    }
}
