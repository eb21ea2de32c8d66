namespace GameAI
{
    /// <summary>
    /// Keys of the titan creature part table.
    /// </summary>
    public static class TitanUtil
    {
        /// <summary>
        /// A part key is body shape * INT_WEAPONID_PARTID_DIVIDE + the weapon's action type, as the
        /// other body-shape animation keys are built (body shape * 1000 + weapon key).
        /// </summary>
        public const int INT_WEAPONID_PARTID_DIVIDE = 1000;
    }
}
