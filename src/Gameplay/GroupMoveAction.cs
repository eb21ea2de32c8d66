/*
 * Holds the state of a group move action built on ActionBase: a modifier, a list of other
 * entities, a priority level, a start time, a wait time and two flags. The constructor only
 * creates the empty agents list. Priority levels wrap numbers read from the constant table.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public sealed partial class GroupMoveAction : ActionBase
    {
        private Modifier03 modifier;
        private List<Entity2> agents;
        private PriorityLevel priority;
        private float startTime;
        private bool isMoving;
        private float waitTime;
        private bool isDone;

        public GroupMoveAction(Animation anim, Entity2 owner) : base(anim, owner)
        {
            agents = new List<Entity2>();
        }

        private partial struct PriorityLevel
        {
            private uint value;

            /// <summary>
            /// Wraps a raw table value.
            /// </summary>
            public static PriorityLevel FromValue(int a)
            {
                PriorityLevel r;
                // Under the default unchecked cast, a negative table value wraps to a large uint.
                r.value = (uint)a;
                return r;
            }
            public static PriorityLevel PriorityLow = FromValue(ConstantTable.GetInt(45962));
            public static PriorityLevel PriorityMid = FromValue(ConstantTable.GetInt(45966));
            public static PriorityLevel PriorityHigh = FromValue(ConstantTable.GetInt(45970));
            public static PriorityLevel PriorityTop = FromValue(ConstantTable.GetInt(45974));
        }
    }
}
