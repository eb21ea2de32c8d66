/*
 * Fires one or more spit projectiles from an AI spitter's mouth at its attack target, leading the
 * target by its velocity. SpitAttackFireRoutine chooses a shot count by pawn type, spawns
 * projectiles with a pause between shots, and sets spitFinished at the end.
 * SpitAttackCleanupRoutine polls that flag, then detaches the owner's transform and finishes the
 * action. AIspitTriple pawns use their own shot count, rewrite spitFinished before firing and
 * schedule their next attack afterwards. AIspitIdiot pawns cycle a sideways aim offset across
 * successive shots.
 */
namespace Gameplay {
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameBase;

/// <summary>
/// A クリーチャー　遠距離　スピット
/// </summary>
    public sealed class SpitAttack : ActionBase {
        AttackController attackController;
        float aimTime;
        bool isAiming;
        float fireTime;
        Vector3 aimPosition;
        float recoverTime;
        bool hasFired;
        Vector3 firePosition;
        SpitMode mode;
        float modeTime;
        bool spitFinished;
        bool cleanupFinished;
        public SpitAttack(Animation a, Entity2 b) : base(a, b) {
            spitFinished = ConstantTable.ayn(49770) != 0;
        }

        private IEnumerator SpitAttackCleanupRoutine() {
            cleanupFinished = ConstantTable.ayn(234778) != 0;
            while (!spitFinished) {
                yield return new WaitForSeconds(ConstantTable.nif(234782));
            }
            cleanupFinished = ConstantTable.ayn(234790) != 0;
            ownerTransform.parent = null;
            Finish();
        }

        enum SpitMode {
            Standard,
            Rapid,
        }

        private IEnumerator SpitAttackFireRoutine() {
            int remainingShots = ConstantTable.ayn(234814);
            float spitSpeed = owner.GetAtk();
            // A triple spitter gets its own shot count and also rewrites spitFinished from the
            // table before firing, which the cleanup routine reads while polling.
            if (owner.GetPawn() is GameAI.AIspitTriple) {
                remainingShots = ConstantTable.ayn(234818);
                spitFinished = ConstantTable.ayn(234822) != 0;
            }
            // The counter is decremented before each shot, so the comparison value together with
            // the starting count sets how many shots fire.
            while (remainingShots > ConstantTable.ayn(234890)) {
                remainingShots -= ConstantTable.ayn(234886);
                Entity2 targetInfo = owner.Behavior.AttackTarget;
                if (targetInfo == null || targetInfo.GetPawn() == null || targetInfo.GetPawn().Dead || owner.GetPawn() == null || owner.GetPawn().Dead) {
                    break;
                }
                Vector3 spreadOffset = Vector3.zero;
                if (owner.GetPawn() is GameAI.AIspitIdiot) {
                    Vector3 toTarget = targetInfo.GetPawn().CenterPosition - owner.GetPosition();
                    // Crossing the direction to the target with up gives a horizontal sideways
                    // axis, used to push shots to the left or right of the target.
                    Vector3 sideDirection = Vector3.Cross(toTarget.normalized, Vector3.up);
                    GameAI.AIspitIdiot idiotSpitter = owner.GetPawn() as GameAI.AIspitIdiot;
                    // SpitCount lives on the pawn and cycles modulo the table value, so the offset
                    // pattern carries over between attacks. One count value shifts the aim along
                    // the side axis, another shifts it along the opposite direction, and every
                    // other value leaves no offset.
                    idiotSpitter.SpitCount = (idiotSpitter.SpitCount + ConstantTable.ayn(234826)) % ConstantTable.ayn(234830);
                    if (idiotSpitter.SpitCount == ConstantTable.ayn(234834)) {
                        spreadOffset = sideDirection * ConstantTable.nif(234838);
                    } else if (idiotSpitter.SpitCount == ConstantTable.ayn(234842)) {
                        spreadOffset = -sideDirection * ConstantTable.nif(234846);
                    }
                }
                float targetDistance = Vector3.Distance(targetInfo.GetPosition() + targetInfo.Behavior.Velocity, owner.GetPosition());
                float flightTime = ConstantTable.nif(234850) + Mathf.Clamp01(targetDistance / ConstantTable.nif(234854)) * ConstantTable.nif(234858);
                // Lead is velocity times distance over flight time, so at a fixed distance a
                // longer flight time gives less lead; the sideways offset is added after leading.
                Vector3 aimPoint = targetInfo.GetPawn().CenterPosition + targetInfo.Behavior.Velocity * (targetDistance / flightTime) + spreadOffset;
                Vector3 mouthPosition = ((GameAI.AIspit)owner.GetPawn()).Mouth.position;
                Vector3 aimDirection = aimPoint - mouthPosition;
                GameAI.AISpitProjectile projectile = owner.GetPawn().GameLevel.Spawn<GameAI.AISpitProjectile>(owner.GetPawn(), mouthPosition, Quaternion.identity, ConstantTable.ayn(234862) != 0, null);
                projectile.SetParams(spitSpeed, ConstantTable.nif(234866), aimPoint, owner.GetPawn().Weapon.ItemWeapon.ItemTypeId, ConstantTable.nif(234870));
                // No wait follows the last shot, so spitFinished is set right after the final
                // spawn.
                if (remainingShots > ConstantTable.ayn(234874)) {
                    yield return new WaitForSeconds(ConstantTable.nif(234878));
                }
            }
            spitFinished = ConstantTable.ayn(234894) != 0;
            // Only triple spitters reschedule their next attack here.
            if (owner.GetPawn() is GameAI.AIspitTriple) {
                owner.Behavior.NextAttackTime = TimeSource.GetTime(ConstantTable.ayn(234898) != 0) + owner.Behavior.AttackInterval;
            }
        }
    }
}
