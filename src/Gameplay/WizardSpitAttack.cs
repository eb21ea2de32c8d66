/*
 * Drives a radiator wizard's ranged attacks through three coroutines that share the pawn's
 * SpitCounter. WizardBurstRoutine fires a burst whose size comes from an array indexed by
 * SpitCounter, advances the counter and, when it wraps to zero, requests the rage animation and
 * sets a status flag. WizardBerserkRoutine fires either one berserk projectile or a fixed burst,
 * depending on SpitCounter, then advances the counter the same way. Both set the next action time
 * and attackFinished at the end. WizardSkillRoutine toggles the pawn's skill state around a delay
 * and then returns the mode to Idle.
 */
namespace Gameplay {
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameBase;

/// <summary>
///　ラジエーターの魔術師のアクション
/// </summary>
    public sealed class WizardSpitAttack : ActionBase {
        AttackController attackController;
        float aimTime;
        bool isAiming;
        float fireTime;
        Vector3 aimPosition;
        float recoverTime;
        bool hasFired;
        Vector3 firePosition;
        WizardAttackMode mode;
        float modeTime;
        bool attackFinished;
        public WizardSpitAttack(Animation a, Entity2 b) : base(a, b) {
        }

        enum WizardAttackMode {
            Idle,
            Burst,
            Berserk,
        }

        private IEnumerator WizardSkillRoutine() {
            GameAI.AIradiatorWiz wizard = owner.GetPawn() as GameAI.AIradiatorWiz;
            // IsSkillState is set from one table flag before the wait and from another after it,
            // so the first value holds only for the length of the delay.
            wizard.IsSkillState = ConstantTable.ayn(235034) != 0;
            yield return new WaitForSeconds(ConstantTable.nif(235038));
            wizard.IsSkillState = ConstantTable.ayn(235046) != 0;
            // Returns the shared mode field to Idle once the delay has elapsed.
            mode = WizardAttackMode.Idle;
        }

        private IEnumerator WizardBurstRoutine() {
            GameAI.AIradiatorWiz wizard = owner.GetPawn() as GameAI.AIradiatorWiz;
            // The array size and each of the three indices and counts come from the table.
            // SpitCounter indexes burstCounts directly in the loop condition, so it must stay
            // within the array bounds.
            int[] burstCounts = new int[ConstantTable.ayn(235070)];
            burstCounts[ConstantTable.ayn(235074)] = ConstantTable.ayn(235078);
            burstCounts[ConstantTable.ayn(235082)] = ConstantTable.ayn(235086);
            burstCounts[ConstantTable.ayn(235090)] = ConstantTable.ayn(235094);
            // The bound is re-read on each pass, but this loop does not change SpitCounter itself,
            // so the burst length follows the counter value set before the routine started.
            for (int burstIndex = ConstantTable.ayn(235098); burstIndex < burstCounts[wizard.SpitCounter]; burstIndex += ConstantTable.ayn(235134)) {
                Entity2 target = owner.Behavior.AttackTarget;
                // The distance is measured to where the target will be one velocity step ahead.
                // The flight time grows with that distance and reaches the base plus the full
                // extra once the distance reaches the table range.
                float targetDistance = Vector3.Distance(target.GetPosition() + target.Behavior.Velocity, owner.GetPosition());
                float flightTime = ConstantTable.nif(235102) + Mathf.Clamp01(targetDistance / ConstantTable.nif(235106)) * ConstantTable.nif(235110);
                Vector3 aimPoint = target.GetPawn().CenterPosition + target.Behavior.Velocity * (targetDistance / flightTime);
                Vector3 eyePosition = owner.GetPawn().GetEyePosition();
                Vector3 aimDirection = aimPoint - eyePosition;
                GameAI.AIWizProjectile projectile = owner.GetPawn().GameLevel.Spawn<GameAI.AIWizProjectile>(owner.GetPawn(), eyePosition, Quaternion.identity, ConstantTable.ayn(235114) != 0, null);
                // Burst shots pass the owner's attack value as the first projectile parameter; the
                // berserk single shot uses a table value in that slot instead.
                projectile.SetParams(owner.GetAtk(), ConstantTable.nif(235118), aimPoint, owner.GetPawn().Weapon.ItemWeapon.ItemTypeId, ConstantTable.nif(235122));
                yield return new WaitForSeconds(ConstantTable.nif(235126));
            }
            // Advancing modulo the table value makes the counter cycle. When it returns to zero,
            // the rage animation is requested with no sub-animation and Stat21 is set.
            wizard.SpitCounter = (wizard.SpitCounter + ConstantTable.ayn(235138)) % ConstantTable.ayn(235142);
            if (wizard.SpitCounter == 0) {
                owner.Behavior.ViewState.AnimRequested = ConstantTable.ayn(235146) != 0;
                owner.Behavior.ViewState.AnimName = wizard.RageAnim;
                owner.Behavior.ViewState.AnimFadeTime = ConstantTable.nif(235150);
                owner.Behavior.ViewState.AnimSubName = string.Empty;
                owner.Behavior.ViewState.AnimLoop = ConstantTable.ayn(235154) != 0;
                owner.Status.SetBool(StatId.Stat21, ConstantTable.ayn(235158) != 0);
            }
            // The next action is delayed by a table amount from the current time, where
            // IsMainPlayer selects the time source.
            owner.Behavior.NextActionTime = TimeSource.GetTime(owner.IsMainPlayer()) + ConstantTable.nif(235162);
            attackFinished = ConstantTable.ayn(235166) != 0;
        }

