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

        /// <summary>
        /// Answers star-up, component upgrade, close, compare, level-up and info; the level-up
        /// control of the window's card panel is made here.
        /// </summary>
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            EquipEnhanceBhvr enhance = GetBhvr();
            lvlUpCtrl = new EquipEnhanceLvlUpCtrl(enhance);
            enhance.RegisterMessage(EquipEnhanceBhvr.GroupKey.OnStarUpClick, OnStarUpClick);
            enhance.RegisterMessage(EquipEnhanceBhvr.GroupKey.OnCompUpClick, () => BehaviourLocator<EquipCompUpPanel, EquipCompUpBhvr>.GetInstance().Show(selectedItem));
            enhance.RegisterMessage(EquipEnhanceBhvr.GroupKey.OnHide, () => { lvlUpCtrl.OnHide(); CloseWindow(); });
            enhance.RegisterMessage(EquipEnhanceBhvr.GroupKey.OnCompareWeapon, OnCompareWeapon);
            enhance.RegisterMessage(EquipEnhanceBhvr.GroupKey.OnLevelUpButton, () => BehaviourLocator<EquipLevelUpWindow, EquipLevelUpBhvr>.GetInstance().Show(selectedItem));
            enhance.RegisterMessage(EquipEnhanceBhvr.GroupKey.OnClickInfo, () => BehaviourLocator<ItemInfoTipsWindow, ItemInfoTipsBhvr>.GetInstance().ItemInfo(selectedItem));
        }

        public override void OpenWindow()
        {
            base.OpenWindow();
            Refresh();
        }

        public override void Tick()
        {
            base.Tick();
            if (lvlUpCtrl != null && isActive)
            {
                lvlUpCtrl.Tick();
            }
        }

        /// <summary>
        /// Shows the equipment again from the character's items (a star-up gives it a new ULid, so
        /// it is found again by its table id; none chosen: the main weapon): level, star pieces,
        /// components, grade, model and the level-up panel.
        /// </summary>
        public void Refresh()
        {
            EquipEnhanceBhvr enhance = GetBhvr();
            EquipStore store = GameContext<EquipStore>.instance;
            if (enhance == null || store == null || !isActive)
            {
                return;
            }
            selectedItem = selectedItem == null ? store.GetItemByPos(EEquipPos.EEP_WEAPON)
                : store.GetItem(selectedItem.Ulid) ?? store.FindItemByTypeId(selectedItem.ItemTypeId) ?? selectedItem;
            if (selectedItem == null)
            {
                return;
            }
            selectedItem.newItem = false;
            UITools.FillLabel(enhance.LevelLabel, selectedItem.GetLv() + "/" + selectedItem.EquipMaxLevel());
            UITools.FillSprite(enhance.WeaponGrade, selectedItem.ItemBase.GetGradeSprite());
            UITools.FillLabel(enhance.EquipInfo, selectedItem.ItemBase.GetDesc());
            UITools.FillLabel(enhance.StarProgres, selectedItem.Count);
            UITools.SetActive(enhance.LevelUpRedTip, selectedItem.IsEnhanceTip());
            UITools.SetActive(enhance.StarUpRedTip, EquipStarUpCsv.Instance.GetEquipStarUpData(selectedItem.Star + 1) != null);
            for (int i = 0; i < enhance.EquipComponents.Length; i++)
            {
                UITools.FillLabel(enhance.EquipComponents[i].Level, selectedItem.GetHoleLevel((uint)i + 1));
            }
            enhance.EquipModel.SetData(selectedItem);
            lvlUpCtrl.UpdateUI();
        }

        /// <summary>
        /// Asks the server to raise the equipment a star; at the highest star of the star-up table
        /// it tells so instead.
        /// </summary>
        private void OnStarUpClick()
        {
            if (selectedItem == null)
            {
                return;
            }
            if (EquipStarUpCsv.Instance.GetEquipStarUpData(selectedItem.Star + 1) == null)
            {
                BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.EQUIP_ENHANCE_MANLEVEL));
                return;
            }
            ChatRequester.RequestEquipStarUp(selectedItem);
        }

        /// <summary>Compares the equipment with what its slot kind wears (the main weapon).</summary>
        private void OnCompareWeapon()
        {
            EquipItem worn = GameContext.GetInstance().GetOnEquipItemByPos(EEquipPos.EEP_WEAPON);
            if (selectedItem != null && worn != null)
            {
                BehaviourLocator<EquipCompareWindow, EquipCompareBhvr>.GetInstance().Compare(worn, selectedItem);
            }
        }

        /// <summary>Whether the equipment is newly got (not yet looked at).</summary>
        public bool HasNewEquip(EquipItem item)
        {
            return item.IsNewItem();
        }
    }
}
