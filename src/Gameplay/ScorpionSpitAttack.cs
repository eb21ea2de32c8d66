/*
 * Fires a volley of spit projectiles from a scorpion's fire points at its current attack target,
 * leading the target by its velocity. ScorpionSpitFireRoutine spawns one projectile per fire-point
 * index with a delay between shots, then sets spitFinished and schedules the next attack and move
 * time. ScorpionSpitCleanupRoutine polls spitFinished and, once it is set, detaches the owner's
 * transform from its parent and finishes the action. The cleanup therefore depends on the fire
 * routine setting that flag.
 */
namespace Gameplay {
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameBase;

/// <summary>
/// A クリーチャー　遠距離　スピット
/// </summary>
    public sealed class ScorpionSpitAttack : ActionBase {
        AttackController attackController;
        float aimTime;
        bool isAiming;
        float fireTime;
        Vector3 aimPosition;
        float recoverTime;
        bool hasFired;
        Vector3 firePosition;
        ScorpionSpitMode mode;
        float modeTime;
        bool spitFinished;
        bool cleanupFinished;
        public ScorpionSpitAttack(Animation a, Entity2 b) : base(a, b) {
            spitFinished = ConstantTable.ayn(49882) != 0;
        }

        private IEnumerator ScorpionSpitCleanupRoutine() {
            cleanupFinished = ConstantTable.ayn(234922) != 0;
            // Polls the flag instead of waiting on the fire routine directly, so Finish cannot run
            // until spitFinished is set elsewhere.
            while (!spitFinished) {
                yield return new WaitForSeconds(ConstantTable.nif(234926));
            }
            cleanupFinished = ConstantTable.ayn(234934) != 0;
            ownerTransform.parent = null;
            Finish();
        }

        enum ScorpionSpitMode {
            Standard,
            Rapid,
        }

        private IEnumerator ScorpionSpitFireRoutine() {
            float spitSpeed = owner.GetAtk();
            spitFinished = ConstantTable.ayn(234958) != 0;
            for (int firePointIndex = ConstantTable.ayn(234962); firePointIndex < ConstantTable.ayn(235002); firePointIndex += ConstantTable.ayn(234998)) {
                Entity2 target = owner.Behavior.AttackTarget;
                // A missing or dead target or owner ends the volley early, and the scheduling
                // after the loop still runs.
                if (target == null || target.GetPawn() == null || target.GetPawn().Dead || owner.GetPawn() == null || owner.GetPawn().Dead) {
                    break;
                }
                float targetDistance = Vector3.Distance(target.GetPosition() + target.Behavior.Velocity, owner.GetPosition());
                // Flight time grows with distance up to a cap. At half the table range the clamp
                // gives 0.5, so the time is the base plus half the extra; at or beyond the range
                // it is the base plus the full extra.
                float flightTime = ConstantTable.nif(234966) + Mathf.Clamp01(targetDistance / ConstantTable.nif(234970)) * ConstantTable.nif(234974);
                Vector3 aimPoint = target.GetPawn().CenterPosition + target.Behavior.Velocity * (targetDistance / flightTime);
                // The loop index selects the fire point, so each shot leaves from a different
                // FirePosList entry, and the loop bound must stay within that list's length.
                Vector3 firePosition = ((GameAI.AIscorpion)owner.GetPawn()).FirePosList[firePointIndex].position;
                Vector3 aimDirection = aimPoint - firePosition;
                GameAI.AISpitProjectile projectile = owner.GetPawn().GameLevel.Spawn<GameAI.AISpitProjectile>(owner.GetPawn(), firePosition, Quaternion.identity, ConstantTable.ayn(234978) != 0, null);
                projectile.SetParams(spitSpeed, ConstantTable.nif(234982), aimPoint, owner.GetPawn().Weapon.ItemWeapon.ItemTypeId, ConstantTable.nif(234986));
                yield return new WaitForSeconds(ConstantTable.nif(234990));
            }
            spitFinished = ConstantTable.ayn(235006) != 0;
            owner.Behavior.NextAttackTime = TimeSource.GetTime(ConstantTable.ayn(235010) != 0) + owner.Behavior.AttackInterval;
            // Movement is held until the same moment that attacks are allowed again.
            owner.Behavior.NextMoveTime = owner.Behavior.NextAttackTime;
        }
    }
}
