namespace UISystem
{
    /// <summary>
    /// The widgets of the TrialBindView window's prefab: the name and password the guest account is
    /// bound to, the bind button and the close button.
    /// </summary>
    public class TrialBindBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnBind,
            OnClose
        }

        public UIInput AccountInput;
        public UIInput PasswordInput;
    }
}
