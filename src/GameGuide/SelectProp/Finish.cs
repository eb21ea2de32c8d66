using A;

namespace GameGuide.SelectProp
{
    /// <summary>
    /// Any ClickBtn accepts this step; on entry start is unlocked and the mask stops.
    /// </summary>
    public class Finish : GuideStateBase<Finish>
    {
        public Finish()
        {
            mCondition = GuideCondition.ClickBtn;
            mIsAutoSaveStep = true;
        }

        public override void IntoState(bool isRestore)
        {
            base.IntoState(isRestore);
            SelectPropsBhvr.Instance.UnlockGameStart (true);
            GuideMaskBhvr.Instance.ForceStop();
        }
    }
}
