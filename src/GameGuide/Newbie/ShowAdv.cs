/*
 * Last newbie step, entered when the start advert on GameStartAdvWin completes. It shows the next
 * window and then finishes the whole guide through Owner.
 */
using UISystem;
using A;

namespace GameGuide.Newbie
{
    public class ShowAdv : GuideStateBase<ShowAdv>
    {
        public ShowAdv()
        {
            mCondition = GuideCondition.OpenAdvCompleted;
            mSubCondition = typeof(GameStartAdvWin);
            mIsAutoSaveStep = true;
        }
        public override void IntoState(bool isRestore)
        {
            base.IntoState(isRestore);
            GameStartOpenWin.Instance.ShowNextWin ();
            Owner.SetFinish();
        }
    }
}
