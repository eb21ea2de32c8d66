using UnityEngine;

public enum CharMoveState : byte
{
    Upright = 0,
    Crouched = 1,
    /// <summary>
    /// Max equals 2, the number of states; it is not a state itself.
    /// </summary>
    Max,	
}

/// <summary>
/// Values are explicit, so reordering is safe; invalid is -1 and the next new member would be 27.
/// </summary>
public enum AttackerType : int
{
    invalid = -1,
    bomb = 0,
    melee = 1,
    rad = 2,
    spit = 3,
    bullet = 4,
    vehicleBullet = 5,
    electricBullet = 6,
    gadget = 7,
    falling = 8,
    flame = 9,
    knife = 10,
    c4bomb = 11,
    mine = 12,
    scopeProjectile = 13,
    throwStone = 14,
    reviveMedicine = 15,
    defenceTarget = 16,
    sublime = 17,
    outlandLogic = 18,
    timeOut = 19,
    suicideBomb = 20,
    worldBossStorm = 21,
    assistantHelicopter = 22,
    bossStoneHugeStone = 23,
    bossStoneWindmill = 24,
    bossKingkongJumpHit = 25,
    bossWormCrush = 26,
}

public enum AttackalbeObjType
{
    EmptyObj,
    OilBarrel,
    GoldenHorse,
    WormSpawn,
    Shelter,
    Ragdoll,
}

/// <summary>
/// Camp1 is 0, so Camp16 is 15.
/// </summary>
public enum Camp
{
    Camp1,
    Camp2,
    Camp3,
    Camp4,
    Camp5,
    Camp6,
    Camp7,
    Camp8,
    Camp9,
    Camp10,
    Camp11,
    Camp12,
    Camp13,
    Camp14,
    Camp15,
    Camp16,
}
