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

        /// <summary>
        /// Answers the tip's buttons: close; go to the item's enhance window (equipment) or the
        /// bag; show the item on the new-item window; jump to the shop tab that sells its kind.
        /// </summary>
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            ItemInfoTipsBhvr tips = GetBhvr();
            tips.RegisterMessage(ItemInfoTipsBhvr.GroupKey.OnHide, CloseWindow);
            tips.RegisterMessage(ItemInfoTipsBhvr.GroupKey.OnGotoClick, OnGotoClick);
            tips.RegisterMessage(ItemInfoTipsBhvr.GroupKey.OnShowWindow, OnShowWindow);
            tips.RegisterMessage(ItemInfoTipsBhvr.GroupKey.OnJumpShop, OnJumpShop);
        }

        /// <summary>Shows the block of the item's class (weapon, armour or material); a weapon's or an armour's is filled from the item.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            ItemInfoTipsBhvr tips = GetBhvr();
            if (tips == null || equipItem == null || equipItem.ItemBase == null)
            {
                return;
            }
            UITools.SetActive(tips.EquipCtrl.gameObject, equipItem.ItemBase.IsWeapon());
            UITools.SetActive(tips.ArmorCtrl.gameObject, equipItem.ItemBase.IsArmor());
            UITools.SetActive(tips.PropCtrl.gameObject, !equipItem.ItemBase.IsWeapon() && !equipItem.ItemBase.IsArmor());
            if (equipItem.ItemBase.IsWeapon())
            {
                tips.EquipCtrl.SetData(equipItem);
            }
            else if (equipItem.ItemBase.IsArmor())
            {
                tips.ArmorCtrl.SetData(equipItem);
            }
        }

        private void OnGotoClick()
        {
            CloseWindow();
            EquipItem owned = equipItem == null ? null : GameContext<EquipStore>.instance.GetItem(equipItem.Ulid);
            if (owned != null && (owned.ItemBase.IsWeapon() || owned.ItemBase.IsArmor()))
            {
                UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
                BehaviourLocator<EquipEnhanceWindow, EquipEnhanceBhvr>.GetInstance().BeginEnhanceWithEquip(owned);
            }
            else
            {
                JumpWindowUtil.JumpToWindow(EJumpWindow.EJump_EquipEnhance, 0);
            }
        }

        private void OnShowWindow()
        {
            if (equipItem != null)
            {
                CloseWindow();
                BehaviourLocator<NewWeapon, NewWeaponBhvr>.GetInstance().ShowEquip(equipItem.ItemTypeId, null);
            }
        }

        /// <summary>Mercenaries on the mercenary tab, images on the image tab, the rest on arms.</summary>
        private void OnJumpShop()
        {
            EJumpShop tab = EJumpShop.EJump_ShopFirearmes;
            if (equipItem != null && EquipmentItem.IsMercenary(equipItem.Ulid))
            {
                tab = EJumpShop.EJump_ShopMercenary;
            }
            else if (equipItem != null && equipItem.ItemBase != null && equipItem.ItemBase.order == (uint)EEquipOrder.E_EquipOrder_Image)
            {
                tab = EJumpShop.EJump_ShopImage;
            }
            CloseWindow();
            JumpWindowUtil.JumpToWindow(EJumpWindow.EJump_Shop, (uint)tab);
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
