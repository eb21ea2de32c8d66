/*
 * Last mercenary step: any ShowMercenaryChooseResult trigger enters it, it saves itself, and it
 * stops the guide mask.
 */
using A;
using UnityEngine;

namespace GameGuide.Mercenary
{
    public class Finish : GuideStateBase<Finish>
    {
        public Finish()
        {
            mCondition = GuideCondition.ShowMercenaryChooseResult;
            mIsAutoSaveStep = true;
        }

        public override void IntoState(bool isRestore)
        {
            base.IntoState(isRestore);
            GuideMaskBhvr.Instance.ForceStop();
        }
    }
}
