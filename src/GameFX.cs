using UnityEngine;
using Gameplay;

/// <summary>
/// Null (0) means no zone was hit. Monster zones come after the body parts.
/// </summary>
public enum HitBoxPos
{
    Null,
	Head,
    Chest,
	Belly,
	LeftArm,
	RightArm,
	LeftLeg,
	RightLeg,
    MonsterLeft,
    MonsterRight,
    MonsterCenter,
}

/// <summary>
/// Stored as a byte, so every value must fit 0..255. There are gaps at 4..7 and 16..49, and the
/// Normal and Player effects start at 50.
/// </summary>
public enum EffectType : byte
{
    Weapon_KaiHuo = 0,
    Weapon_DanDao = 1,
    Weapon_DanHen = 2,
    Weapon_MingZhong = 3,
    Weapon_KaiHuo3rd = 8,
    Weapon_ZiDan = 9,
    Weapon_DanHen2 = 10,
    Weapon_LeiZhiQi = 11,
    Weapon_BaoZou = 12,
    /// <summary>
    /// MaxEffect (13) is not the highest weapon effect, since DanHen3 and KaiHuo2 are above it.
    /// </summary>
    Weapon_MaxEffect = 13,
    Weapon_DanHen3 = 14,
    Weapon_KaiHuo2 = 15,
    Normal_PickupSpawn = 50,
    NOrmal_PickupDestroy = 51,
    Player_XueJi = 52,
    Player_Attack = 53,
    Player_Attack2 = 54,
    Player_Attack3 = 55,
    Player_Attack4 = 56,
    Player_BaoZou = 57,
    Player_Attack5 = 58,
    Player_Attack6 = 59,
    Player_Attack7 = 60,
    Player_CureHp = 61,
    Player_Respawn = 62,
    Player_Super = 63,
}
