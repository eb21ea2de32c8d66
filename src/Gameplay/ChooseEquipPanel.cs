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
