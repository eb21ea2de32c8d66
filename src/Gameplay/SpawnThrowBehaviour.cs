/*
 * Declares SpawnThrowBehaviour, an ActionBase whose constructor only forwards its Animation and
 * Entity2 to the base. It holds distance, movement and pause fields, a SpawnThrowObject reference
 * and a SpawnPhase value type whose Spawn and Throw constants wrap 0 and 1.
 */
using UnityEngine;

namespace Gameplay
{
    public sealed partial class SpawnThrowBehaviour : ActionBase
    {
        public SpawnThrowBehaviour(Animation a, Entity2 b) : base(a, b)
        {
        }
        AttackController __ps;
        float __distanceToTarget;

        bool __cacheYieldStatus;

        float __distanceToCanAttack;

        Vector3 __startHeadPosition;

        float __startAttackMinDistance;

        bool __isMoving;

        Vector3 __cacheMoveTargetPosition;

        private partial struct SpawnPhase : ObClassBase
        {
            private uint value;

            /// <summary>
            /// Wraps a raw table value.
            /// </summary>
            public static SpawnPhase FromValue(int a)
            {
                SpawnPhase r;
                r.value = (uint)a;
                return r;
            }
            public static SpawnPhase Spawn = FromValue(0);
            public static SpawnPhase Throw = FromValue(1);
        }

        /// <summary>
        /// Holds a raw 0 until assigned, the same value as SpawnPhase.Spawn.
        /// </summary>
        SpawnPhase __phase;

        float __pauseTimer;

        SpawnThrowObject __prefabThrow;

    }
}
