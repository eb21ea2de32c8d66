/*
 * Holds the activity task screen's task list, box icon controls, tab toggles, progress bar and
 * reward items, plus the reward-over, get-reward and in-progress objects.
 */
using UnityEngine;

namespace UISystem
{
    public class ActivateTaskBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnHideBtn,
            OnTabClick,
            OnGetRewardClick
        }

        public EndlessList EndlessList;

        public IconCtrlComp[] BoxIconCtrls;

        public UIToggle[] Checkboxs;

        public UISlider ProgressBar;

        public MailRewardItem[] Rewards;

        public GameObject RewardOverObj;

        public GameObject GetRewardObj;

        public GameObject ProcedingObj;
    }
}
