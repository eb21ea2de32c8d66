namespace UISystem
{
    /// <summary>
    /// The widgets of the SelectPropsPanel window's prefab.
    /// </summary>
    public class SelectPropsBhvr : UIBehavior
    {
        /// <summary>Close, a prop of the list (its index), and begin the level.</summary>
        public enum GroupKey
        {
            HideBtn,
            OnPropClick,
            BeginBtn,
        }

        public UILabel OutlandName;
        /// <summary>The names of the props put in the three slots.</summary>
        public UILabel[] SlotNames = new UILabel[3];
    }
}
