namespace Gameplay
{
    /// <summary>
    /// Holds the dungeon progress of the character; the character data hub keeps one.
    /// </summary>
    public sealed class DungeonData : ObClassBase
    {
    }
}
