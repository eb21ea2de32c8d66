namespace GameWeapon
{
    /// <summary>
    /// The skills a weapon mounts as fire modes; a skill's value is the ammo mode it fires from (0
    /// the primary ammo, 1 the secondary).
    /// </summary>
    public enum SkillId
    {
        SKILL_AUTO_AIMING = 0,
        SKILL_BURST_FIRE = 1,
        SKILL_FLAME = 0,
    }
}
