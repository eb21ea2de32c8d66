namespace GameAI
{
    /// <summary>
    /// The first world boss. Its storm (WorldBoss1Storm) plays the boss's own clips, and the
    /// player's auto-aim does not lock on to it.
    /// </summary>
    public class AIworldBoss1 : AIPawn
    {
    }
}
