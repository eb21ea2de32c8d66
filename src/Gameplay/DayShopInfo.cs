namespace Gameplay
{
    /// <summary>
    /// One offer of the daily shop: its group and, per item of the offer, the item's ULid, the
    /// count, and the coin family and amount it costs.
    /// </summary>
    public class DayShopInfo
    {
        public int Group;
        public uint[] ItemULid;
        public int[] Count;
        public ECoinFamily[] CostType;
        public int[] CostCount;
    }
}
