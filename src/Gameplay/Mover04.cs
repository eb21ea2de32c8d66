using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Options for a move: where to go and how close to stop.
    /// </summary>
    public sealed class Mover04
    {
        public Vector3 Destination;
        public float StoppingDistance;

        public static Mover04 Create()
        {
            return new Mover04();
        }
    }
}
