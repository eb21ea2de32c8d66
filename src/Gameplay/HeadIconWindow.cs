/*
 * Lets the character browse heads in one list and wear an owned one by clicking it. The list holds
 * either the owned heads or the heads in the item table not yet owned, and other buttons open the
 * combo and property windows. Opening always starts on the owned heads. isShown remembers which
 * kind the list holds, and that decides what a click does.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVData;
using UISystem;


namespace Gameplay
{
    public sealed class HeadIconWindow : BehaviourLocator<HeadIconWindow, UISystem.HeadIconBhvr>
    {
        /// <summary>
        /// True while the list shows owned heads, whose row keys are item Ulids; false while it
        /// shows heads by table id.
        /// </summary>
        private bool isShown = false;

        public HeadIconWindow()
        {
            isShown = false;
        }

        /// <summary>Answers the close, combo, property and owned/not-owned buttons; a click on an owned head wears it.</summary>
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            HeadIconBhvr head = GetBhvr();
            head.RegisterMessage(HeadIconBhvr.GroupKey.HideBtnMsg, CloseWindow);
            head.RegisterMessage(HeadIconBhvr.GroupKey.HeadIconZuHeMsg, () => BehaviourLocator<HeadIconComboWindow, HeadIconZuHeBhvr>.GetInstance().OpenWindow());
            head.RegisterMessage(HeadIconBhvr.GroupKey.HeadIconPropertyMsg, () => BehaviourLocator<HeadPropertyWindow, HeadPropertyBhvr>.GetInstance().OpenWindow());
            head.RegisterMessage(HeadIconBhvr.GroupKey.ShowHaveHead, () => ShowHeads(true));
            head.RegisterMessage(HeadIconBhvr.GroupKey.ShowNoHaveHead, () => ShowHeads(false));
            head.NormalList.Init();
            head.NormalList.ClickNotify = OnHeadClick;
        }

        /// <summary>Opens on the owned heads.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            ShowHeads(true);
        }

        /// <summary>Lists the owned heads (keyed by item id) or the heads not owned yet (keyed by table id).</summary>
        private void ShowHeads(bool owned)
        {
            isShown = owned;
            NormalList list = GetBhvr().NormalList;
            list.RemoveAll();
            if (owned)
            {
                foreach (EquipItem item in GameContext.GetInstance().GetMePKHeadDataList())
                {
                    // Keyed by Ulid so that OnHeadClick can look the item up again.
                    UITools.FillSprite(list.AddItemAndActive(item.Ulid).GetComponentInChildren<UISprite>(), item.ItemBase.Icon);
                }
            }
            else
            {
                foreach (ItemBaseData data in ItemBaseCsv.Instance.GetNotHaveHeadOrFrame(EEquipOrder.EQUIP_ORDER_SPIRIT_HEAD))
                {
                    // Keyed by table id, which OnHeadClick must not treat as an item id.
                    UITools.FillSprite(list.AddItemAndActive(data.id).GetComponentInChildren<UISprite>(), data.Icon);
                }
            }
        }

        /// <summary>Wears the clicked head when the owned heads are listed.</summary>
        private void OnHeadClick(long key)
        {
            EquipItem item = GameContext.GetInstance().GetEquips().GetItem((uint)key);
            // While the not-owned list is shown, a key is a table id; the isShown check keeps such
            // a click from wearing whatever item GetItem returns for that number.
            if (isShown && item != null)
            {
                ChatRequester.WearEquip(item.BagPos, EEquipPos.E_EquipPos_Head);
            }
        }
    }
}
