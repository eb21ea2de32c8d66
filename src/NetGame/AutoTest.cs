namespace NetGame
{
    /// <summary>
    /// State of an automated test run that plays the game. The game itself never starts one, so
    /// Online stays false.
    /// </summary>
    public static class AutoTest
    {
        private static bool sOnline;

        public static bool NotFire;

        public static bool MaxniumSpeedAimming;

        public static bool ScopePositionAiming;

        public static bool Online()
        {
            return sOnline;
        }
    }
}
