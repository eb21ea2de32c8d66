namespace UISystem
{
    /// <summary>
    /// The widgets of the UISystemView window's prefab.
    /// </summary>
    public class UISystemBhvr : UIBehavior
    {
        public UIButton UsersCenterBtn;
    }
}
