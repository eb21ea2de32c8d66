/*
 * Holds the state of an alert action built on ActionBase: a modifier, a list of other entities, a
 * stage value, timing fields, flags and the name of the clip it plays. The constructor only
 * creates the empty agents list. Stages wrap numbers read from the constant table.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public sealed partial class AlertAction : ActionBase
    {
        private Modifier03 modifier;
        private List<Entity2> agents;
        private AlertStage stage;
        private float startTime;
        private bool isAlerted;
        private bool isMoving;
        private float waitTime;
        private bool isDone;
        /// <summary>
        /// Field initialisers run before the base constructor, so this name is read from the string
        /// table first.
        /// </summary>
        private string animationName = StringTable.GetString(32221);

        public AlertAction(Animation anim, Entity2 owner) : base(anim, owner)
        {
            agents = new List<Entity2>();
        }

        private partial struct AlertStage
        {
            private uint value;

            /// <summary>
            /// Wraps a raw table value.
            /// </summary>
            public static AlertStage FromValue(int a)
            {
                AlertStage r;
                // The int is cast to uint, so a negative table value wraps to a large one under
                // the default unchecked cast.
                r.value = (uint)a;
                return r;
            }
            public static AlertStage AlertStageOne = FromValue(ConstantTable.GetInt(46286));
            public static AlertStage AlertStageTwo = FromValue(ConstantTable.GetInt(46290));
            public static AlertStage AlertStageThree = FromValue(ConstantTable.GetInt(46294));
            public static AlertStage AlertStageFour = FromValue(ConstantTable.GetInt(46298));
            public static AlertStage AlertStageFive = FromValue(ConstantTable.GetInt(46302));
            public static AlertStage AlertStageSix = FromValue(ConstantTable.GetInt(46306));
            public static AlertStage AlertStageSeven = FromValue(ConstantTable.GetInt(46310));
        }
    }
}
