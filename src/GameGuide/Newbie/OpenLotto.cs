/*
 * Newbie step entered by clicking the NewbieIntroLotto hint. It plays game-hall mask 1 to point at
 * the lotto.
 */
using UISystem;
using UnityEngine;
using A;

namespace GameGuide.Newbie
{
    public class OpenLotto : GuideStateBase<OpenLotto>
    {
        public OpenLotto()
        {
            mCondition = GuideCondition.ClickBtn;
            mSubCondition = GuideBhvr.ShowType.NewbieIntroLotto;
        }
        public override void IntoState(bool isRestore)
        {
            base.IntoState(isRestore);
            GuideMaskBhvr.Instance.Play(GuideMaskBhvr.WinType.GameHall, 1);
        }

    }
}
