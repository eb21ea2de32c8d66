namespace NetGame.Data
{
    /// <summary>
    /// Indexes of the weapon values in ItemEquipData.PropertyBase/Delta that levels and sockets raise.
    /// </summary>
    public enum PropertyType
    {
        E_DamageFactor,
        E_CriticalHitRate,
        E_BulletCount,
        E_ReloadTime,
        E_RefillRate,
        E_Melee_DamageFactor,
        E_Melee_CriticalHitRate,
        E_Melee_Range,
        E_Melee_FireWidth
    }
}
