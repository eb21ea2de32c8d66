using CSVData;
using UISystem;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for equipment enhancement, paired with EquipEnhanceBhvr.
    /// </summary>
    public sealed class EquipEnhanceWindow : BehaviourLocator<EquipEnhanceWindow, EquipEnhanceBhvr>
    {
        private EquipEnhanceLvlUpCtrl lvlUpCtrl;
        private EquipItem selectedItem;

        /// <summary>The equipment being enhanced.</summary>
        public EquipItem CurrItem
        {
            get { return selectedItem; }
        }

        /// <summary>Opens the enhance window on the equipment.</summary>
        public void BeginEnhanceWithEquip(EquipItem item)
        {
            selectedItem = item;
            OpenWindow();
        }

        /// <summary>Opens the enhance window on the equipment, as BeginEnhanceWithEquip does (null: none chosen yet).</summary>
        public void jue(EquipItem item)
        {
            BeginEnhanceWithEquip(item);
        }

        /// <summary>Whether the equipment is newly got (not yet looked at).</summary>
        public bool HasNewEquip(EquipItem item)
        {
            return item.IsNewItem();
        }
    }
}
