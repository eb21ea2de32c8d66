/*
 * Window view over a gift message box behaviour; when a behaviour is attached, the window
 * subscribes so that the behaviour's Hide message closes it.
 */
namespace Gameplay
{
    using UnityEngine;

    public sealed class GiftMessageBoxWindow : BhvrViewBase<GiftMessageBoxWindow, UISystem.GiftMessageBoxBhvr>
    {
        private ActivityRewardCsv.RewardData activityRewardData;
        private QuestRewardCsv.RewardData questRewardData;

        public GiftMessageBoxWindow()
        {
        }

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            // CloseWindow runs whenever this behaviour raises Hide.
            GetBhvr().RegisterMessage(UISystem.GiftMessageBoxBhvr.GroupKey.Hide, CloseWindow);
        }
    }
}
