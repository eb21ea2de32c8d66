using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Sent to an entity's behaviour listeners when its pawn fires: the direction of the shot and
    /// the target, if one was aimed at.
    /// </summary>
    public sealed class FireEvent : EntityBehaviour
    {
        public Vector3 Direction;
        public Entity2 Target;

        public override void Reset()
        {
            base.Reset();
            Direction = Vector3.zero;
            Target = null;
        }
    }
}
