using UnityEngine;
using CSVData;

namespace Gameplay
{
    /// <summary>
    /// Window controller for achievement tips, paired with GetAchieveTipBhvr.
    /// </summary>
    public sealed class AchieveTipWindow : BehaviourLocator<AchieveTipWindow, UISystem.GetAchieveTipBhvr>
    {
        /// <summary>
        /// Shows the tip of a finished achievement, or of a finished task.
        /// </summary>
        public void ShowTip(bool isAchieve)
        {
            OpenWindow();
            UISystem.GetAchieveTipBhvr bhvr = GetBhvr();
            if (bhvr == null)
            {
                return;
            }
            UISystem.UITools.SetActive(bhvr.AchieveObj, isAchieve);
            UISystem.UITools.SetActive(bhvr.TaskObj, !isAchieve);
            bhvr.TriggerBtn.isEnabled = true;
        }
    }
}
