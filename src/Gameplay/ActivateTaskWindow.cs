/*
 * Runs the activity-quest window. AddBehaviour ties the Bhvr's hide, tab and reward buttons to
 * handlers, and OpenWindow draws the quest list, liveness progress and chosen box. selectedBox is
 * the state they share: a tab click sets it and redraws, and Refresh and OnGetRewardClick both
 * check it against the reward list and stop when it is past the end. A reward is requested only
 * when the score reaches the box's NeedScore and the box has not been taken.
 */
using System.Collections.Generic;
using UISystem;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with ActivateTaskBhvr.
    /// </summary>
    public sealed class ActivateTaskWindow : BehaviourLocator<ActivateTaskWindow, UISystem.ActivateTaskBhvr>
    {
        /// <summary>
        /// The liveness box the tabs chose, as an index into ActivityRewardCsv's list.
        /// </summary>
        private int selectedBox;

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(ActivateTaskBhvr.GroupKey.OnHideBtn, CloseWindow);
            // The clicked tab's index becomes selectedBox as is, so tab order must match the order
            // of ActivityRewardCsv's list.
            GetBhvr().RegisterMessageOneMessage(ActivateTaskBhvr.GroupKey.OnTabClick, OnTabClick);
            GetBhvr().RegisterMessage(ActivateTaskBhvr.GroupKey.OnGetRewardClick, OnGetRewardClick);
        }

        public override void OpenWindow()
        {
            base.OpenWindow();
            // Refresh draws nothing while isActive is false.
            Refresh();
        }

        /// <summary>
        /// Shows the activity quests, the liveness score against the highest box, and the chosen box's
        /// reward and state (taken, to take, or still to earn).
        /// </summary>
        public void Refresh()
        {
            ActivateTaskBhvr bhvr = GetBhvr();
            if (!isActive || bhvr == null)
            {
                return;
            }
            CharacterDataHub hub = GameContext.GetInstance();
            bhvr.EndlessList.SetData(new List<IEndlessDataProvider>(hub.GetQuest().GetTaskByQuestType(EQuestType.EActivity).ToArray()));
            List<ActivityRewardCsv.RewardData> boxes = ActivityRewardCsv.Instance.GetRewardList();
            uint score = hub.HadTotalScore;
            // The bar's full length is the highest NeedScore. With boxes needing 20, 50 and 100
            // and a score of 40, the value is 0.4. An empty list or all-zero needs give 0.
            uint maxScore = 0;
            foreach (ActivityRewardCsv.RewardData data in boxes)
            {
                maxScore = data.NeedScore > maxScore ? data.NeedScore : maxScore;
            }
            bhvr.ProgressBar.value = maxScore > 0 ? (float)score / maxScore : 0f;
            // Tabs are checked before the bounds test, so they update even when selectedBox is
            // past the list.
            for (int i = 0; i < bhvr.Checkboxs.Length; i++)
            {
                bhvr.Checkboxs[i].value = i == selectedBox;
            }
            if (selectedBox >= boxes.Count)
            {
                return;
            }
            ActivityRewardCsv.RewardData box = boxes[selectedBox];
            // Only the first reward slot shows, holding the box's one item.
            for (int i = 0; i < bhvr.Rewards.Length; i++)
            {
                UITools.SetActive(bhvr.Rewards[i].gameObject, i == 0);
            }
            bhvr.Rewards[0].SetEquipItem(box.ItemId, (int)box.ItemNumber);
            bool got = hub.IsRewardGot(box.Id);
            UITools.SetActive(bhvr.RewardOverObj, got);
            // The three state objects exclude each other. A score of 40 against a NeedScore of 50,
            // not taken, shows only ProcedingObj.
            UITools.SetActive(bhvr.GetRewardObj, !got && score >= box.NeedScore);
            UITools.SetActive(bhvr.ProcedingObj, !got && score < box.NeedScore);
        }

        private void OnTabClick(int index)
        {
            selectedBox = index;
            Refresh();
        }

        /// <summary>
        /// Takes the chosen box once the score reaches it and it was not taken.
        /// </summary>
        private void OnGetRewardClick()
        {
            List<ActivityRewardCsv.RewardData> boxes = ActivityRewardCsv.Instance.GetRewardList();
            if (selectedBox >= boxes.Count)
            {
                return;
            }
            ActivityRewardCsv.RewardData box = boxes[selectedBox];
            CharacterDataHub hub = GameContext.GetInstance();
            // The click is checked again against current data, with the same test that shows
            // GetRewardObj.
            if (hub.HadTotalScore >= box.NeedScore && !hub.IsRewardGot(box.Id))
            {
                ChatRequester.RequestActivityReward(box.Id);
            }
        }
    }
}
