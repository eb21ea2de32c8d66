using UISystem;

namespace Gameplay
{
    /// <summary>
    /// Window base that pairs a window with its Bhvr like BehaviourLocator, under the names its
    /// windows use.
    /// </summary>
    public class BhvrViewBase<TWin, TBhvr> : BehaviourLocator<TWin, TBhvr> where TWin : BgmController where TBhvr : UIBehavior
    {
        /// <summary>The window, as GetTaskProgressBar gives it.</summary>
        public static TWin jgz()
        {
            return GetTaskProgressBar();
        }
    }
}
