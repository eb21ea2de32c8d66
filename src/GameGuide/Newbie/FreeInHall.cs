/*
 * Newbie step entered by clicking the NewbieFreeInHall hint. It hides the hall bubble and starts
 * the free-mode guide on the prop selection side.
 */
using UISystem;
using GameBhv;
using A;

namespace GameGuide.Newbie
{
    public class FreeInHall : GuideStateBase<FreeInHall>
    {
        public FreeInHall()
        {
            mCondition = GuideCondition.ClickBtn;
            mSubCondition = GuideBhvr.ShowType.NewbieFreeInHall;
        }
        public override void IntoState(bool isRestore)
        {
            base.IntoState(isRestore);
            GameHallBhvr.Instance.HideBubble();
            SelectPropsBhvr.Instance.FreeModeShowGuide();
        }
    }
}
