namespace Gameplay
{
    public sealed class SwitchAutoManualPanel : BehaviourLocator<SwitchAutoManualPanel, UISystem.SwitchAutoManualBhvr>
    {
        /// <summary>
        /// This field holds one of the three fire modes listed below.
        /// </summary>
        public FireMode fireMode;
        public EEquipOrder equipOrder;

        public SwitchAutoManualPanel()
        {
        }

        public enum FireMode
        {
            AutoFire,
            ManualFixFire,
            ManualUnFixFire
        }
    }
}
