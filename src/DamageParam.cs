using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One hit handed to TakeDamage. Taken from a pool with Pop, filled with SetParam and given back
/// with PushBack once the hit has been dealt, so nothing may keep it after that.
/// </summary>
public class DamageParam
{
    private static readonly Stack<DamageParam> sPool = new Stack<DamageParam>();

    public Vector3 hitPos;
    public Vector3 dir;
    public float dmg;
    public AttackerType attackerType;
    public GameBase.Actor attacker;
    public int weaponTypeId;
    public HitBoxPos hitBox;
    public int penetCnt;
    public long bulletID;
    public float weapCriticalHitRate;
    public float weapCriticalDamageRate;

    public static DamageParam Pop()
    {
        return sPool.Count > 0 ? sPool.Pop() : new DamageParam();
    }

    public void PushBack()
    {
        SetParam(Vector3.zero, Vector3.zero, 0f, default(AttackerType), null, 0, default(HitBoxPos), 0, 0L);
        sPool.Push(this);
    }

    /// <summary>
    /// Where and from which direction the hit lands, how much damage, who dealt it with which
    /// weapon item, on which hit box, how many bodies the bullet already went through, the bullet's
    /// id (one id for all hits of one shot) and the weapon's critical rates.
    /// </summary>
    public void SetParam(Vector3 hitPos, Vector3 dir, float dmg, AttackerType attackerType, GameBase.Actor attacker, int weaponTypeId, HitBoxPos hitBox, int penetCnt, long bulletID, float weapCriticalHitRate = 0f, float weapCriticalDamageRate = 0f)
    {
        this.hitPos = hitPos;
        this.dir = dir;
        this.dmg = dmg;
        this.attackerType = attackerType;
        this.attacker = attacker;
        this.weaponTypeId = weaponTypeId;
        this.hitBox = hitBox;
        this.penetCnt = penetCnt;
        this.bulletID = bulletID;
        this.weapCriticalHitRate = weapCriticalHitRate;
        this.weapCriticalDamageRate = weapCriticalDamageRate;
    }
}
