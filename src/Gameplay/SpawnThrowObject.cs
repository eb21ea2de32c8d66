namespace Gameplay
{
    /// <summary>
    /// Object a throwing skill keeps a reference to; it carries no state of
    /// its own.
    /// </summary>
    public sealed class SpawnThrowObject
    {
    }
}
