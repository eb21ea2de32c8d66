using Gameplay;
using UnityEngine;
using System.Collections.Generic;

namespace Gameplay
{
    ///维护公告场景帧处理
    public sealed class MaintenanceBoard : BehaviourLocator<MaintenanceBoard, MaintenanceBoardBhvr>
    {
        //维护公告列表数据
        private List<MaintainBoardItem> boardItems = new List<MaintainBoardItem>();

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(MaintenanceBoardBhvr.GroupKey.OnHide, CloseWindow);
        }

        /// <summary>
        /// Opens the board with one item a notice, made from the Bhvr's item prefab under its table
        /// on first need and reused after; items left over are hidden.
        /// </summary>
        public void ShowBoard(List<MaintainBoardCsv.MaintainBoardData> datas)
        {
            OpenWindow();
            MaintenanceBoardBhvr bhvr = GetBhvr();
            for (int i = 0; i < datas.Count; i++)
            {
                if (i == boardItems.Count)
                {
                    boardItems.Add(NGUITools.AddChild(bhvr.Table.gameObject, bhvr.ItemPrefab).GetComponent<MaintainBoardItem>());
                }
                boardItems[i].gameObject.SetActive(true);
                boardItems[i].SetBoardData(datas[i]);
            }
            for (int i = datas.Count; i < boardItems.Count; i++)
            {
                boardItems[i].gameObject.SetActive(false);
            }
            bhvr.Table.Reposition();
        }
    }
}
