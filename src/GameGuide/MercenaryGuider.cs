/*
 * Mercenary guide as a single lazily created guider. Its Load sets the save tag and the five steps
 * in order; the Guider constructor then chains each step to the next. The Instance getter has no
 * lock.
 */
using GameGuide.Mercenary;
using A;
using UnityEngine;

namespace GameGuide
{
    public class MercenaryGuider : Guider
    {
        private static MercenaryGuider mInstance;
        public MercenaryGuider()
        {

        }

        public static MercenaryGuider Instance
        {
            get
            {
                if(mInstance == null)
                    mInstance = new MercenaryGuider();

                return mInstance;
            }
        }


        protected override void Load()
        {
            base.Load ();
            mTag = EPlayerStateTag.eMercenaryGuideStep;
            // The order of this array is the guide's step order. Each step's Index and its single
            // successor come from its position here.
            mStates = new GuideState[]{ Start.Instance, 
                                        OpenMercenaryWin.Instance,
                                        ClickChooseBtn.Instance,
                                        SelectOneMercenary.Instance,
                                        Finish.Instance };
        }

    }
}
