namespace GameAI
{
    /// <summary>
    /// Questions about an AIType. Monsters are the normal, elite and boss NPCs; enemy players,
    /// mercenaries and performers are not.
    /// </summary>
    public static class AITypeTools
    {
        public static bool IsMonster(AIType type)
        {
            return type == AIType.Normal || type == AIType.Elite || type == AIType.Boss;
        }
    }
}
