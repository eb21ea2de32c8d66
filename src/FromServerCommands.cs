/*
 * Three enums plus byte-sized CharMoveState give small integer codes, and several members are
 * aliases sharing an earlier member's value.
 */
using UnityEngine;

public enum CharMoveState : byte
{
    Stand = 0,
    kST_Stand = Stand,
    Crouch = 1,
    kST_Crouch = Crouch,
    /// <summary>
    /// Max follows Crouch at 2, since aliases take no new value, and so counts the states.
    /// </summary>
    Max,	
}

/// <summary>
/// Values up to bossWormCrush are explicit, so reordering them is safe; None is -1. The attacker
/// kinds from Player on follow at 27 in order.
/// </summary>
public enum AttackerType : int
{
    None = -1,
    BOMB = 0,
    melee = 1,
    RAD_FIRE = 2,
    spit = 3,
    bullet = 4,
    /// <summary>
    /// BULLET, Bullet and Shoot all equal 4; a switch may list only one of them, and ToString on 4
    /// may return any of the four names.
    /// </summary>
    BULLET = bullet,
    Bullet = bullet,
    Shoot = bullet,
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
    DefenceTgt = 16,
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
    Player,
    PLAYER = Player,
    AT_Player = Player,
    LocalPlayer = Player,
    /// <summary>
    /// LowGzPlayer is 28 and AI is 29, as aliases don't advance the count.
    /// </summary>
    LowGzPlayer,
    AI,
    AT_AI = AI,
    NPC,
    NpcDefault,
    NPC_Npc,
    ENEMY,
    Badman,
    PAWN,
    Normal,
    AoeSkill,
    Trap,
    Throw,
    ONLY_DAMAGE,
    AsSelfWeapon,
    AsMercenaryKilling,
    AsNpcKilling,
    Other,
    EscortTgt,
    Scene,
    ESelf,
    SYSTEM,
    AI_ENTER_DESTROY_ZONE,
    ItemBuff,
    /// <summary>
    /// Currently 51; inserting a member above shifts it.
    /// </summary>
    BossQueenTowerBullet,
}

public enum AttackalbeObjType
{
    EmptyObj,
    OilBarrel,
    GoldenHorse,
    WormSpawn,
    Shelter,
    Ragdoll,
    MONSTER_COMMON,
}

/// <summary>
/// CAMP_A aliases Camp1, so Camp1 is 0, the value of an unset Camp, and Camp16 is 15.
/// </summary>
public enum Camp
{
    Camp1,
    CAMP_A = Camp1,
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