        private IEnumerator WizardBerserkRoutine() {
            GameAI.AIradiatorWiz wizard = owner.GetPawn() as GameAI.AIradiatorWiz;
            // When SpitCounter is a multiple of the table divisor, for example 0 with any divisor,
            // one berserk projectile is fired; any other count fires the normal burst.
            if (wizard.SpitCounter % ConstantTable.ayn(235190) == 0) {
                Entity2 target = owner.Behavior.AttackTarget;
                float targetDistance = Vector3.Distance(target.GetPosition() + target.Behavior.Velocity, owner.GetPosition());
                float flightTime = ConstantTable.nif(235194) + Mathf.Clamp01(targetDistance / ConstantTable.nif(235198)) * ConstantTable.nif(235202);
                Vector3 aimPoint = target.GetPawn().CenterPosition + target.Behavior.Velocity * (targetDistance / flightTime);
                Vector3 eyePosition = owner.GetPawn().GetEyePosition();
                Vector3 aimDirection = aimPoint - eyePosition;
                GameAI.AIWizProjectileBerserk berserkProjectile = owner.GetPawn().GameLevel.Spawn<GameAI.AIWizProjectileBerserk>(owner.GetPawn(), eyePosition, Quaternion.identity, ConstantTable.ayn(235206) != 0, null);
                berserkProjectile.SetParams(ConstantTable.nif(235210), ConstantTable.nif(235214), aimPoint, owner.GetPawn().Weapon.ItemWeapon.ItemTypeId, ConstantTable.nif(235218));
            } else {
                // This burst length is fixed by the table and, unlike the burst routine, does not
                // depend on SpitCounter.
                for (int burstIndex = ConstantTable.ayn(235222); burstIndex < ConstantTable.ayn(235262); burstIndex += ConstantTable.ayn(235258)) {
                    Entity2 fallbackTarget = owner.Behavior.AttackTarget;
                    float fallbackDistance = Vector3.Distance(fallbackTarget.GetPosition() + fallbackTarget.Behavior.Velocity, owner.GetPosition());
                    float fallbackFlightTime = ConstantTable.nif(235226) + Mathf.Clamp01(fallbackDistance / ConstantTable.nif(235230)) * ConstantTable.nif(235234);
                    Vector3 fallbackAim = fallbackTarget.GetPawn().CenterPosition + fallbackTarget.Behavior.Velocity * (fallbackDistance / fallbackFlightTime);
                    Vector3 fallbackEye = owner.GetPawn().GetEyePosition();
                    Vector3 fallbackDirection = fallbackAim - fallbackEye;
                    GameAI.AIWizProjectile fallbackProjectile = owner.GetPawn().GameLevel.Spawn<GameAI.AIWizProjectile>(owner.GetPawn(), fallbackEye, Quaternion.identity, ConstantTable.ayn(235238) != 0, null);
                    fallbackProjectile.SetParams(owner.GetAtk(), ConstantTable.nif(235242), fallbackAim, owner.GetPawn().Weapon.ItemWeapon.ItemTypeId, ConstantTable.nif(235246));
                    yield return new WaitForSeconds(ConstantTable.nif(235250));
                }
            }
            // Both branches advance the shared counter, so the counter's new value decides which
            // branch runs the next time this routine starts.
            wizard.SpitCounter = (wizard.SpitCounter + ConstantTable.ayn(235266)) % ConstantTable.ayn(235270);
            owner.Behavior.NextActionTime = TimeSource.GetTime(owner.IsMainPlayer()) + ConstantTable.nif(235274);
            attackFinished = ConstantTable.ayn(235278) != 0;
        }
    }
}
