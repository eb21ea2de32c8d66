namespace UISystem
{
    /// <summary>
    /// The widgets of the WeaponLevelUpWindow window's prefab: the item before and after the
    /// level-up, each shown as the item tips show an equipment.
    /// </summary>
    public class WeaponLevelUpBhvr : UIBehavior
    {
        /// <summary>The window's button: close.</summary>
        public enum GroupKey
        {
            OnHide,
        }

        public EquipAttrNoModel SourceItem;
        public EquipAttrNoModel TargetItem;
    }
}
