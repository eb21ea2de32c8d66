using UnityEngine;
using UISystem;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with ItemInfoTipsBhvr.
    /// </summary>
    public sealed class ItemInfoTipsWindow : BehaviourLocator<ItemInfoTipsWindow, ItemInfoTipsBhvr>
    {
        private EquipItem equipItem;

        /// <summary>Opens the tip for the item.</summary>
        public void ItemInfo(EquipItem item)
        {
            equipItem = item;
            OpenWindow();
        }

        /// <summary>Opens the tip for the item, as ItemInfo does.</summary>
        public void OpenEquipmentInfo(EquipItem item)
        {
            ItemInfo(item);
        }

        /// <summary>Opens the tip for the item, as ItemInfo does.</summary>
        public void CreateItemInfoTip(EquipItem item)
        {
            ItemInfo(item);
        }

        /// <summary>Opens the tip for the item, as ItemInfo does.</summary>
        public void ShowTooltip(EquipItem item)
        {
            ItemInfo(item);
        }

        /// <summary>Closes the tip when it is open on the same item, else opens it for the item.</summary>
        public void ToggleItemInfoTips(EquipItem item)
        {
            if (isActive && equipItem == item)
            {
                CloseWindow();
            }
            else
            {
                ItemInfo(item);
            }
        }
    }
}
