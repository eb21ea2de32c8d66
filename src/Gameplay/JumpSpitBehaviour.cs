/*
 * Fires spit projectiles in volleys that grow with each run of JumpSpitShotRoutine, and lets
 * BerserkWaitRoutine end the action between volleys. The two routines coordinate through
 * __isPinch: the shot routine clears it while firing and sets it again afterwards. The wait
 * routine raises __enableAttack and polls every 0.2 s until __isPinch is true, then lowers
 * __enableAttack and calls Finish. Each shot crossfades the attack clip, waits 0.3 s, stops the
 * volley if either side is missing or dead, leads the target by its velocity and spawns an
 * AIJumpSpitProjectile at the mouth.
 */
using GameAI;
using GameBase;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Gameplay
{
    public sealed partial class JumpSpitBehaviour : ActionBase
    {
        bool __isPinch;
        int __spitCount;


        public JumpSpitBehaviour(Animation a, Entity2 b) : base(a, b)
        {
            // Starts true, so BerserkWaitRoutine finishes at its first check unless a volley is
            // under way.
            __isPinch = true;
        }
        AttackController __ps;
        float __distanceToTarget;

        bool __cacheYieldStatus;

        float __distanceToCanAttack;

        Vector3 __startHeadPosition;

        float __startAttackMinDistance;

        bool __isMoving;

        Vector3 __cacheMoveTargetPosition;

        private partial struct JumpSpitPhase : ObClassBase
        {
            private uint value;

            /// <summary>
            /// Wraps a raw table value.
            /// </summary>
            public static JumpSpitPhase FromValue(int a)
            {
                JumpSpitPhase r;
                r.value = (uint)a;
                return r;
            }
            public static JumpSpitPhase Jump = FromValue(0);
            public static JumpSpitPhase Spit = FromValue(1);
        }

        JumpSpitPhase __phase;

        float __pauseTimer;

        bool __enableAttack;

        IEnumerator BerserkWaitRoutine()
        {
            __enableAttack = true;

            while (!__isPinch)
            {
                yield return new WaitForSeconds(0.2f);
            }

            __enableAttack = false;
            Finish();
        }

        /// <summary>
        /// Plays the attack clip for one spit shot.
        /// </summary>
        void fup()
        {
            string animName = owner.GetAnimSet().GetAttackAnimName(LayerMaskValue.Default, owner.Behavior.Region);
            anim.CrossFade(animName, 0.1f);
        }

        IEnumerator JumpSpitShotRoutine()
        {
            __spitCount += 1;
            // The first run fires 1 shot, the second 2, the third and later 3.
            int shotsLeft = Mathf.Min(__spitCount, 3);
            __isPinch = false;

            // The test comes before the decrement, so inside the body shotsLeft counts the shots
            // still to come and the 0.5 s gap is skipped after the last shot.
            while (shotsLeft-- > 0)
            {
                fup();
                yield return new WaitForSeconds(0.3f);

                float damage = owner.GetAtk();
                Entity2 targetActor = owner.Behavior.AttackTarget;
                if ((targetActor == null) ||
                    (targetActor.GetPawn() == null) ||
                    (targetActor.GetPawn().Dead) ||
                    (owner.GetPawn() == null) ||
                    (owner.GetPawn().Dead))
                {
                    // Leaving early still reaches the lines after the loop, so __isPinch goes back
                    // to true.
                    break;
                }

                var distance = Vector3.Distance(targetActor.GetPosition() + targetActor.Behavior.Velocity, owner.GetPosition());
                // Flight time runs from 8 at distance 0 to 12 at distance 20 or more; at distance
                // 10 it is 10, so aimPoint leads the target by one velocity.
                var flightTime = 8.0f + Mathf.Clamp01(distance / 20.0f) * 4.0f;

                var aimPoint = targetActor.GetPawn().CenterPosition + targetActor.Behavior.Velocity * (distance / flightTime);

                var mouthPosition = ((AIJumpSpit)owner.GetPawn()).Mouth.position;
                var aimOffset = aimPoint - mouthPosition;

                var projectile = owner.GetPawn().GameLevel.Spawn<AIJumpSpitProjectile>(owner.GetPawn(), mouthPosition, Quaternion.identity, false, null);
                projectile.SetParams(damage, 11.0f, aimPoint, owner.GetPawn().Weapon.ItemWeapon.ItemTypeId, 1.0f);

                if (shotsLeft > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                }
            }

            __isPinch = true;
            string animName = owner.GetAnimSet().__n7a53cc5deb60512f3dacacc7(LayerMaskValue.Default);
            // CompleteOthers queues the stance clip to start after the clips already playing have
            // finished.
            anim.CrossFadeQueued(animName, 0.3f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
        }
    }
}
