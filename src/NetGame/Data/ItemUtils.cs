namespace NetGame.Data
{
    /// <summary>
    /// Equipment constants of the net weapon data.
    /// </summary>
    public static class ItemUtils
    {
        /// <summary>
        /// The level an item or socket starts at, and the Hole of an item's own row in ItemEquip.
        /// </summary>
        public const int ITEM_HOLE_BASE_LEVEL = 0;
    }
}
