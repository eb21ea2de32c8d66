using UISystem;

namespace Gameplay
{
    /// <summary>
    /// Window base that pairs a window with its Bhvr like BehaviourLocator.
    /// </summary>
    public class BhvrViewBase<TWin, TBhvr> : BehaviourLocator<TWin, TBhvr> where TWin : BgmController where TBhvr : UIBehavior
    {
    }
}
