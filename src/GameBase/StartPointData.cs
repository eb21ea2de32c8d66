using UnityEngine;

namespace GameBase
{
    /// <summary>
    /// Where a player (re)spawns: the pose of a scene StartPoint and the vehicle NPC it stands on.
    /// </summary>
    public class StartPointData
    {
        /// <summary>
        /// Used when the level has no start point: the world origin.
        /// </summary>
        public static readonly StartPointData DefaultPoint = new StartPointData();

        public Vector3 Pos = Vector3.zero;
        public Quaternion Rot = Quaternion.identity;
        public int VehicleNpcId;
        public int MainlandId;
    }
}
