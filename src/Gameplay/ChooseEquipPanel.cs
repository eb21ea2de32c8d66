using UnityEngine;
using System.Collections.Generic;
using UISystem;

namespace Gameplay
{
    public sealed class ChooseEquipPanel : BehaviourLocator<ChooseEquipPanel, ChooseEquipBhvr>
    {
        /// <summary>
        /// Called with the item the player picks.
        /// </summary>
        public delegate void EquipChoiceCallBack(EquipItem item);

        /// <summary>
        /// The number of items to step forward by.
        /// </summary>
        private int _itemForwardNum = 5;
        List<EquipItem> showData;
        bool isEquip;        
        EquipChoiceCallBack choiceCallBack;
        /// <summary>
        /// The current order of the equipment list.
        /// </summary>
        EEquipOrder curOrder;
        EquipItem preChoicedItem;
        int curIndex;
        /// <summary>
        /// The current and previous selections, kept so a change can be detected.
        /// </summary>
        EquipItem SelectedItem;
        EquipItem PreSelectedItem;

        /// <summary>
        /// Opens the list on the items to choose from (isEquip: hero equipment, else mercenaries);
        /// the item picked is passed to callBack.
        /// </summary>
        public void Show(List<EquipItem> items, bool isEquip, EquipChoiceCallBack callBack)
        {
            showData = items;
            this.isEquip = isEquip;
            choiceCallBack = callBack;
            curIndex = 0;
            SelectedItem = null;
            PreSelectedItem = null;
            OpenWindow();
            Refresh();
        }

        /// <summary>Answers the tabs (a page of the list), close and a click on the n-th shown item.</summary>
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            ChooseEquipBhvr choose = GetBhvr();
            choose.RegisterMessageOneMessage(ChooseEquipBhvr.GroupKey.OnTabClick, index => { curIndex = index; Refresh(); });
            choose.RegisterMessage(ChooseEquipBhvr.GroupKey.OnHide, CloseWindow);
            choose.RegisterMessageOneMessage(ChooseEquipBhvr.GroupKey.OnItemClick, OnItemClick);
        }

        private void OnItemClick(int index)
        {
            int shown = curIndex * _itemForwardNum + index;
            if (showData != null && index >= 0 && shown < showData.Count)
            {
                SetCurToggled(showData[shown].TypeId);
            }
        }

        /// <summary>Shows the hero or mercenary toggles and the page of the list from curIndex on.</summary>
        private void Refresh()
        {
            ChooseEquipBhvr choose = GetBhvr();
            if (choose == null || showData == null)
            {
                return;
            }
            UITools.SetActive(choose.HeroToggle, isEquip);
            UITools.SetActive(choose.MercenaryToggle, !isEquip);
            int first = System.Math.Min(curIndex * _itemForwardNum, showData.Count);
            choose.EndlessItemList.SetData(new List<IEndlessDataProvider>(showData.GetRange(first, showData.Count - first)));
        }

        /// <summary>
        /// Selects the shown item of the given type; a new selection is passed to the choice
        /// callback.
        /// </summary>
        public void SetCurToggled(uint typeId)
        {
            PreSelectedItem = SelectedItem;
            SelectedItem = null;
            if (showData != null)
            {
                foreach (EquipItem item in showData)
                {
                    if (item.TypeId == typeId)
                    {
                        SelectedItem = item;
                        break;
                    }
                }
            }
            if (SelectedItem != PreSelectedItem && choiceCallBack != null)
            {
                choiceCallBack(SelectedItem);
            }
        }
    }
}
