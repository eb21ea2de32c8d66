/*
 * Holds the state of a death action built on ActionBase: a modifier, a target and its direction,
 * start and last positions, timing, a phase value and an effect object. The constructor only
 * passes the animation and the owner to the base. Phases wrap numbers read from the constant
 * table.
 */
using UnityEngine;
using GameAI;
using GameBase;

namespace Gameplay
{
    public sealed partial class DeathAction : ActionBase
    {
        private Modifier04 modifier;
        private string animationName;
        private float startTime;
        private float duration;
        private Destroyable target;
        private Vector3 targetDirection;
        private Vector3 startPosition;
        private bool isDone;
        private Vector3 lastPosition;
        private DeathPhase phase;
        private GameObject effect;

        public DeathAction(Animation anim, Entity2 owner) : base(anim, owner)
        {
        }

        private partial struct DeathPhase
        {
            private uint value;

            /// <summary>
            /// Wraps a raw table value.
            /// </summary>
            public static DeathPhase FromValue(int a)
            {
                DeathPhase r;
                // Under the default unchecked cast, a negative table value wraps to a large uint.
                r.value = (uint)a;
                return r;
            }
            public static DeathPhase DeathPhaseOne = FromValue(ConstantTable.GetInt(47362));
            public static DeathPhase DeathPhaseTwo = FromValue(ConstantTable.GetInt(47366));
            public static DeathPhase DeathPhaseThree = FromValue(ConstantTable.GetInt(47370));
        }
    }
}
