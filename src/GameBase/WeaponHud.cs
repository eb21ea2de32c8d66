namespace GameBase
{
    /// <summary>
    /// Which weapon controls the HUD shows for the weapon the main character brings up: the
    /// sniper controls or the common ones.
    /// </summary>
    public static class WeaponHud
    {
        /// <summary>
        /// The sniper controls are shown.
        /// </summary>
        public static bool IsSniperUI { get; private set; }

        /// <summary>
        /// Zooming out does not switch the barrel (set for automatic sniping rifles).
        /// </summary>
        public static bool IsZoomOffDisableSwitchBarrel { get; set; }

        public static void PickupCommonWeaponUI(bool isSniper)
        {
            IsSniperUI = isSniper;
        }
    }
}
