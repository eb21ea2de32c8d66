namespace Gameplay
{
    /// <summary>
    /// Holds the item use counts of the character; the character data hub keeps one.
    /// </summary>
    public sealed class CharacterUseState : ObClassBase
    {
    }
}
