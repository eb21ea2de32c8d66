using UnityEngine;
using System.Collections.Generic;


namespace Gameplay
{
    /// <summary>
    /// 无尽模式总界面
    /// 
    /// 背景图 UI_shiwujingshijiemian_bj
    /// </summary>
    public sealed class NoEndTotalReward : BehaviourLocator<NoEndTotalReward, NoEndTotalRewardBhvr>
    {
        /// <summary>
        /// Finished task entries listed in the total reward window.
        /// </summary>
        public List<TaskOverNode> TaskNodes = new List<TaskOverNode>();
        public int RewardCount = 0;

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(NoEndTotalRewardBhvr.GroupKey.OnConfirm, OnConfirm);
        }

        /// <summary>
        /// Opens on the rewards of each finished round and the count of rewards. The settlement of
        /// an endless run opens it.
        /// </summary>
        public void ShowTotalReward(List<TaskOverNode> nodes)
        {
            TaskNodes = nodes;
            RewardCount = 0;
            foreach (TaskOverNode node in nodes)
            {
                RewardCount += node.info.Count;
            }
            OpenWindow();
            GetBhvr().RewardList.SetData(TaskNodes.ConvertAll(n => (IEndlessDataProvider)n));
            UISystem.UITools.FillLabel(GetBhvr().RewardCount, RewardCount);
        }

        /// <summary>
        /// The run is over: back to the hall.
        /// </summary>
        private void OnConfirm()
        {
            CloseWindow();
            GameFlow.ReturnToHall();
        }
    }
}
