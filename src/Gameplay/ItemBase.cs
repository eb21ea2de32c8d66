namespace Gameplay
{
    /// <summary>
    /// Values of the item table's ItemType column (ItemBaseData.ItemType).
    /// </summary>
    public static class ItemBase
    {
        /// <summary>
        /// The item kinds the code tests; each value is the kind's ItemType cell, which is also
        /// the localization key of the kind's name.
        /// </summary>
        public static class ES_ItemType
        {
            public const string E_ItemType_StarFragment = "E_ItemType_StarFragment";
        }
    }
}
