using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Makes the behaviour events pawns send, from the pools.
    /// </summary>
    public static class BehaviorEventFactory
    {
        /// <summary>
        /// A fire event along the given direction, at the given target or none.
        /// </summary>
        public static FireEvent CreateFireEvent(Vector3 direction, Entity2 target)
        {
            FireEvent evt = BehaviourPool<FireEvent>.Acquire();
            evt.Direction = direction;
            evt.Target = target;
            return evt;
        }

        public static FireEvent CreateFire(Vector3 direction, Entity2 target) { return CreateFireEvent(direction, target); }

        public static FireEvent CreateFiringEvent(Vector3 direction, Entity2 target) { return CreateFireEvent(direction, target); }
    }
}
