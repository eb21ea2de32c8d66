/*
 * Shows the local player's own profile window and forwards its buttons. The head and frame buttons
 * open their choice windows, and the mood button sends a change request. Every open calls Refresh,
 * which fills the fields from the character data hub, the VIP table and the military-rank table.
 */
using UnityEngine;
using UISystem;
using System.Runtime.CompilerServices;
namespace Gameplay
{
    //本玩家信息
    public sealed class MySelfInfo : BehaviourLocator<MySelfInfo, MySelfInfoBhvr>
    {
        private string infoText = "";

        /// <summary>Answers the close, head, head-frame and mood buttons.</summary>
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            MySelfInfoBhvr info = GetBhvr();
            info.RegisterMessage(MySelfInfoBhvr.GroupKey.HideBtnMsg, CloseWindow);
            info.RegisterMessage(MySelfInfoBhvr.GroupKey.ChangeHeadMsg, () => BehaviourLocator<HeadIconWindow, HeadIconBhvr>.GetInstance().OpenWindow());
            info.RegisterMessage(MySelfInfoBhvr.GroupKey.ChangeHeadbackMsg, () => BehaviourLocator<HeadBackWindow, HeadBackBhvr>.GetInstance().OpenWindow());
            info.RegisterMessage(MySelfInfoBhvr.GroupKey.ChangeMoodBtn, ChangeMood);
        }

        /// <summary>Sends the mood line typed in, when it differs from the one kept.</summary>
        private void ChangeMood()
        {
            string mood = GetBhvr().Mood.value;
            // Nothing is sent when the typed text equals the mood kept in the hub, so pressing the
            // button with an unchanged mood sends no request.
            if (mood != GameContext.GetInstance().MoodMsg)
            {
                ChatRequester.RequestChangeMood(mood);
            }
        }

        /// <summary>Shows the player's data when the window opens.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            Refresh();
        }

        /// <summary>Fills head, frame, name, level, VIP, mood, ids, attack and defence, and the military rank with its exp bar.</summary>
        public void Refresh()
        {
            MySelfInfoBhvr bhvr = GetBhvr();
            CharacterDataHub hub = GameContext.GetInstance();
            if (bhvr == null || hub == null)
            {
                return;
            }
            infoText = hub.CharacterName ?? string.Empty;
            UITools.FillSprite(bhvr.HeadIcon, hub.GetHeadShow());
            UITools.FillSprite(bhvr.HeadBack, hub.GetFrameShow());
            UITools.FillLabel(bhvr.RoleName, infoText);
            UITools.FillLabel(bhvr.RoleLevel, hub.GetLevel());
            // If the VIP level has no table row, the VIP icon keeps whatever it showed before.
            CSVData.CharVip.VipInfo vip = CSVData.CharVip.Instance.GetVIPInfoByVipLevel(hub.GetVipLevel());
            if (vip != null)
            {
                UITools.FillSprite(bhvr.VipIcon, vip.Icon);
            }
            // A null mood shows as an empty input.
            bhvr.Mood.value = hub.MoodMsg ?? string.Empty;
            UITools.FillLabel(bhvr.CidText, hub.CharID);
            UITools.FillLabel(bhvr.Power, hub.GetAttack());
            UITools.FillLabel(bhvr.Defense, hub.GetDefense());
            UITools.FillLabel(bhvr.MaxNoEndScore, hub.GetNoEndMaxKill());
            MilitaryRankData rank = MilitaryRankCsv.Instance.GetRankDataByExp(hub.MilitaryExp);
            // At the top rank, whose NeedExp is not below the table's maximum, there is no next
            // rank and next stays null.
            MilitaryRankData next = rank.NeedExp < MilitaryRankCsv.Instance.GetMaxValue() ? MilitaryRankCsv.Instance.GetNextRankDataByExp(hub.MilitaryExp) : null;
            UITools.FillLabel(bhvr.militaryRank, rank.Name);
            // With a next rank, the label reads the exp over the next rank's need, for example
            // 150/300; at the top rank only the exp shows.
            UITools.FillLabel(bhvr.ExpValue, next != null ? hub.MilitaryExp + "/" + next.NeedExp : hub.MilitaryExp.ToString());
            // The bar measures progress within the current rank. With a rank need of 100, a next
            // need of 300 and exp of 150, it is (150-100)/(300-100) = 0.25. At the top rank the
            // bar is full.
            bhvr.ExpSlider.value = next != null ? (float)(hub.MilitaryExp - rank.NeedExp) / (next.NeedExp - rank.NeedExp) : 1f;
        }
    }
}
