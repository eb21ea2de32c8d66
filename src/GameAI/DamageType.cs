namespace GameAI
{
    /// <summary>
    /// The kinds of damage an AI deals, indexing its damage table and the free_dmg_N columns.
    /// </summary>
    public enum DamageType
    {
        DMG_NORMAL = 0,
        DMG_SPIT = 1,
        DMG_BERSERK = 2,
        DMG_SHOOT = 3,
        DMG_IDX4 = 4,
        DMG_RAD = 5,
        DMG_BURN = 6,
        DMG_NUM = 7,
    }
}
