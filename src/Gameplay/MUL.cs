namespace Gameplay
{
    /// <summary>
    /// Shared random source for the shuffles.
    /// </summary>
    public static class MUL
    {
        public static System.Random rnd = new System.Random();
    }
}
