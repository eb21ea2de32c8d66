namespace Gameplay
{
    /// <summary>
    /// Holds the gifts of the character; the character data hub keeps one.
    /// </summary>
    public sealed class GiftData : ObClassBase
    {
    }
}
