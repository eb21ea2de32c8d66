using UnityEngine;

public enum DamageSponsorType : sbyte// 伤害类型
{
    OTHER = -1,
    Player = 0,
    Knife = 1,
    Bomb = 2,
    Mine = 3,
}

public enum DropType
{
    CRI_PICK_DROP = 1,
    SILVER = 2,
    Elite = 3,
    Boss = 4,
    TREASURE_BOX = 5,
    /// <summary>
    /// The elite drop tiers run as consecutive numbers 6..12 and the boss drop tiers 13..22;
    /// DropMonitor finds the reward of a tier by subtracting from its value.
    /// </summary>
    EliteDrop11 = 6,
    EliteDrop21 = 7,
    EliteDrop22 = 8,
    EliteDrop31 = 9,
    EliteDrop32 = 10,
    EliteDrop33 = 11,
    EliteDrop34 = 12,
    BossDrop11 = 13,
    BossDrop21 = 14,
    BossDrop22 = 15,
    BossDrop23 = 16,
    BossDrop24 = 17,
    BossDrop31 = 18,
    BossDrop32 = 19,
    BossDrop33 = 20,
    BossDrop34 = 21,
    BossDrop35 = 22,
}
