/*
 * Shows the first-recharge rewards read from the quest reward table. The receive button takes the
 * player to the recharge screen, and the close button only hides the window.
 */
using CSVData;
using UnityEngine;

namespace Gameplay
{
    public sealed class FirstChargeWindow : BehaviourLocator<FirstChargeWindow, UISystem.FirstChargeNewBhvr>
    {
        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(UISystem.FirstChargeNewBhvr.GroupKey.ClickReceive, OnClickReceive);
            GetBhvr().RegisterMessage(UISystem.FirstChargeNewBhvr.GroupKey.CloseFirstChargeNewWin, CloseWindow);
        }

        /// <summary>Opens the window on the first-recharge rewards of the FirstCharge table.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            UISystem.FirstChargeNewBhvr bhvr = GetBhvr();
            if (bhvr == null)
            {
                return;
            }
            QuestRewardCsv.RewardData reward = QuestRewardCsv.Instance.GetFirstChargeReward();
            for (int i = 0; i < bhvr.Rewards.Length; i++)
            {
                // Slot i gets the i-th reward id and count. With no reward data, or more slots
                // than rewards, the extra slots are hidden, so 3 rewards in 5 slots leave slots 3
                // and 4 hidden.
                if (reward != null && i < reward.RewardTypeIds.Count)
                {
                    bhvr.Rewards[i].SetData(reward.RewardTypeIds[i], reward.RewardNumbers[i]);
                }
                else
                {
                    bhvr.Rewards[i].Hide();
                }
            }
            // Icons and sprite names are paired by index, up to the shorter of the two arrays.
            for (int i = 0; i < bhvr.WinIcons.Length && i < bhvr.WinIconStrs.Length; i++)
            {
                UISystem.UITools.FillSprite(bhvr.WinIcons[i], bhvr.WinIconStrs[i]);
            }
        }

        /// <summary>The rewards come with the first recharge: goes to the recharge screen.</summary>
        private void OnClickReceive()
        {
            CloseWindow();
            BehaviourLocator<DefrayPanel, UISystem.DefrayBhvr>.GetInstance().OpenWindow();
        }
    }
}
