namespace Gameplay
{
    /// <summary>
    /// The stance a planner keeps; it carries no values of its own.
    /// </summary>
    public sealed class MapChunk
    {
    }
}
