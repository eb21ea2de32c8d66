/*
 * Holds the state of a charge action built on ActionBase: a modifier, a target and its direction,
 * start and last positions, timing, a phase value and an effect object. The constructor only
 * passes the animation and the owner to the base. Phases wrap numbers read from the constant
 * table.
 */
using UnityEngine;
using GameAI;
using GameBase;

namespace Gameplay
{
    public sealed partial class ChargeAction : ActionBase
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
        private ChargePhase phase;
        private GameObject effect;

        public ChargeAction(Animation anim, Entity2 owner) : base(anim, owner)
        {
        }

        private partial struct ChargePhase
        {
            private uint value;

            /// <summary>
            /// Wraps a raw table value.
            /// </summary>
            public static ChargePhase FromValue(int a)
            {
                ChargePhase r;
                // Under the default unchecked cast, a negative table value wraps to a large uint.
                r.value = (uint)a;
                return r;
            }
            public static ChargePhase ChargePhaseOne = FromValue(ConstantTable.GetInt(46926));
            public static ChargePhase ChargePhaseTwo = FromValue(ConstantTable.GetInt(46930));
            public static ChargePhase ChargePhaseThree = FromValue(ConstantTable.GetInt(46934));
        }
    }
}
