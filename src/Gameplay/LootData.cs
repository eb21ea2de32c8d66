namespace Gameplay
{
    /// <summary>
    /// Holds the loot the character collected in a level; the character data hub keeps one.
    /// </summary>
    public sealed class LootData : ObClassBase
    {
    }
}
