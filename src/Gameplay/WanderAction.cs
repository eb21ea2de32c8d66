/*
 * Runs a wander sequence for an AI owner as one coroutine. It picks a reachable point ahead by
 * sampling the nav mesh and walks there, then faces the known target or an anchor and waits. After
 * that it twice steps sideways relative to the player and looks again, and finally marks the
 * action finished and plays a clip on the pawn. Each wait re-checks that the pawn still exists.
 * RefreshTarget stamps lastSeenTime, so a recently seen target cuts a look phase short.
 */
using System.Collections;
using UnityEngine;
using GameAI;
using GameBase;

namespace Gameplay
{
    public sealed partial class WanderAction : ActionBase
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
        private WanderPhase phase;
        private GameObject anchor;
        private OffMeshMoveAction moveAction;
        private Coroutine routine;
        /// <summary>
        /// Holds the last time RefreshTarget saw a living attack target. It is compared against the
        /// clock to end look phases early.
        /// </summary>
        private float lastSeenTime;

        public WanderAction(Animation anim, Entity2 owner) : base(anim, owner)
        {
        }

        /// <summary>
        /// Must run as a Unity coroutine. It finishes the action on a normal end or when there is
        /// neither a target nor an anchor, but it returns without calling Finish if the pawn is
        /// gone.
        /// </summary>
        private IEnumerator WanderRoutine()
        {
            // pick a random reachable point in front of the owner
            Vector3 savedForward = owner.GetPawn().Transform.forward;
            // This falls back to the current position, so if no sample hits the nav mesh, the move
            // targets where the pawn already stands.
            Vector3 movePoint = owner.GetPawn().Position;
            for (int sampleIndex = ConstantTable.GetInt(233654); sampleIndex < ConstantTable.GetInt(233690); sampleIndex += ConstantTable.GetInt(233686))
            {
                // The pawn itself is turned to a random yaw so that its forward axis gives the
                // sample direction. Each pass adds another turn on top of the last.
                owner.GetPawn().Transform.Rotate(ConstantTable.GetFloat(233658), Random.Range(ConstantTable.GetInt(233662), ConstantTable.GetInt(233666)), ConstantTable.GetFloat(233670), (Space)ConstantTable.GetInt(233674));
                Vector3 sampleTarget = owner.GetPawn().Position + owner.GetPawn().Transform.forward * ConstantTable.GetFloat(233678);
                NavMeshHit sampleHit;
                // Snaps the point onto walkable nav mesh within a table radius, and the first
                // success ends the search.
                if (NavMesh.SamplePosition(sampleTarget, out sampleHit, ConstantTable.GetFloat(233682), owner.CachedNav.walkableMask))
                {
                    movePoint = sampleHit.position;
                    break;
                }
            }
            // Restores the facing saved before sampling, so the trial rotations leave no trace.
            owner.GetPawn().Transform.forward = savedForward;
            moveAction = new OffMeshMoveAction(owner.CachedAnim, owner);
            Mover04 moveOptions = Mover04.Create();
            moveOptions.Destination = movePoint;
            moveOptions.StoppingDistance = owner.Behavior.StoppingDistance;
            // The nav agent gets the same stopping distance as the move options, so both stop at
            // the same point.
            owner.CachedNav.stoppingDistance = moveOptions.StoppingDistance;
            moveAction.Start(moveOptions);

            while (true)
            {
                // Polls at a fixed table interval rather than every frame.
                yield return new WaitForSeconds(ConstantTable.GetFloat(233694));
                if (owner.GetPawn() == null || owner.GetPawn().IsDestroyed)
                {
                    yield break;
                }
                // The wait ends when the move reports done or the agent's speed falls below a
                // table threshold, so a stalled agent also ends it.
                if (moveAction.IsDone() || owner.CachedNav.velocity.magnitude < ConstantTable.GetFloat(233702))
                {
                    break;
                }
            }
            // The move is stopped explicitly because the loop may exit on low speed before the
            // move itself completes.
            moveAction.Stop();

            // look around
            Vector3 lookDirection;
            // A known target wins. Otherwise the direction to the anchor is used, and with
            // neither, the action ends here.
            if (target != null)
            {
                lookDirection = targetDirection;
            }
            else
            {
                if (anchor == null)
                {
                    Finish();
                    yield break;
                }
                lookDirection = anchor.transform.position - owner.CachedTransform.position;
            }
            owner.Behavior.Steering.LookRotation.SetLookRotation(lookDirection);
            // Waits up to a table-set number of times. RefreshTarget runs after each wait, so a
            // target seen during the look can end it early.
            for (int lookCount = ConstantTable.GetInt(233706); lookCount < ConstantTable.GetInt(233730); lookCount += ConstantTable.GetInt(233726))
            {
                yield return new WaitForSeconds(ConstantTable.GetFloat(233710));
                if (owner.GetPawn() == null || owner.GetPawn().IsDestroyed)
                {
                    yield break;
                }
                RefreshTarget();
                // Breaks when the target was seen within a table threshold. For example, with a
                // threshold of 0.5, a lastSeenTime of 10.0 and a current time of 10.4, the
                // difference of 0.4 ends the look.
                if (TimeSource.GetTime(ConstantTable.GetInt(233718) != 0) - lastSeenTime < ConstantTable.GetFloat(233722))
                {
                    break;
                }
            }

            // step to one side of the player
            PlayerController player = PlayerController.TheController;
            if (player != null)
            {
                savedForward = owner.GetPawn().Transform.forward;
                movePoint = owner.GetPawn().Position;
                // Facing the player briefly makes Transform.right perpendicular to the line to the
                // player, so the side offset is taken across that line.
                owner.GetPawn().Transform.forward = (player.Position - movePoint).normalized;
                Vector3 sideDirection;
                // Random.Range with ints excludes its upper bound. A result of 0 picks the right
                // side, and anything else picks the left.
                if (Random.Range(ConstantTable.GetInt(233734), ConstantTable.GetInt(233738)) == 0)
                {
                    sideDirection = owner.GetPawn().Transform.right;
                }
                else
                {
                    sideDirection = -owner.GetPawn().Transform.right;
                }
                Vector3 sideTarget = owner.GetPawn().Position + sideDirection * ConstantTable.GetFloat(233742);
                NavMeshHit sideHit;
                // If sampling fails, movePoint stays at the pawn's own position.
                if (NavMesh.SamplePosition(sideTarget, out sideHit, ConstantTable.GetFloat(233746), owner.CachedNav.walkableMask))
                {
                    movePoint = sideHit.position;
                }
                owner.GetPawn().Transform.forward = savedForward;
                // A fresh OffMeshMoveAction replaces the previous one, which was already stopped.
                moveAction = new OffMeshMoveAction(owner.CachedAnim, owner);
                moveOptions = Mover04.Create();
                moveOptions.Destination = movePoint;
                moveOptions.StoppingDistance = owner.Behavior.StoppingDistance;
                owner.CachedNav.stoppingDistance = moveOptions.StoppingDistance;
                moveAction.Start(moveOptions);

                while (true)
                {
                    yield return new WaitForSeconds(ConstantTable.GetFloat(233750));
                    if (owner.GetPawn() == null || owner.GetPawn().IsDestroyed)
                    {
                        yield break;
                    }
                    if (moveAction.IsDone() || owner.CachedNav.velocity.magnitude < ConstantTable.GetFloat(233758))
                    {
                        break;
                    }
                }
                moveAction.Stop();
            }

            // look around again
            if (target != null)
            {
                lookDirection = targetDirection;
            }
            else
            {
                if (anchor == null)
                {
                    Finish();
                    yield break;
                }
                lookDirection = anchor.transform.position - owner.CachedTransform.position;
            }
            owner.Behavior.Steering.LookRotation.SetLookRotation(lookDirection);
            // Same look loop as before, with its own table counts, timings and threshold.
            for (int sideLookCount = ConstantTable.GetInt(233762); sideLookCount < ConstantTable.GetInt(233786); sideLookCount += ConstantTable.GetInt(233782))
            {
                yield return new WaitForSeconds(ConstantTable.GetFloat(233766));
                if (owner.GetPawn() == null || owner.GetPawn().IsDestroyed)
                {
                    yield break;
                }
                RefreshTarget();
                if (TimeSource.GetTime(ConstantTable.GetInt(233774) != 0) - lastSeenTime < ConstantTable.GetFloat(233778))
                {
                    break;
                }
            }

            // step to the other side of the player
            if (player != null)
            {
                savedForward = owner.GetPawn().Transform.forward;
                movePoint = owner.GetPawn().Position;
                owner.GetPawn().Transform.forward = (player.Position - movePoint).normalized;
                Vector3 otherSideDirection;
                // The side is drawn at random again, independently of the first step.
                if (Random.Range(ConstantTable.GetInt(233790), ConstantTable.GetInt(233794)) == 0)
                {
                    otherSideDirection = owner.GetPawn().Transform.right;
                }
                else
                {
                    otherSideDirection = -owner.GetPawn().Transform.right;
                }
                Vector3 otherSideTarget = owner.GetPawn().Position + otherSideDirection * ConstantTable.GetFloat(233798);
                NavMeshHit otherSideHit;
                if (NavMesh.SamplePosition(otherSideTarget, out otherSideHit, ConstantTable.GetFloat(233802), owner.CachedNav.walkableMask))
                {
                    movePoint = otherSideHit.position;
                }
                owner.GetPawn().Transform.forward = savedForward;
                moveAction = new OffMeshMoveAction(owner.CachedAnim, owner);
                moveOptions = Mover04.Create();
                moveOptions.Destination = movePoint;
                moveOptions.StoppingDistance = owner.Behavior.StoppingDistance;
                owner.CachedNav.stoppingDistance = moveOptions.StoppingDistance;
                moveAction.Start(moveOptions);

                while (true)
                {
                    yield return new WaitForSeconds(ConstantTable.GetFloat(233806));
                    if (owner.GetPawn() == null || owner.GetPawn().IsDestroyed)
                    {
                        yield break;
                    }
                    if (moveAction.IsDone() || owner.CachedNav.velocity.magnitude < ConstantTable.GetFloat(233814))
                    {
                        break;
                    }
                }
                moveAction.Stop();
            }

            // routine is cleared before Finish, since this coroutine is about to end.
            routine = null;
            Finish();
            // The clip plays only on a living AIlobster pawn. Other pawn types end without it.
            AIlobster lobster = owner.GetPawn() as AIlobster;
            if (lobster != null && !lobster.Dead)
            {
                lobster.PlayAnim(StringTable.GetString(29528));
            }
        }

        /// <summary>
        /// Stamps lastSeenTime while the owner's brain has a living target.
        /// </summary>
        private void RefreshTarget()
        {
            // Only a non-null, living attack target updates the stamp; otherwise lastSeenTime
            // keeps its old value.
            Entity2 seen = owner.Behavior.AttackTarget;
            if (seen != null && seen.IsAlive())
            {
                lastSeenTime = TimeSource.GetTime(true);
            }
        }

        private partial struct WanderPhase
        {
            private uint value;

            /// <summary>
            /// Wraps a raw table value.
            /// </summary>
            public static WanderPhase FromValue(int a)
            {
                WanderPhase r;
                // Under the default unchecked cast, a negative table value wraps to a large uint.
                r.value = (uint)a;
                return r;
            }
            public static WanderPhase WanderPhaseOne = FromValue(ConstantTable.GetInt(47218));
            public static WanderPhase WanderPhaseTwo = FromValue(ConstantTable.GetInt(47222));
            public static WanderPhase WanderPhaseThree = FromValue(ConstantTable.GetInt(47226));
        }
    }
}
