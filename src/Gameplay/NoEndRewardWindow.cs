using UISystem;

namespace Gameplay
{
    public sealed class NoEndRewardWindow : BhvrViewBase<NoEndRewardWindow, UISystem.NoEndRewardBhvr>
    {
        /// <summary>
        /// Reward of an endless run: coins plus a count of one item type.
        /// </summary>
        public class RewardData
        {
            public int GameCoin;
            public int ItemTypeId;
            public int ItemCnt;
        }
    }
}
