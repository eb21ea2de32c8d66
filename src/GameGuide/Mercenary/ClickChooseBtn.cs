/*
 * Mercenary step entered when an OpenBtn trigger carries typeof(MercenaryGroupChooseWin); it plays
 * game-hall mask 3 and does not save the step.
 */
using UnityEngine;
using A;

namespace GameGuide.Mercenary
{
    public class ClickChooseBtn : GuideStateBase<ClickChooseBtn>
    {
        public ClickChooseBtn()
        {
            mCondition = GuideCondition.OpenBtn;
            mSubCondition = typeof(MercenaryGroupChooseWin);
            mIsAutoSaveStep = false;

        }
        public override void IntoState(bool isRestore)
        {
            base.IntoState(isRestore);
            GuideMaskBhvr.Instance.Play(GuideMaskBhvr.WinType.GameHall, 3);
        }
    }
}
