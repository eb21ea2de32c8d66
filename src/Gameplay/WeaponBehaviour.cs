/*
 * WeaponBehaviour is an ActionBase whose constructor starts it with an empty attack type and a
 * shot count of zero; WeaponPhase wraps raw values 0, 1 and 2 as Ready, Firing and Reloading.
 */
using GameAI;
using UnityEngine;
using GameBase;

namespace Gameplay
{
    public sealed partial class WeaponBehaviour : ActionBase
    {
        public WeaponBehaviour(Animation a, Entity2 b) : base(a, b)
        {
            __curAttackType = string.Empty;
            __shotCount = 0;
        }
        NonTriggerEvent __pf;
        string __curAttackType;

        float __distanceToTarget;

        int __shotCount;

        /// <summary>
        /// The constructor leaves this unset, so a fresh instance holds raw 0, the same value as
        /// WeaponPhase.Ready.
        /// </summary>
        WeaponPhase __phase;

        float __chaseAlertDistance;

        float __distanceToCanAttack;

        float __startAttackMinDistance;

        GameBase.Weapon __weapon;

        private partial struct WeaponPhase : ObClassBase
        {
            private uint value;

            /// <summary>
            /// Wraps a raw table value.
            /// </summary>
            public static WeaponPhase FromValue(int a)
            {
                WeaponPhase r;
                r.value = (uint)a;
                return r;
            }
            public static WeaponPhase Ready = FromValue(0);
            public static WeaponPhase Firing = FromValue(1);
            public static WeaponPhase Reloading = FromValue(2);
        }
    }
}
