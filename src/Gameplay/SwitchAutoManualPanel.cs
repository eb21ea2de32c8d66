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

        /// <summary>Switches the fire mode to manual.</summary>
        public void ForceManual()
        {
            fireMode = FireMode.ManualFixFire;
        }

        /// <summary>Opens the panel for the game's fire mode: a mode that fixes the fire mode sets it, Free leaves the player's.</summary>
        public void ShowOnMode(ShareCode.AC.GameFireMode mode)
        {
            if (mode == ShareCode.AC.GameFireMode.Auto)
            {
                fireMode = FireMode.AutoFire;
            }
            else if (mode == ShareCode.AC.GameFireMode.Manu)
            {
                fireMode = FireMode.ManualFixFire;
            }
            OpenWindow();
        }
    }
}
