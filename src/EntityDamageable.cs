using Gameplay;
using UnityEngine;

/// <summary>
/// 受到伤害类型
/// </summary>
public enum EntityDamageType
{
    /// <summary>
    /// Kind of damage taken.
    /// </summary>
    ENormal,
    ERun,
}

/// <summary>
/// 可攻击类
/// </summary>
public interface IAttackable
{
    Vector3 GetPosition();
    GameObject GetGameObject();
    void TakeDamage(DamageParam param);
    bool IsDead();
}
