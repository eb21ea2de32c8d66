/*
 * A notice window whose only handled message, OnHide, closes it.
 */
using CSVData;
using GameUpdate;
using UISystem;
using UnityEngine;

namespace Gameplay
{
    public sealed class NoticeWindow : BehaviourLocator<NoticeWindow, GonggaoBhvr>
    {
        private int noticeIndex = 0;

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(GonggaoBhvr.GroupKey.OnHide, CloseWindow);
        }
    }
}
