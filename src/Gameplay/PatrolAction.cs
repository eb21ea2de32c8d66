/*
 * Holds the state of a patrol action built on ActionBase: a modifier, a list of other entities, a
 * stage value, timing fields, flags and the name of its clip. The constructor only creates the
 * empty agents list. Stages wrap numbers read from the constant table.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public sealed partial class PatrolAction : ActionBase
    {
        private Modifier03 modifier;
        private List<Entity2> agents;
        private PatrolStage stage;
        private float startTime;
        private bool isMoving;
        private float waitTime;
        private bool isDone;
        /// <summary>
        /// Field initialisers run before the base constructor, so this name is read first.
        /// </summary>
        private string animationName = StringTable.GetString(29528);

        public PatrolAction(Animation anim, Entity2 owner) : base(anim, owner)
        {
            agents = new List<Entity2>();
        }

        private partial struct PatrolStage
        {
            private uint value;

            /// <summary>
            /// Wraps a raw table value.
            /// </summary>
            public static PatrolStage FromValue(int a)
            {
                PatrolStage r;
                // Under the default unchecked cast, a negative table value wraps to a large uint.
                r.value = (uint)a;
                return r;
            }
            public static PatrolStage PatrolStageOne = FromValue(ConstantTable.GetInt(46518));
            public static PatrolStage PatrolStageTwo = FromValue(ConstantTable.GetInt(46522));
            public static PatrolStage PatrolStageThree = FromValue(ConstantTable.GetInt(46526));
            public static PatrolStage PatrolStageFour = FromValue(ConstantTable.GetInt(46530));
        }
    }
}
