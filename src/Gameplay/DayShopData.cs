namespace Gameplay
{
    /// <summary>
    /// Holds the daily shop of the character; the character data hub keeps one.
    /// </summary>
    public sealed class DayShopData : ObClassBase
    {
        /// <summary>
        /// An offer of the daily shop with the buy state of its first item (0 while it can still be
        /// bought), as the shop's list shows it.
        /// </summary>
        public class DayShopItem : IEndlessDataProvider
        {
            public DayShopInfo Info;
            public int Item1BuyState;

            public object GetData()
            {
                return this;
            }
        }
    }
}
