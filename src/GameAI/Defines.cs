namespace GameAI
{
    /// <summary>
    /// Build switches. isTestMode is 1 only in a test build; a release build runs with 0.
    /// </summary>
    public static class Defines
    {
        public static int isTestMode = 0;
    }
}
