/*
 * Holds the state of a retreat action built on ActionBase: a mover, a clip name, timing, start and
 * retreat positions, a phase value and an effect object. The constructor only passes the animation
 * and the owner to the base. Phases wrap numbers read from the constant table.
 */
using UnityEngine;

namespace Gameplay
{
    public sealed partial class RetreatAction : ActionBase
    {
        private Mover02 mover;
        private string animationName;
        private float startTime;
        private float duration;
        private Vector3 retreatPosition;
        private bool isDone;
        private Vector3 startPosition;
        private RetreatPhase phase;
        private GameObject effect;

        public RetreatAction(Animation anim, Entity2 owner) : base(anim, owner)
        {
        }

        private partial struct RetreatPhase
        {
            private uint value;

            /// <summary>
            /// Wraps a raw table value.
            /// </summary>
            public static RetreatPhase FromValue(int a)
            {
                RetreatPhase r;
                // Under the default unchecked cast, a negative table value wraps to a large uint.
                r.value = (uint)a;
                return r;
            }
            public static RetreatPhase RetreatPhaseOne = FromValue(ConstantTable.GetInt(46642));
            public static RetreatPhase RetreatPhaseTwo = FromValue(ConstantTable.GetInt(46646));
            public static RetreatPhase RetreatPhaseThree = FromValue(ConstantTable.GetInt(46650));
        }
    }
}
