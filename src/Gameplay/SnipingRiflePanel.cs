/*
 * Holds the sniping-rifle button window, hands out its Bhvr and keeps the delegate given to
 * SetCallback.
 */
namespace Gameplay
{
    public sealed class SnipingRiflePanel : BehaviourLocator<SnipingRiflePanel, UISystem.SnipingRifleBtnBhvr>
    {
        private Callback _callback;

        public SnipingRiflePanel()
        {
        }

        public delegate void Callback();

        /// <summary>The window's Bhvr.</summary>
        public UISystem.SnipingRifleBtnBhvr GetRoot()
        {
            return GetBhvr();
        }

        /// <summary>Sets what the aim button runs when pressed.</summary>
        public void SetCallback(Callback callback)
        {
            // A later call replaces the earlier callback.
            _callback = callback;
        }
    }
}
