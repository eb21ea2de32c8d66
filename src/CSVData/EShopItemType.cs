namespace CSVData
{
    /// <summary>
    /// Detail types (column "detailType") of the shop rows of the item biz table.
    /// </summary>
    public enum EShopItemType
    {
        EShopItem_Prop
    }
}
