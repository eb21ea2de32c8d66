/*
 * Select-prop guide as a single lazily created guider. Load sets its save tag and four ordered
 * steps, which the Guider constructor chains one after another.
 */
using GameGuide.SelectProp;
using A;

namespace GameGuide
{
    public class SelectPropGuider : Guider
    {
        private static SelectPropGuider mInstance;
        public SelectPropGuider()
        {

        }

        public static SelectPropGuider Instance
        {
            get
            {
                if(mInstance == null)
                    mInstance = new SelectPropGuider();

                return mInstance;
            }
        }

        protected override void Load()
        {
            base.Load ();
            mTag = EPlayerStateTag.eSelectPropGuideStep;

            mStates = new GuideState[]{ Start.Instance, 
                                        SelectProp1.Instance,
                                        SelectProp2.Instance,
                                        Finish.Instance };
        }
    }
}
