/*
 * Select-prop step entered on any OpenWin trigger, since no sub-condition is set. It saves its
 * step, keeps game start locked and plays prop-select mask 1.
 */
using GameGuide.Newbie;
using GameBhv;
using A;
using UnityEngine;
using UISystem;

namespace GameGuide.SelectProp
{
    public class SelectProp2 : GuideStateBase<SelectProp2>
    {
        public SelectProp2()
        {
            mCondition = GuideCondition.OpenWin;
            mIsAutoSaveStep = true;
        }

        public override void IntoState(bool isRestore)
        {
            base.IntoState(isRestore);
            SelectPropsBhvr.Instance.UnlockGameStart (false);
            GuideMaskBhvr.Instance.Play(GuideMaskBhvr.WinType.PropsSelect, 1);
        }
    }
}
