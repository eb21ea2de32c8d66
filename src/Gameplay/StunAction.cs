/*
 * Holds the state of a stun action built on ActionBase: a modifier, a target and its direction,
 * start and last positions, timing, a phase value and an effect object. The constructor only
 * passes the animation and the owner to the base. Phases wrap numbers read from the constant
 * table.
 */
using UnityEngine;
using GameAI;
using GameBase;

namespace Gameplay
{
    public sealed partial class StunAction : ActionBase
    {
        private Modifier02 modifier;
        private string animationName;
        private float startTime;
        private float duration;
        private Destroyable target;
        private Vector3 targetDirection;
        private Vector3 startPosition;
        private bool isDone;
        private Vector3 lastPosition;
        private StunPhase phase;
        private GameObject effect;

        public StunAction(Animation anim, Entity2 owner) : base(anim, owner)
        {
        }

        private partial struct StunPhase
        {
            private uint value;

            /// <summary>
            /// Wraps a raw table value.
            /// </summary>
            public static StunPhase FromValue(int a)
            {
                StunPhase r;
                // Under the default unchecked cast, a negative table value wraps to a large uint.
                r.value = (uint)a;
                return r;
            }
            public static StunPhase StunPhaseOne = FromValue(ConstantTable.GetInt(47062));
            public static StunPhase StunPhaseTwo = FromValue(ConstantTable.GetInt(47066));
            public static StunPhase StunPhaseThree = FromValue(ConstantTable.GetInt(47070));
        }
    }
}
