/*
 * Keeps one shared set of TriggerEnum events and answers whether a given event is in it, through a
 * single instance created with the class.
 */
using System.Collections.Generic;

namespace NetGame
{
    /// <summary>
    /// Which TriggerEnum events are launched at the moment.
    /// </summary>
    public class TriggerManager
    {
        private static TriggerManager sInstance = new TriggerManager();

        private HashSet<TriggerEnum> mLaunched = new HashSet<TriggerEnum>();

        public static TriggerManager Instance
        {
            get { return sInstance; }
        }

        /// <summary>
        /// A hash set lookup: false for any event that is not in the set.
        /// </summary>
        public bool IsLaunchedEvent(TriggerEnum trigger)
        {
            return mLaunched.Contains(trigger);
        }
    }
}
