namespace Gameplay
{
    /// <summary>
    /// The loot monster table. Only its row type is used so far: the boss cache keeps the row of
    /// the boss being fought.
    /// </summary>
    public class LootMonsterCsv
    {
        public class LootMonsterData
        {
        }
    }
}
