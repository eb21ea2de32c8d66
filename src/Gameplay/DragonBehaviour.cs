/*
 * Runs a dragon's attack as two coroutines. TargetScanRoutine waits 0.3 s, then every 0.1 s sets
 * __targetToTouch to the player pawn if it is alive, within eex + 5 units, inside a
 * distance-dependent view angle and not blocked by BlockPlayer geometry. The scan ends when the
 * pawn dies, the action finishes or a Berserk phase outlasts __berserkDuration. It then either
 * starts GrenadeThrowRoutine or clears __isInAttack. GrenadeThrowRoutine plays childGrenade,
 * throws six grenades 0.04 s apart and clears __isInAttack 1.5 s later.
 */
using GameAI;
using GameBase;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// 大龙攻击动画对象
    /// </summary>
    public sealed partial class DragonBehaviour : ActionBase
    {
        private partial struct DragonPhase : ObClassBase
        {
            private uint value;

            /// <summary>
            /// Wraps a raw table value.
            /// </summary>
            public static DragonPhase FromValue(int a)
            {
                DragonPhase r;
                r.value = (uint)a;
                return r;
            }

            /// <summary>
            /// Two values are equal when they wrap the same raw value.
            /// </summary>
            public static bool AreEqual(DragonPhase a, DragonPhase b)
            {
                return a.value == b.value;
            }
            public static DragonPhase Idle = FromValue(0);
            public static DragonPhase Berserk = FromValue(1);
        }

        public DragonBehaviour(Animation a, Entity2 b) : base(a, b)
        {
        }

        string walk = "walk";

        AttackController __ps;

        float __distanceToTarget;

        bool __cacheYieldStatus;

        float __distanceToCanAttack;

        Vector3 __startHeadPosition;

        float __berserkDuration;

        bool __isMoving;

        Vector3 __cacheMoveTargetPosition;

        DragonPhase __phase;

        float __berserkStartTime;

        bool __isInAttack;

        GameObject _enemyObj;

        PawnBase __targetToTouch;

        float __attackRange;

        IEnumerator TargetScanRoutine()
        {
            // "as" gives null for any pawn that is not an AIdragonLv1, and the IsBerserkState read
            // after the loop needs a non-null result.
            var dragonAI = owner.GetPawn() as GameAI.AIdragonLv1;
            yield return new WaitForSeconds(0.3f);

            owner.RotMdl.IsDisabled = true;
            //找到主目标
            PawnBase target = GameGlobals.Player.Entity.GetPawn();
            // Worked numbers: with eex 10 and eey 5, maxRange is 15, slope 0.1 and intercept 88.5,
            // so the allowed angle off forward is 89 degrees at distance 5, 89.5 at 10 and 90 at
            // 15.
            float maxRange = owner.Behavior.eex + 5.0f;
            float slope = 1.0f / (maxRange - owner.Behavior.eey);
            float intercept = 90.0f - slope * maxRange;

            while (!owner.GetPawn().Dead && !IsFinished())
            {
                // Cleared at the start of every tick, so it names the target only while the target
                // is currently seen.
                __targetToTouch = null;
                if (!target.Dead)
                {
                    float distance = target.GetDistanceTo(owner.GetPawn());
                    if (distance < maxRange)
                    {
                        Vector3 origin = owner.GetPawn().Position;
                        Vector3 forward = owner.GetPawn().Transform.forward;
                        Vector3 direction = (target.Position - origin).normalized;


                        var dot = Vector3.Dot(direction, forward);
                        float threshold = slope * distance + intercept;

                        //根据距离映射角度到一个函数
                        if (dot >= 0f)
                        {
                            // Acos of the dot gives the angle in radians, converted here to
                            // degrees; a target 30 degrees off forward passes whenever the
                            // threshold is at least 30.
                            if (threshold >= Mathf.Acos(dot) * 180.0f / Mathf.PI)
                            {
                                direction = target.CenterPosition - owner.GetPawn().CenterPosition;
                                // A hit on BlockPlayer layers between the two centres means the
                                // line is blocked, so the target stays unset this tick.
                                if (false == Physics.Raycast(owner.GetPawn().CenterPosition, direction.normalized, out RaycastHit hitInfo, direction.magnitude, ELayerMask.BlockPlayer))
                                {
                                    __targetToTouch = target;
                                }
                            }
                        }
                    }
                }
                yield return new WaitForSeconds(0.1f);

                if (DragonPhase.AreEqual(__phase, DragonPhase.Berserk))
                {
                    // realtimeSinceStartup ignores time scale, and the timeout is tested only in
                    // the Berserk phase; in Idle the scan runs until the pawn dies or the action
                    // finishes.
                    if (Time.realtimeSinceStartup - __berserkStartTime > __berserkDuration)
                    {
                        break;
                    }
                }
            }

            owner.RotMdl.IsDisabled = false;
            __targetToTouch = null;
            if (dragonAI.IsBerserkState)
            {
                // The grenade routine runs on the pawn, and in the berserk case it, not this
                // routine, clears __isInAttack.
                Coroutine _ = owner.GetPawn().StartCoroutine(GrenadeThrowRoutine());
            }
            else
            {
                __isInAttack = false;
            }
        }

        IEnumerator GrenadeThrowRoutine()
        {
            var animName = "childGrenade";
            this.owner.CachedAnim[animName].layer = 1;
            owner.CachedAnim.Play(animName);
            yield return new WaitForSeconds(0.2f);


            var dragonAI = owner.GetPawn() as GameAI.AIdragonLv1;
            if (owner.GetPawn().Dead == false)
            {
                if (IsFinished() == false)
                {
                    var spawnPosition = ((AIdragon)this.owner.GetPawn()).GetEyePosition() + Vector3.up;
                    Vector3 forward = owner.GetPawn().Transform.forward;
                    Vector3 right = owner.GetPawn().Transform.right;
                    // Degrees converted to radians, so -10 becomes about -0.1745; these are used
                    // as sideways weights on right, not as rotation angles.
                    float[] angles = new float[] {
                        -10.0f / 360.0f * 2 * Mathf.PI,
                        -20.0f / 360.0f * 2 * Mathf.PI,
                        -25.0f / 360.0f * 2 * Mathf.PI,
                        -35.0f / 360.0f * 2 * Mathf.PI,
                        -40.0f / 360.0f * 2 * Mathf.PI,
                        -50.0f / 360.0f * 2 * Mathf.PI
                    };
                    for (var index = 0; index < 6; index++)
                    {
                        // For the first grenade the unnormalised direction is forward - 0.1745
                        // right + 0.8 up; each later grenade leans further toward -right.
                        var throwDir = forward + right * angles[index] + Vector3.up * 0.8f;
                        throwDir.Normalize();

                        var grenade = owner.GetPawn().GameLevel.Spawn<DragonGrenade>(owner.GetPawn(), spawnPosition, Quaternion.identity, false, null);
                        grenade.transform.forward = throwDir;
                        grenade.Transform.Rotate(grenade.transform.right, 30.0f, Space.World);
                        grenade.Velocity = grenade.transform.forward * 15.0f;
                        grenade.Damage = owner.GetAtk();
                        yield return new WaitForSeconds(0.04f);
                    }
                }
            }
            // Reached even when the pawn died or the action finished, so __isInAttack is still
            // cleared 1.5 s later.
            yield return new WaitForSeconds(1.5f);
            __isInAttack = false;
        }


    }
}
