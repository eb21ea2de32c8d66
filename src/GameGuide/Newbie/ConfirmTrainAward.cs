using UISystem;
using GameBhv;
using A;

namespace GameGuide.Newbie
{
    /// <summary>
    /// Entered when GameHallWin opens; it shows the equipment bubble and moves the hint on to
    /// the free-in-hall step.
    /// </summary>
    public class ConfirmTrainAward : GuideStateBase<ConfirmTrainAward>
    {
        public ConfirmTrainAward()
        {
            mCondition = GuideCondition.OpenWin;
            mSubCondition = typeof(GameHallWin);
        }
        public override void IntoState(bool isRestore)
        {
            base.IntoState(isRestore);
            GameHallBhvr.Instance.ShowEquipmentBubble();
            GuideBhvr.Instance.SetShowType(GuideBhvr.ShowType.NewbieFreeInHall);
        }
    }
}
