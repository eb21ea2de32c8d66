namespace Gameplay
{
    /// <summary>
    /// Boss skill controller an AI state or task keeps a reference to; it carries no state of
    /// its own.
    /// </summary>
    public sealed class LaserController
    {
    }
}
