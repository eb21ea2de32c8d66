using GameBase;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Works out what a hit takes from its target: the weapon damage scaled by the struck hit box,
    /// raised by the attacker's weapon-damage bonus, doubled on a critical hit, and lowered by the
    /// target's armor (armor A keeps 100 / (100 + A) of it).
    /// </summary>
    public static class DamageCalculator
    {
        /// <summary>
        /// The damage a hit does and whether it was a critical hit.
        /// </summary>
        public struct DamageResult
        {
            public float Damage;
            public bool IsCriticalHit;
        }

        public static DamageResult ClacAIDamage(GameAI.AIPawn target, PawnBase attacker, float damage, float weapCriticalHitRate, int weaponTypeId, HitBoxPos hitBox)
        {
            return Calc(target, attacker, damage, weapCriticalHitRate, hitBox);
        }

        public static int CalcPawnDamage(PawnBase target, PawnBase attacker, float damage, float weapCriticalHitRate, int weaponTypeId, HitBoxPos hitBox)
        {
            return (int)Calc(target, attacker, damage, weapCriticalHitRate, hitBox).Damage;
        }

        /// <summary>
        /// The critical chance is the weapon's rate plus the attacker's own, raised by the attacker's
        /// critical-rate bonus; a hit with no attacker pawn uses the weapon's rate alone.
        /// </summary>
        private static DamageResult Calc(PawnBase target, PawnBase attacker, float damage, float weapCriticalHitRate, HitBoxPos hitBox)
        {
            DamageResult result = new DamageResult();
            float value = damage * target.GetHitBoxDamageRate(hitBox);
            float criticalRate = weapCriticalHitRate;
            if (attacker != null)
            {
                value *= 1f + attacker.UseProperty.DamageFactorWeapon;
                criticalRate = (criticalRate + attacker.UseProperty.CriticalHitRate) * (1f + attacker.UseProperty.CriticalHitRateFactor);
            }
            result.IsCriticalHit = Random.value < criticalRate;
            if (result.IsCriticalHit)
            {
                value *= 2f;
            }
            result.Damage = value * 100f / (100f + Mathf.Max(target.UseProperty.Armor, 0f));
            return result;
        }
    }
}
