/*
 * Broadcasts guide events to the four guiders as one group. The static constructor builds the
 * guider array, which creates each guider, and each guider runs its Load on first use of
 * GuideTools. Reset, Pause, Resume, trigger and save-data calls are forwarded to every guider in
 * array order. Pause and Resume share mIsInit, so repeated calls of either one do nothing until
 * the other has run.
 */
using GameGuide.Newbie;

namespace GameGuide
{
    public static class GuideTools
    {
        /// <summary>
        /// True after a Pause until the next Resume or Reset.
        /// </summary>
        static bool mIsInit;


        //用guider算法所有类型的引导数组
        static Guider[] mGuiders;
        static GuideTools()
        {
           // The order here is the order in which every broadcast reaches the guiders.
           mGuiders = new Guider[]{NewbieGuider.Instance,
                                    SelectPropGuider.Instance,
                                    CharacterGuider.Instance, 
                                    MercenaryGuider.Instance};
        }


       

        //============================================================================
        // Region  : Common Methods
        //============================================================================
        public static void Reset()
        {
            // Clearing the flag lets the next Pause run again.
            mIsInit = false;
            foreach(var guider in mGuiders)
            {
                // ResetData puts each guider back at step -1 and runs its OnReset.
                guider.ResetData();
            }
        }

        public static void Pause()
        {
            // Pause and Resume share one flag: Pause runs only when not paused, and Resume only
            // after a Pause.
            if(!mIsInit)
            {
                mIsInit = true;
                foreach(var guider in mGuiders)
                {
                    guider.Pause();
                }
            }
        }

        public static void Resume()
        {
            if(mIsInit)
            {
                mIsInit = false;
                foreach(var guider in mGuiders)
                {
                    guider.Resume();
                }
            }
        }

     

        //============================================================================
        // Region  : Info Module
        //============================================================================
        public static void TriggerCondition(GuideCondition condition, object subCondition)
        {
            foreach (var guider in mGuiders)
            {
                // Every guider gets the trigger, and only one with an in-range current step and
                // the enabled flag set acts on it.
                guider.TriggerCondition(condition, subCondition);
            }
        }
        //============================================================================
        // Region  : Save Module
        //============================================================================
        public static void ReceiveGuideData(EPlayerStateTag tag, int value)
        {
            foreach (var guider in mGuiders)
            {
                // Each guider drops tags other than its own mTag, so a saved value only moves the
                // guider it belongs to.
                guider.ReceiveGuideData(tag, value);
            }
        }


    }
}
