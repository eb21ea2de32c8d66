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
    }
}
