/*
 * Holds the state of a taunt action built on ActionBase: a modifier, a target and its direction,
 * start and last positions, timing, a phase value and an effect object. The constructor only
 * passes the animation and the owner to the base. Phases wrap numbers read from the constant
 * table.
 */
using UnityEngine;
using GameAI;
using GameBase;

namespace Gameplay
{
    public sealed partial class TauntAction : ActionBase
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
        private TauntPhase phase;
        private GameObject effect;

        public TauntAction(Animation anim, Entity2 owner) : base(anim, owner)
        {
        }

        private partial struct TauntPhase
        {
            private uint value;

            /// <summary>
            /// Wraps a raw table value.
            /// </summary>
            public static TauntPhase FromValue(int a)
            {
                TauntPhase r;
                // Under the default unchecked cast, a negative table value wraps to a large uint.
                r.value = (uint)a;
                return r;
            }
            public static TauntPhase TauntPhaseOne = FromValue(ConstantTable.GetInt(46786));
            public static TauntPhase TauntPhaseTwo = FromValue(ConstantTable.GetInt(46790));
            public static TauntPhase TauntPhaseThree = FromValue(ConstantTable.GetInt(46794));
        }
    }
}
