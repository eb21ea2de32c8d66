using System.Collections.Generic;
using CSVData;
using GameUpdate;
using UISystem;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for notices, paired with GonggaoBhvr.
    /// </summary>
    public sealed class NoticeWindow : BehaviourLocator<NoticeWindow, GonggaoBhvr>
    {
        private int noticeIndex = 0;
        private List<MaintainBoardCsv.MaintainBoardData> notices = new List<MaintainBoardCsv.MaintainBoardData>();

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessageOneMessage(GonggaoBhvr.GroupKey.OnToggleSelect, OnToggleSelect);
            GetBhvr().RegisterMessage(GonggaoBhvr.GroupKey.OnHide, CloseWindow);
        }

        /// <summary>
        /// Opens the board with a title toggle a notice (keyed by its index) and shows the first.
        /// </summary>
        public void ShowNotices(List<MaintainBoardCsv.MaintainBoardData> datas)
        {
            notices = datas;
            OpenWindow();
            GetBhvr().TitleList.RemoveAll();
            for (int i = 0; i < notices.Count; i++)
            {
                UITools.FillLabel(GetBhvr().TitleList.AddItemAndActive(i).GetComponentInChildren<UILabel>(), notices[i].Title);
            }
            if (notices.Count > 0)
            {
                OnToggleSelect(0);
            }
        }

        /// <summary>A title's toggle shows its notice: the title on the left, the content in the table.</summary>
        private void OnToggleSelect(int index)
        {
            noticeIndex = index;
            UITools.FillLabel(GetBhvr().LeftTitle, notices[noticeIndex].Title);
            GetBhvr().Table.RemoveAll();
            GetBhvr().Table.AddItem(noticeIndex).GetComponent<MaintainBoardItem>().SetBoardData(notices[noticeIndex]);
        }
    }
}
