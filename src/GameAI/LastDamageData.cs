/*
 * Plain record of one damage event: amount, weapon, direction, hit box, attacker type and trace.
 */
using UnityEngine;

namespace GameAI
{
    public class LastDamageData
    {
        public float Damage;
        public int WeaponTypeId;
        public Vector3 DamageDir;
        public HitBoxPos DamageHitBoxPos;
        public AttackerType AttackerType;
        public GameBase.WeaponBase AttackWeapon;
        public Vector3 DamageTraceStart;
        public Vector3 DamageTraceDir;
    }
}
