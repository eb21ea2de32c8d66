/*
 * Select-prop step entered when SelectPropsWin opens. It saves the guide as finished on the server
 * at once, then locks game start and plays hall mask 4.
 */
using GameBhv;
using A;
using UnityEngine;
using UISystem;

namespace GameGuide.SelectProp
{
    public class SelectProp1 : GuideStateBase<SelectProp1>
    {
        public SelectProp1()
        {
            mCondition = GuideCondition.OpenWin;
            mSubCondition = typeof(SelectPropsWin);
            mIsAutoSaveStep = false;
        }

        public override void IntoState(bool isRestore)
        {
            base.IntoState(isRestore);
            Owner.SaveFinish();
            SelectPropsBhvr.Instance.UnlockGameStart (false);
            GuideMaskBhvr.Instance.Play(GuideMaskBhvr.WinType.GameHall, 4);
        }
    }
}
