using System.Collections.Generic;
using UISystem;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with EquipChangeBhvr: the four slots the character wears (main
    /// and deputy weapon, the two mercenaries), each replaced through ChooseEquipPanel.
    /// </summary>
    public sealed class EquipChangeWindow : BehaviourLocator<EquipChangeWindow, EquipChangeBhvr>
    {
        /// <summary>Answers close, show, compare and the four replace buttons.</summary>
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            EquipChangeBhvr change = GetBhvr();
            change.RegisterMessage(EquipChangeBhvr.GroupKey.OnClickHide, CloseWindow);
            change.RegisterMessage(EquipChangeBhvr.GroupKey.OnClickShow, () => BehaviourLocator<ImageShowWindow, ImageShowBhvr>.GetInstance().OpenWindow());
            change.RegisterMessage(EquipChangeBhvr.GroupKey.OnClickCompareTo, OnClickCompareTo);
            change.RegisterMessage(EquipChangeBhvr.GroupKey.OnClickMainEquipRelace, () => Replace(EEquipPos.EEP_WEAPON));
            change.RegisterMessage(EquipChangeBhvr.GroupKey.OnClickDeputyEquipRelace, () => Replace(EEquipPos.EEP_DEPUTY_WEAPON));
            change.RegisterMessage(EquipChangeBhvr.GroupKey.OnClickPet1EquipRelace, () => Replace(EEquipPos.PetPos1));
            change.RegisterMessage(EquipChangeBhvr.GroupKey.OnClickPet2EquipRelace, () => Replace(EEquipPos.PetPos2));
        }

        public override void OpenWindow()
        {
            base.OpenWindow();
            Refresh();
        }

        /// <summary>Shows icon, level, name and power of what each slot wears.</summary>
        public void Refresh()
        {
            EquipChangeBhvr change = GetBhvr();
            if (change == null || !isActive || GameContext.GetInstance() == null)
            {
                return;
            }
            ShowSlot(EEquipPos.EEP_WEAPON, change.Equip1Icon, change.Equip1CurLevelIndex, change.Equip1Name, change.Equip1Fire);
            ShowSlot(EEquipPos.EEP_DEPUTY_WEAPON, change.Equip2Icon, change.Equip2CurLevelIndex, change.Equip2Name, change.Equip2Fire);
            ShowSlot(EEquipPos.PetPos1, change.Pet1EquipIcon, change.Pet1EquipCurLevelIndex, change.Pet1EquipName, change.Pet1EquipFire);
            ShowSlot(EEquipPos.PetPos2, change.Pet2EquipIcon, change.Pet2EquipCurLevelIndex, change.Pet2EquipName, change.Pet2EquipFire);
        }

        private static void ShowSlot(EEquipPos pos, UISprite icon, UILabel level, UILabel name, UILabel fire)
        {
            EquipItem item = GameContext.GetInstance().GetOnEquipItemByPos(pos);
            UITools.SetActive(icon.gameObject, item != null);
            UITools.FillSprite(icon, item != null ? item.ItemBase.Icon : string.Empty);
            UITools.FillLabel(level, item != null ? item.GetLv() + "/" + item.EquipMaxLevel() : string.Empty);
            UITools.FillLabel(name, item != null ? item.ItemBase.Name() : string.Empty);
            UITools.FillLabel(fire, item != null ? item.GetCombatPower().ToString() : string.Empty);
        }

        /// <summary>
        /// Lists what can go into the slot (the main slot the firearms, the deputy slot the other
        /// weapons, a mercenary slot the mercenaries) but what it wears; the one picked is worn there.
        /// </summary>
        private void Replace(EEquipPos pos)
        {
            EquipStore store = GameContext<EquipStore>.instance;
            bool isPet = pos == EEquipPos.PetPos1 || pos == EEquipPos.PetPos2;
            List<EquipItem> items = isPet ? store.GetItemsByOrder(EEquipOrder.E_EquipOrder_Pet) : store.GetItemsByClass(CSVData.ClassId.Weapon);
            items.RemoveAll(item => item.EquipPos == (uint)pos || (!isPet && item.ItemBase.IsPrimaryWeapon() != (pos == EEquipPos.EEP_WEAPON)));
            BehaviourLocator<ChooseEquipPanel, ChooseEquipBhvr>.GetInstance().Show(items, !isPet, item =>
            {
                if (item != null)
                {
                    BehaviourLocator<ChooseEquipPanel, ChooseEquipBhvr>.GetInstance().CloseWindow();
                    ChatRequester.WearEquip(item.BagPos, pos);
                }
            });
        }

        /// <summary>Compares the main weapon with the deputy one.</summary>
        private void OnClickCompareTo()
        {
            EquipItem main = GameContext.GetInstance().GetOnEquipItemByPos(EEquipPos.EEP_WEAPON);
            EquipItem deputy = GameContext.GetInstance().GetOnEquipItemByPos(EEquipPos.EEP_DEPUTY_WEAPON);
            if (main != null && deputy != null)
            {
                BehaviourLocator<EquipCompareWindow, EquipCompareBhvr>.GetInstance().Compare(main, deputy);
            }
        }
    }
}
