using UnityEngine;

namespace GameAI
{
    /// <summary>
    /// A marker placed in a boss scene where missiles land: the boss phase it belongs to, its
    /// group within the phase (counted from 1) and the blast radius around it.
    /// </summary>
    public class BossMissileTarget : MonoBehaviour
    {
        public int phase;
        public int group;
        public float radius;
    }
}
