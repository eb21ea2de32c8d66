namespace GameAI
{
    /// <summary>
    /// The wizard's lobbed projectile; its area is the blast radius it was given.
    /// </summary>
    public class AIWizProjectile : AISpitProjectile
    {
        public float areaRadius
        {
            get { return blastRadius; }
        }
    }
}
