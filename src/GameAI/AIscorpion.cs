using UnityEngine;

namespace GameAI
{
    /// <summary>
    /// The scorpion: its spit attack (ScorpionSpitAttack) fires one shot from each of its fire
    /// points in turn.
    /// </summary>
    public class AIscorpion : AIPawn
    {
        /// <summary>
        /// The fire points, one per shot of a volley (set on the prefab).
        /// </summary>
        public Transform[] FirePosList;
    }
}
