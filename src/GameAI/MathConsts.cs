namespace GameAI
{
    /// <summary>
    /// Distances the AI code measures against.
    /// </summary>
    public static class MathConsts
    {
        /// <summary>
        /// A distance that counts as very far away: the same as PawnBase.GetDistanceTo gives for a
        /// missing target.
        /// </summary>
        public const float FarAwayDistance = 10000.0f;
    }
}
