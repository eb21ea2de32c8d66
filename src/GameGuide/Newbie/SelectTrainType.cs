/*
 * Newbie step entered when GameHallWin opens. It unlocks the training dummy in the FPS experience.
 */
using UISystem;
using A;

namespace GameGuide.Newbie
{
    public class SelectTrainType : GuideStateBase<SelectTrainType>
    {
        public SelectTrainType()
        {
            mCondition = GuideCondition.OpenWin;
            mSubCondition = typeof(GameHallWin);
        }
        public override void IntoState(bool isRestore)
        {
            base.IntoState(isRestore);
            FpsExperienceBhvr.Instance.UnlockDummy();
        }
    }
}
