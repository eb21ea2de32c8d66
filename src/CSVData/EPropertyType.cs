namespace CSVData
{
    /// <summary>
    /// Slots of ItemEquipData.PropertyBase/Delta, read from the table's PropertyBase{i} and
    /// PropertyDelta{i} columns for every i from EPT_Min up to EPT_Max. The members between are
    /// the properties the weapon loader asks for.
    /// </summary>
    public enum EPropertyType
    {
        EPT_Min,
        E_DamageFactor = EPT_Min,
        E_CriticalHitRate,
        E_BulletCount,
        E_ReloadTime,
        E_RefillRate,
        E_Melee_DamageFactor,
        E_Melee_CriticalHitRate,
        E_Melee_Range,
        E_Melee_FireWidth,
        EPT_Max
    }
}
