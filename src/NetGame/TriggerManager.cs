using System.Collections.Generic;

namespace NetGame
{
    /// <summary>
    /// Which TriggerEnum events are launched at the moment; a launched event stays on until it is
    /// set off.
    /// </summary>
    public class TriggerManager
    {
        private static TriggerManager sInstance = new TriggerManager();

        private HashSet<TriggerEnum> mLaunched = new HashSet<TriggerEnum>();

        public static TriggerManager Instance
        {
            get { return sInstance; }
        }

        public void SetEvent(TriggerEnum trigger, bool launched)
        {
            if (launched)
            {
                mLaunched.Add(trigger);
            }
            else
            {
                mLaunched.Remove(trigger);
            }
        }

        public bool IsLaunchedEvent(TriggerEnum trigger)
        {
            return mLaunched.Contains(trigger);
        }
    }
}
