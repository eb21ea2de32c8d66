using UnityEngine;
using Gameplay;

/// <summary>
/// None (0) means no zone was hit. Monster zones come after the body parts, and Num, last, is the
/// number of zones (the size of per-zone tables).
/// </summary>
public enum HitBoxPos
{
    None,
    NONE = None,
    Invalid = None,
	Head,
    HEAD = Head,
    EHead = Head,
    Body,
    HitBoxPos_Body = Body,
    HBP_BODY = Body,
    BODY = Body,
    BodyPart = Body,
    FlagBody = Body,
	Belly,
	LeftArm,
	RightArm,
	LeftLeg,
	RightLeg,
    MonsterLeft,
    MonsterRight,
    MonsterCenter,
    FlyLine,
    BigBody,
    BossWeakBloodBladder,
    LaserPointer,
    LeftHand,
    AutoAimPos,
    BoundCenter,
    Num,
}

/// <summary>
/// Stored as a byte, so every value must fit 0..255. There are gaps at 4..7 and 16..49, and the
/// Normal and Player effects start at 50. The muzzle tables answer only MuzzleSmoke and
/// MuzzleFlash, so these are the EffectTypeDefault and EffectTypeMuzzle that muzzles play.
/// </summary>
public enum EffectType : byte
{
    FX_FIRE1 = 0,
    ET_Tracer = 1,
    DecalWhenDamage = 2,
    BulletHit = 3,
    FX_FIRE3 = 8,
    Bullit = 9,
    ET_Hit = 10,
    Mine = 11,
    WEAPON_FIRE_BIG = 12,
    /// <summary>
    /// WEAPON_FIRE_MIDDLE (13), the max weapon's effect, is not the highest weapon effect, since
    /// ET_Hit2 and FX_FIRE2 are above it.
    /// </summary>
    WEAPON_FIRE_MIDDLE = 13,
    ET_Hit2 = 14,
    FX_FIRE2 = 15,
    Normal_PickupSpawn = 50,
    NOrmal_PickupDestroy = 51,
    hitWound = 52,
    AttackHit = 53,
    Player_Attack2 = 54,
    Player_Attack3 = 55,
    Player_Attack4 = 56,
    Player_BaoZou = 57,
    Player_Attack5 = 58,
    Player_Attack6 = 59,
    Player_Attack7 = 60,
    FX_HEAL = 61,
    PlayerReborn = 62,
    PlayerBornInvin = 63,
    EffectTypeDefault,
    MuzzleSmoke = EffectTypeDefault,
    EffectTypeMuzzle,
    MuzzleFlash = EffectTypeMuzzle,
    Magazine,
    BulletShell,
    HitWeapon,
    SkillRelease,
    HitHelmet,
    HitInternalOrgans,
    HitLimb,
    HitCritical,
    HitBUFF,
    HitBodyArmor,
    hitPoint,
    HitHead,
    PlayerNormalReborn,
    WpDeploy,
    WpAnimStart,
    WpDeployed,
    ET_EXPLODE_SOIL,
    ET_AsmokeTrail,
    ET_GrenadeFlyHit,
    ET_GrenadeDust,
    Ray,
    Lava,
    FadeFlash,
    LoopFlash,
    DoFlash,
    Die0,
    FirstLoop,
    Action6,
}
