/// <summary>
/// Decodes packed item type ids and converts between table ids and type ids.
/// </summary>
public class ItemTypeUtil
{
    /// <summary>
    /// The item type of the pixies, the crystal mines (CT_Dl, 地雷).
    /// </summary>
    public const uint PIXIE_TYPE_ID = (uint)ItemType.CT_Dl;

    public static ItemType ParseItemType(uint itemTypeId)
    {
        // Keeps the top 10 bits, bits 22 to 31.
        return (ItemType)(itemTypeId >> 22);
    }

    public static ItemType ParseItemType(int itemTypeId)
    {
        // The uint cast keeps the bit pattern, so negative ints decode through their high bits.
        return ParseItemType((uint)itemTypeId);
    }

    /// <summary>
    /// An id cell of a table; text that is not a number reads as 0.
    /// </summary>
    public static ItemType ParseItemType(string itemTypeId)
    {
        return ParseItemType(CastUtil.ParseUint(itemTypeId));
    }

    public static EItemClass ParseItemClass(uint itemTypeId)
    {
        // Keeps the top 6 bits, bits 26 to 31.
        return (EItemClass)(int)(itemTypeId >> 26);
    }

    public static EItemClass ParseItemClass(ItemType itemType)
    {
        // Shifts an ItemType value right by 4 to get its class.
        return (EItemClass)(int)((uint)itemType >> 4);
    }

    public static uint ParseItemOrder(uint itemTypeId)
    {
        // Two bits, bits 24 and 25, so the result is 0 to 3.
        return ((itemTypeId >> 24) & 3);
    }

    public static uint ParseItemFamily(uint itemTypeId)
    {
        // Twelve bits, bits 12 to 23, so the result is 0 to 4095.
        return ((itemTypeId >> 12) & 4095);
    }
    /// <summary>
    /// 物品唯一标识，物品等级，星级
    /// 物品类型为标识32-22
    /// </summary>
    //拿表格id除10
    public static uint ItemULidToTypeId(uint _uLId)
    {
        // Integer division drops the last digit, for example 53 becomes 5.
        return _uLId / 10;

    }
    //拿表格id/10的余再除3
    public static uint GetStarByItemULid(uint _uLId)
    {
        // Example: 53 % 10 = 3, and 3 / 3 = 1.
        return _uLId % 10 / 3;
    }

    //拿表格id 与10相除的余数
    public static uint GetLevelByItemULid(uint _uLId)
    {
        return _uLId % 10;
    }

    public static uint GetLevelByItemULidShow(uint _uLId)
    {
        // One-based value for display.
        return _uLId % 10 + 1;
    }

    public static uint ItemTypeToULId(uint _tId, uint _star = 1, uint _level = 0)
    {
        // Example: a type id of 5 with star 1 and level 0 gives 5*10 + 3 + 0 = 53.
        return _tId * 10 + _star * 3 + _level;
    }


    //item的类别，武器类别，子类别（小类），星级枚举，7位中的 3位level 
    //先算item的类别移20位，武器类别移16位，子类别移12位，star移动3位  乘 10 再加 _level
    public static uint MakeItemUniqueId(uint _class, uint _order, uint _family, uint _genus, EEquipStar _star, uint _level)
    {
        // Example: class 1 with all other inputs 0, star cast to 1 and level 0 gives (1<<20)*10 +
        // 3 = 10485763. Arithmetic is unchecked uint, so large inputs wrap.
        return ((_class << 20) + (_order << 16) + (_family << 12) + _genus) * 10 + (uint)((int)_star * 3) + _level;
    }

    public static bool IsPropertyItem(uint itemTypeId)
    {
        ItemType type = ParseItemType(itemTypeId);
        // Relies on every ItemType from TID_EXP to TID_VIT being declared contiguously.
        if (((type >= ItemType.TID_EXP) && (type <= ItemType.TID_VIT)))
        {
            return true;
        }
        return false;

    }
    public static bool IsPropItem(ItemType itemType)
    {
        if (((itemType >= ItemType.TID_EXP) && (itemType <= ItemType.TID_VIT)))
        {
            return true;
        }
        return false;

    }


}
