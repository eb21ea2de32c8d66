using CSVData;

/// <summary>
/// Gift items (a sign-in box's reward is one): the contents of a gift, read from the ItemPack
/// table by the gift's item type id.
/// </summary>
public class ItemPropGift
{
    private static ItemPropGift mInstance;

    /// <summary>
    /// A gift box: the pack of items it holds.
    /// </summary>
    public class SignInBoxData
    {
        public ItemPackCSV.ItemPackData Pack;
    }

    public static ItemPropGift Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new ItemPropGift();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Returns null for a type id that has no ItemPack row.
    /// </summary>
    public SignInBoxData GetBoxData(uint typeId)
    {
        ItemPackCSV.ItemPackData pack = ItemPackCSV.Instance.GetItem(typeId);
        if (pack == null)
        {
            return null;
        }
        SignInBoxData data = new SignInBoxData();
        data.Pack = pack;
        return data;
    }
}
