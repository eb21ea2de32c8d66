namespace Gameplay
{
    /// <summary>
    /// Holds the daily shop of the character; the character data hub keeps one.
    /// </summary>
    public sealed class DayShopData : ObClassBase
    {
    }
}
