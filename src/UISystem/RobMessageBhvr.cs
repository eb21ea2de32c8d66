namespace UISystem
{
    /// <summary>
    /// The widgets of the RobMessagePanel window's prefab.
    /// </summary>
    public class RobMessageBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnHide
        }
    }
}
