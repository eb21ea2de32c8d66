namespace UISystem
{
    /// <summary>
    /// The widgets of the UnlimitGameCntView window's prefab.
    /// </summary>
    public class UnlimitGameCntBhvr : UIBehavior
    {
        public UILabel CountText;
    }
}
