/*
 * Holds the data for one hit and recycles instances through a static queue shared by every caller.
 * Callers take an instance with Pop, fill it with SetParam, and hand it back with Push or
 * PushBack. Init runs in the constructor and again on every Push, so any instance Pop returns
 * starts from default values. The private constructor leaves Pop as the only way to get an
 * instance.
 */
using System;
using NetGame.Weapon;
using UnityEngine;
using System.Collections.Generic;
namespace NetGame.Damage
{
    public class DamageInfo
    {
        public Vector3 HitPos;
        public Vector3 TraceDir;
        public float Damage;
        public DamageSponsorType SponsorType;
        public NetActor Attacker;
        public NetWeaponBase Weapon;
        public int WeaponTypeId;
        public HitBoxPos HitboxPos;
        public int PenetrateCount = 0;    //穿透次数
        public Int64 BulletId;

        public float WeapCriticalHitRate;      //武器爆击率
        
        private DamageInfo()
        {
            Init();
        }
        private static Queue<DamageInfo> queue = new Queue<DamageInfo>();
        /// <summary>
        /// Dequeues a pooled instance when the queue has any; otherwise allocates a new one.
        /// </summary>
        public static DamageInfo Pop()
        {
            DamageInfo tmp = null; 
            if (queue.Count == 0)
            {
                tmp = new DamageInfo();
            }
            else
            {
                tmp = queue.Dequeue();

            }
            return tmp;
        }

        public static void Push(DamageInfo p)
        {
            // A null argument is ignored, so nothing null ever enters the queue.
            if (p == null)
            {
                return;
            }
            // Clearing the fields before queuing drops the Attacker and Weapon references held by
            // an idle instance. Push does not check for duplicates, so pushing the same object
            // twice lets two later Pop calls return it.
            p.Init();
            queue.Enqueue(p);
        }

        private void Init()
        {
            HitPos = Vector3.zero;
            TraceDir = Vector3.zero;
            Damage = 0.0f;
            SponsorType = DamageSponsorType.OTHER;
            Attacker = null;
            Weapon = null;
            WeaponTypeId = 0;
            HitboxPos = HitBoxPos.BODY;

            PenetrateCount = 0;
            BulletId = 0;

            WeapCriticalHitRate = 0.0f;

        }
        public override string ToString()
        {
            // Slot {2} is given null, which string.Format writes as an empty string.
            string retval = string.Format(
                "攻击发起点{0}, 射线方向{1}, 攻击发起点到目标角色的距离{2},"+
                "伤害={3}, 攻击发起人类型={4}, 攻击发起人={5}, 武器对象={6}, 武器类型ID={7},"+
                "命中的Hitbox位置={8}, 穿透次数={9}, 子弹ID={10},武器暴击几率={11}",
                HitPos, TraceDir, null, Damage, SponsorType, Attacker, Weapon, WeaponTypeId,
                HitboxPos, PenetrateCount, BulletId,WeapCriticalHitRate);

            return retval;
        }
        
        public void SetParam(Vector3 hitPos, Vector3 traceDir, 
                             float damage,DamageSponsorType sponsorType, 
                             NetActor attacker, NetWeaponBase weapon, 
                             int weaponTypeId, HitBoxPos hitboxPos,
                             int penetrateCount, Int64 bulletId,float weapCriticalHitRate)
        {
            this.HitPos = hitPos;
            this.TraceDir = traceDir;
            this.Damage = damage;
            this.SponsorType = sponsorType;
            this.Attacker = attacker;
            this.Weapon = weapon;
            this.WeaponTypeId = weaponTypeId;
            this.HitboxPos = hitboxPos;

            this.PenetrateCount = penetrateCount;
            this.BulletId = bulletId;
            this.WeapCriticalHitRate = weapCriticalHitRate;

        }

        /// <summary>
        /// Once this returns, the caller must not use the object, since the next Pop may give it to
        /// another caller.
        /// </summary>
        public void PushBack()
        {
            Push(this);
        }
    }
}
