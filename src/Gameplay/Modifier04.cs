namespace Gameplay
{
    /// <summary>
    /// Settings object an action or task keeps; it carries no values of its own.
    /// </summary>
    public sealed class Modifier04
    {
    }
}
