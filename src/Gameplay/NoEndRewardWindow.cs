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

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(NoEndRewardBhvr.GroupKey.OnConfirm, CloseWindow);
        }

        /// <summary>
        /// Opens on the reward of an endless run: its coins and its items. The settlement opens it.
        /// </summary>
        public void ShowReward(RewardData data)
        {
            OpenWindow();
            UITools.FillLabel(GetBhvr().GameCoin, data.GameCoin);
            // A reward of coins alone shows no item.
            EquipItem item = data.ItemCnt > 0 ? EquipItem.GetEquipItemDataByULID(ItemTypeUtil.ItemTypeToULId((uint)data.ItemTypeId, 0, 0)) : null;
            UITools.SetActive(GetBhvr().Item.gameObject, item != null);
            if (item != null)
            {
                GetBhvr().Item.SetEquip(item, (uint)data.ItemCnt);
            }
        }
    }
}
