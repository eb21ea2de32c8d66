namespace Gameplay
{
    /// <summary>
    /// Holds the arena team of the character; the character data hub keeps one.
    /// </summary>
    public sealed class ArenaTeamData : ObClassBase
    {
    }
}
