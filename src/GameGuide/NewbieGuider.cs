/*
 * Newbie guide as a single lazily created guider. Load sets its save tag and nine ordered steps.
 * OnReset refreshes the hall's training buttons and the character panel guide each time ResetData
 * runs, which includes the Guider constructor. These behaviour objects are therefore touched as
 * soon as the guider is created.
 */
using A;
using GameGuide.Newbie;
using UnityEngine;
using UISystem;

namespace GameGuide
{
    public class NewbieGuider : Guider
    {
        private static NewbieGuider mInstance;
        public NewbieGuider()
        {

        }

        public static NewbieGuider Instance
        {
            get
            {
                if(mInstance == null)
                    mInstance = new NewbieGuider();

                return mInstance;
            }
        }

      
        protected override void Load()
        {
            base.Load ();
            mTag = EPlayerStateTag.eNewbieGuideStep;
            // The step order here is the guide's order. SelectTrainType, ConfirmTrainAward and
            // IntroLotto all react to GameHallWin opening, but each is checked only while it is
            // the next step.
            mStates = new GuideState[]{ Start.Instance, 
                                        SelectTrainType.Instance, 
                                        Train.Instance, 
                                        ConfirmTrainAward.Instance, 
                                        FreeInHall.Instance,
                                        UpgradeWeapon.Instance,
                                        IntroLotto.Instance,
                                        OpenLotto.Instance,
                                        ShowAdv.Instance
                                         };
        }

        protected override void OnReset()
        {
            base.OnReset ();
			//检查训练场入口的训练按钮显示或隐藏
			GameHallBhvr.Instance.FadeUnjoinButtons ();
            //检查娴熟度入口的训练按钮显示或隐藏
            GameHallBhvr.Instance.FadeUnjoinButtons();
            // Runs after base.OnReset, so the UI is refreshed once CurStep is already -1.
            SelectPropsBhvr.Instance.CharacterPanelShowGuide ();
        }
    }
}
