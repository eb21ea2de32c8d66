namespace GameBase
{
    /// <summary>
    /// Fixed values of the level rules.
    /// </summary>
    public static class OutlandDefine
    {
        /// <summary>
        /// MaxScore before any enemy has added its score: nothing to show.
        /// </summary>
        public const int NOT_SHOW_MAX_SCORE_STATE = 0;

        /// <summary>
        /// Which PLAYER position point the enemy player (arena) spawns at.
        /// </summary>
        public const int ENEMY_PLAYER_INDEX_OF_PBOINT_ARRAY = 0;
    }
}
