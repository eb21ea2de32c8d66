namespace GameBase
{
    /// <summary>
    /// Multiplier of the push a killing hit gives the ragdoll, by the kind of item that dealt it.
    /// The scales per kind are not in the source, so every kind pushes with the plain force.
    /// </summary>
    public enum DeathForceScale
    {
        NORMAL = 1,
        WEAPON = NORMAL,
        HIT_PACK = NORMAL,
        PLANT = NORMAL,
        TRAP_BOOM = NORMAL,
        TRAP_REMOTE = NORMAL,
        BULLET = NORMAL,
        ARROW = NORMAL
    }
}
