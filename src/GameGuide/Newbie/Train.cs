using UISystem;
using A;

namespace GameGuide.Newbie
{
    /// <summary>
    /// Entered on ChangeDummyGrade from FpsExperienceWin.
    /// </summary>
    public class Train : GuideStateBase<Train>
    {
        public Train()
        {
            mCondition = GuideCondition.ChangeDummyGrade;
            mSubCondition = typeof(FpsExperienceWin);
        }
        public override void IntoState(bool isRestore)
        {
            base.IntoState(isRestore);
			// A grade of 0 means no training has been completed, so the player is only told to
			// train.
			if (FpsExperienceBhvr.Instance.TryFetchLastFinishDummyGrade () == 0) 
			{
				UserMessageTips.Show((int)ETipsID.ePleaseMakeTraining);
			} else 
			{
				// Raises the next state's own trigger at once, the hall window's opening, which
				// moves on to ConfirmTrainAward.
				GuideTools.TriggerCondition(GuideCondition.OpenWin, typeof(GameHallWin));
			}
        }
    }
}
