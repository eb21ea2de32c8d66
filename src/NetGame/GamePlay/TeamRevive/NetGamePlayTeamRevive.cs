/*
 * Reads TargetCount from the PVPGameLogicCSV row for the current GameLogicId before running the
 * base UI refresh, then shows the count view with it. A missing row keeps the previous value.
 */
using Gameplay;
using ShareCode.AC;
using CSVData;
using UnityEngine;

namespace NetGame.GamePlay.TeamRevive
{
    public class NetGamePlayTeamRevive : NetGamePlayTeam
    {
        private int targetCount;

        public NetGamePlayTeamRevive()
        {
        }

        public int TargetCount { get { return targetCount; } protected set { targetCount = value; } }

        protected override void RefreshModeUi()
        {
            PVPGameLogicCSV.PVPGameLogicItem item = PVPGameLogicCSV.Instance.GetItem(ModeInfo.GameLogicId);
            if (item != null) TargetCount = item.TargetCount;

            base.RefreshModeUi();

            BehaviourLocator<PvpCountView, UISystem.PVPCountBhvr>.GetInstance().Show(TargetCount);
        }
    }
}
