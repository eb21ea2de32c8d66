/*
 * Mercenary step entered when MercenaryGroupWin opens. It saves its step and plays game-hall mask
 * 5.
 */
using UISystem;
using A;

namespace GameGuide.Mercenary
{
    public class SelectOneMercenary : GuideStateBase<SelectOneMercenary>
    {
        public SelectOneMercenary()
        {
            mCondition = GuideCondition.OpenWin;
            mSubCondition = typeof(MercenaryGroupWin);
            mIsAutoSaveStep = true;
        }
        public override void IntoState(bool isRestore)
        {
            base.IntoState(isRestore);
            GuideMaskBhvr.Instance.Play(GuideMaskBhvr.WinType.GameHall, 5);
        }
    }
}
