namespace Gameplay
{
    /// <summary>
    /// How a level is played: normally, or as a performance comparison (a boss fight judged on the
    /// damage dealt).
    /// </summary>
    public enum ModeType
    {
        Normal,
        PerformanceCompare,
    }
}
