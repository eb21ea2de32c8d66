namespace GameAI
{
    /// <summary>
    /// The fire mode an AI weapon's component is set up in; the value is the weapon's mode index.
    /// </summary>
    public enum WeaponStatus
    {
        LaserShoot = 0,
    }
}
