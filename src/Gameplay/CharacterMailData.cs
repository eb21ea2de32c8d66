namespace Gameplay
{
    /// <summary>
    /// Holds the mail of the character; the character data hub keeps one.
    /// </summary>
    public sealed class CharacterMailData : ObClassBase
    {
    }
}
