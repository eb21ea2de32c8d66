/*
 * Runs a periodic visibility check that decides whether the owner can track the player's pawn.
 * After a first delay, the coroutine tests three things on each pass: range, a facing cone whose
 * allowed angle changes linearly with distance, and a line-of-sight raycast. It stores the player
 * pawn in trackedTarget only while all three pass. The loop polls at a table interval until the
 * owner dies or the action finishes, then clears the tracked target.
 */
namespace Gameplay {
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameBase;

    public sealed class ProjectileTargetingAttack : ActionBase {
        AttackController attackController;
        float aimTime;
        bool isAiming;
        float fireTime;
        Vector3 aimPosition;
        float recoverTime;
        bool hasFired;
        Vector3 firePosition;
        ProjectileMode mode;
        float modeTime;
        GameObject projectileObject;
        GameBase.PawnBase trackedTarget;
        float trackTime;
        string resourceName = StringTable.ays(37035);
        public ProjectileTargetingAttack(Animation a, Entity2 b) : base(a, b) {
        }

        enum ProjectileMode {
            Standard,
            Rapid,
        }

        private IEnumerator TargetTrackingRoutine() {
            yield return new WaitForSeconds(ConstantTable.nif(235302));
            GameBase.PawnBase targetPawn = GameGlobals.Player.Entity.GetPawn();
            float maxRange = owner.Behavior.eex + ConstantTable.nif(235310);
            // The slope and intercept define a line for the cone threshold. At a distance equal to
            // maxRange the threshold equals the second table value, and at a distance equal to
            // Behavior.eey it equals that value minus the first, so the allowed angle shifts
            // linearly between those two distances.
            float slope = ConstantTable.nif(235314) / (maxRange - owner.Behavior.eey);
            float intercept = ConstantTable.nif(235318) - slope * maxRange;
            while (!owner.GetPawn().Dead && !IsFinished()) {
                // Cleared at the start of every pass, so a target that leaves range, turns outside
                // the cone or becomes occluded stops being tracked on the next tick.
                trackedTarget = null;
                if (!targetPawn.Dead) {
                    float distance = targetPawn.GetDistanceTo(owner.GetPawn());
                    if (distance < maxRange) {
                        Vector3 ownerPosition = owner.GetPawn().Position;
                        Vector3 ownerForward = owner.GetPawn().Transform.forward;
                        Vector3 toTarget = (targetPawn.Position - ownerPosition).normalized;
                        float dot = Vector3.Dot(toTarget, ownerForward);
                        float threshold = slope * distance + intercept;
                        if (dot >= ConstantTable.nif(235322)) {
                            // The arc cosine of the dot product gives the angle between the
                            // owner's forward and the target direction in radians; after scaling
                            // by the two table values, it must not exceed the distance-dependent
                            // threshold.
                            if (threshold >= Mathf.Acos(dot) * ConstantTable.nif(235326) / ConstantTable.nif(235330)) {
                                toTarget = targetPawn.CenterPosition - owner.GetPawn().CenterPosition;
                                RaycastHit hitInfo;
                                // The ray runs from centre to centre for exactly the gap length,
                                // so only hits on the table layer mask lying between the two pawns
                                // block tracking.
                                if (!Physics.Raycast(owner.GetPawn().CenterPosition, toTarget.normalized, out hitInfo, toTarget.magnitude, ConstantTable.ayn(235334))) {
                                    trackedTarget = targetPawn;
                                }
                            }
                        }
                    }
                }
                yield return new WaitForSeconds(ConstantTable.nif(235338));
            }
            trackedTarget = null;
        }
    }
}
