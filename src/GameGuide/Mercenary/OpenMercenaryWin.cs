/*
 * Second mercenary step. It takes any OpenWin trigger because no sub-condition is set, hides every
 * window except the game hall and prop select, plays hall mask 2, and already saves the guide as
 * finished on the server.
 */
using A;
using UnityEngine;
using UISystem;
using GameBhv;

namespace GameGuide.Mercenary
{
    public class OpenMercenaryWin : GuideStateBase<OpenMercenaryWin>
    {
        public OpenMercenaryWin()
        {
            mCondition = GuideCondition.OpenWin;
            mIsAutoSaveStep = false;
        }

        public override void IntoState(bool isRestore)
        {
            base.IntoState(isRestore);
            UIManager.HideAllExcept(typeof(GameHallWin), typeof(SelectPropsWin));
            GuideMaskBhvr.Instance.Play(GuideMaskBhvr.WinType.GameHall, 2);
            Owner.SaveFinish();
        }
    }
}
