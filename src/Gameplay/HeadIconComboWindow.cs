/*
 * Shows a fixed set of heads, configured on the Bhvr by table id. Each head gets an owned or
 * not-owned icon, and the head worn in the head slot gets a tick.
 */
using UnityEngine;
using UISystem;


namespace Gameplay
{
    public sealed class HeadIconComboWindow : BehaviourLocator<HeadIconComboWindow, UISystem.HeadIconZuHeBhvr>
    {
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(HeadIconZuHeBhvr.GroupKey.HideBtnMsg, CloseWindow);
        }

        /// <summary>Marks each head of the set as owned or not, and ticks the one worn.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            HeadIconZuHeBhvr bhvr = GetBhvr();
            CharacterDataHub hub = GameContext.GetInstance();
            EquipItem worn = hub.GetOnEquipItemByPos(EEquipPos.E_EquipPos_Head);
            // ItemTyIdList, GetHeadIconList, NoGetHeadIconList and TickList are read at the same
            // index, so entry i of each list describes the same head.
            for (int i = 0; i < bhvr.ItemTyIdList.Count; i++)
            {
                uint typeId = (uint)bhvr.ItemTyIdList[i];
                bool owned = hub.FindItemByTypeId(typeId) != null;
                UITools.SetActive(bhvr.GetHeadIconList[i], owned);
                UITools.SetActive(bhvr.NoGetHeadIconList[i], !owned);
                UITools.SetActive(bhvr.TickList[i], worn != null && worn.ItemTypeId == typeId);
            }
        }
    }
}
