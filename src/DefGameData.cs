using UnityEngine;

public enum DamageSponsorType : sbyte// 伤害类型
{
    Invalid = -1,
    Bullet = 0,
    Knife = 1,
    Bomb = 2,
    Mine = 3,
}

public enum DropType
{
    MonsterDead = 1,
    EliteInjured = 2,
    EliteDead = 3,
    BossDead = 4,
    OutlandSettle = 5,
    /// <summary>
    /// The endless-mode tiers run as consecutive numbers, 6..10 for elites and 11..15 for bosses.
    /// </summary>
    EndlessEliteDead1 = 6,
    EndlessEliteDead2 = 7,
    EndlessEliteDead3 = 8,
    EndlessEliteDead4 = 9,
    EndlessEliteDead5 = 10,
    EndlessBossDead1 = 11,
    EndlessBossDead2 = 12,
    EndlessBossDead3 = 13,
    EndlessBossDead4 = 14,
    EndlessBossDead5 = 15,
}
