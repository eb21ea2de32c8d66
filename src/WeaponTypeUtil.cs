/// <summary>
/// Classifies weapon type ids by the item type that ItemTypeUtil.ParseItemType reads from their
/// high bits. One fixed id marks the empty weapon, the cutter type marks melee, and
/// GetWeaponGroupId sorts item types into firearm, melee or throw groups.
/// </summary>
public class WeaponTypeUtil
{
    public const int NullWeaponTypeId = 286736;

    /// <summary>
    /// This is an exact comparison with the constant; no item type is parsed.
    /// </summary>
    public static bool IsNullWeapon(int weaponTypeId)
    {
        return (NullWeaponTypeId == weaponTypeId);
    }
    /// <summary>
    /// 判断是否近战武器
    /// </summary>
    /// <param name="weaponTypeId"></param>
    /// <returns></returns>
    public static bool IsCloseInWeapon(int weaponTypeId)
    {

        // ParseItemType casts the id to uint and shifts it right by 22, so only bits 22 and above
        // decide the result.
        ItemType type = ItemTypeUtil.ParseItemType(weaponTypeId);
        return type == ItemType.TID_WEAPON_CUTTER;
    }

    public static int GetWeaponGroupId(int weaponTypeId)
    {
        // This initial value is always overwritten by the switch, because the default case assigns
        // Throw.
        int groupId = (int)ClientDef.WeaponGroupType.NumInvalid;

        ItemType itemType = ItemTypeUtil.ParseItemType(weaponTypeId);
        switch (itemType)
        {
            case ItemType.TID_WEAPON_PISTOL:
            case ItemType.TID_WEAPON_HEAVY:
            case ItemType.TID_WEAPON_LMG:
            case ItemType.TID_WEAPON_ASR:
            case ItemType.TID_WEAPON_SR:
            case ItemType.TID_WEAPON_HGL:
            {
                groupId = (int)ClientDef.WeaponGroupType.FirearmAndWeapon;
            }
            break;
            case ItemType.TID_WEAPON_CUTTER:    // 近战
            {
                groupId = (int)ClientDef.WeaponGroupType.Melee;
            }
            break;
            // Any item type not listed above, even one that is not a weapon, is grouped as Throw.
            default:
            {
                groupId = (int)ClientDef.WeaponGroupType.Throw;
            }
            break;
        }

        return groupId;
    }
}
