namespace GameAI
{
    /// <summary>
    /// Base of the dragons; the dragon behaviour reads their eye position through this type.
    /// </summary>
    public class AIdragon : AIPawn
    {
    }
}
