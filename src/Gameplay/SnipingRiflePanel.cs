namespace Gameplay
{
    public sealed class SnipingRiflePanel : BehaviourLocator<SnipingRiflePanel, UISystem.SnipingRifleBtnBhvr>
    {
        /// <summary>
        /// The callback type is the parameterless delegate declared below.
        /// </summary>
        private Callback _callback;

        public SnipingRiflePanel()
        {
        }

        public delegate void Callback();
    }
}
