/*
 * Lists the head frames the character owns. Clicking one asks the server to wear it in the frame
 * slot, and the close button hides the window.
 */
using UnityEngine;
using UISystem;


namespace Gameplay
{
    public sealed class HeadBackWindow : BehaviourLocator<HeadBackWindow, UISystem.HeadBackBhvr>
    {
        /// <summary>Answers the close button; a click on a frame wears it.</summary>
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            HeadBackBhvr back = GetBhvr();
            back.RegisterMessage(HeadBackBhvr.GroupKey.HideBtnMsg, CloseWindow);
            // The list is initialised once, when the behaviour is added, and before its click
            // callback is set.
            back.NormalList.Init();
            back.NormalList.ClickNotify = OnFrameClick;
        }

        /// <summary>Lists the owned head frames, keyed by item id.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            NormalList list = GetBhvr().NormalList;
            list.RemoveAll();
            foreach (EquipItem item in GameContext.GetInstance().GetMePKBorderDataList())
            {
                // Each row's key is the item's Ulid, which OnFrameClick casts back to uint to find
                // the item again.
                UITools.FillSprite(list.AddItemAndActive(item.Ulid).GetComponentInChildren<UISprite>(), item.ItemBase.Icon);
            }
        }

        private void OnFrameClick(long key)
        {
            EquipItem item = GameContext.GetInstance().GetEquips().GetItem((uint)key);
            if (item != null)
            {
                ChatRequester.WearEquip(item.BagPos, EEquipPos.E_EquipPos_Frame);
            }
        }
    }
}
