using GamePlayAchieve;

namespace GameBase
{
    /// <summary>
    /// Game-wide values of the local battle: the achievement slots a battle has, and the fuben
    /// ids that the map logic treats specially.
    /// </summary>
    public class Global
    {
        /// <summary>
        /// One slot per achievement position.
        /// </summary>
        public const int ConstAchieveCountMaxInGamePlay = (int)AchievePos.Count;

        /// <summary>
        /// Fuben ids of the crystal map (crosshair training) and the doorway map (no crosshair);
        /// their ids are not in the source, so no fuben is taken for them.
        /// </summary>
        public const int FB_ID_CRYSTAL = -1;
        public const int FB_ID_DOORWAY = -2;

    }
}
