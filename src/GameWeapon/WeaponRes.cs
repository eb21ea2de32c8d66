namespace GameWeapon
{
    /// <summary>
    /// Type names of the drops (WeaponDrop classes) weapons leave when they are dropped.
    /// </summary>
    public static class WeaponRes
    {
        /// <summary>
        /// A C4 dropped from the hand is planted: a WeaponDropC4.
        /// </summary>
        public static readonly string InHand = typeof(WeaponDropC4).FullName;
    }
}
