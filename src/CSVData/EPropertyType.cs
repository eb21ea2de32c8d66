namespace CSVData
{
    /// <summary>
    /// Slots of ItemEquipData.PropertyBase/Delta, read from the table's PropertyBase{i} and
    /// PropertyDelta{i} columns for every i from EPT_Min up to EPT_Max. The members between are
    /// the properties the weapon loader, the pawns and the item panels ask for: gun and melee
    /// stats, then the armour's life, armour and bonuses, then the weapon panel's stats.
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
        E_ShootInterval,
        E_Melee_ShootInterval,
        E_MaxHp,
        E_Armor,
        E_AddSpeed,
        E_AddReloadSpeed,
        E_AddPropProperty,
        E_AddPropCoolDown,
        E_Durability,
        E_Spread,
        E_Penetration,
        E_Recoil,
        E_RecoilRecovery,
        E_MinShockDistance,
        EPT_Max
    }
}
