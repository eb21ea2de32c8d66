namespace Gameplay
{
    /// <summary>
    /// Holds the tower progress of the character; the character data hub keeps one.
    /// </summary>
    public sealed class TowerData : ObClassBase
    {
    }
}
