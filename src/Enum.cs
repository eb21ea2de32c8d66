/// <summary>
/// Values are grouped in blocks by range: currencies 0–8, equipment from 4096 in steps of 64, and
/// consumable props from 8192. A new code must stay inside its block's range, and existing codes
/// must not be renumbered.
/// </summary>
public enum ItemType : uint
{
    /// <summary>
    /// Coin_Money is 1 and Coin_Coin is 2, so the declaration order does not match the numeric
    /// order. Code that loops over or sorts currencies gets numeric order.
    /// </summary>
    Coin_Real = 0x00000000,
    Coin_Coin = 0x00000002,
    Coin_Money = 0x00000001,
    Coin_Exp = 0x00000003,
    Coin_Ticket = 0x00000004,
    Coin_Energy = 5,
    Coin_PCard = 6,
    Coin_QCard = 7,
    Coin_RCard = 8,
    /// <summary>
    /// Each equipment slot is 4096 + 64·n. For example, Weapon07 is 4096 + 6·64 = 4480, and
    /// Weapon08 is 4096 + 17·64 = 5184, placed after CuirassDef.
    /// </summary>
    Weapon01 = 4096,
    Weapon02 = 4160,
    Weapon03 = 4224,
    Weapon04 = 4288,
    Weapon05 = 4352,
    Weapon06 = 4416,
    Weapon07 = 4480,
    Armor = 4544,
    Head = 4608,
    Frame = 4672,
    Pet = 4736,
    Image = 4864,
    HelmetAttack = 4928,
    HelmetDef = 4992,
    CuirassAttack = 5056,
    CuirassDef = 5120,
    Weapon08 = 5184,
    /// <summary>
    /// These five consecutive codes start at 4800, which is Pet (4736) + 64. They sit between Pet
    /// and Image (4864), off the one-per-64 spacing.
    /// </summary>
    ENPCFamily_01 = 4800,
    ENPCFamily_02 = 4801,
    ENPCFamily_03 = 4802,
    ENPCFamily_04 = 4803,
    ENPCFamily_05 = 4804,
    /// <summary>
    /// Prop sub-blocks are offsets from 8192: Boom +0, Bonus +64 (8256), Reborn +128 (8320),
    /// Material +192 (8384), Box +384 (8576) and Trumpet +512 (8704).
    /// </summary>
    Prop_Boom_Grenade = 8192,
    Prop_Boom_Mine = 8193,
    Prop_Boom_Cannon = 8194,
    Prop_Boom_Mad = 8195,
    Prop_Boom_AddHp = 8196,
    Prop_Boom_RPG = 8197,
    Prop_Box_Coin_Box = 8576,
    Prop_Box_Money_Box = 8577,
    Prop_Bonus_AddPlayerGunDmgFactor = 8256,
    Prop_Bonus_AddPlayerPropDmgFactor = 8257,
    Prop_Bonus_AddPlayerArmorFactor = 8258,
    Prop_Bonus_AddPlayerCricalHitFactor = 8259,
    Prop_Bonus_AddMercenaryGunDmgFactor = 8260,
    Prop_Bonus_AddMercenaryArmorFactor = 8261,
    Prop_Bonus_AddMercenaryCricalHitFactor = 8262,
    Prop_Bonus_AddExpFactor = 8263,
    Prop_Bonus_AddGameCoinFactor = 8264,
    Prop_Bonus_AddScoreFactor = 8265,
    Prop_Bonus_Destroy = 8266,
    Prop_Bonus_Assist = 8267,
    Prop_Bouns_Reborn = 8320,
    /// <summary>
    /// Prop_Material_EquipExp and Prop_Material_EquipExpLittle share 8384, so they compare equal.
    /// Enum.ToString on that value may return either name.
    /// </summary>
    Prop_Material_EquipExp = 8384,
    Prop_Material_EquipExpLittle = 8384,
    Prop_Material_EquipExpMedium = 8385,
    Prop_Material_EquipExpBig = 8386,
    E_EquipExp_LittleMercenary = 8387,
    E_EquipExp_MediumMercenary = 8388,
    E_EquipExp_BigMercenary = 8389,
    Prop_Material_Trumpet = 8704
}

/// <summary>
/// Kinds of token a JSON reader reports. None is 0, the default of an unset field.
/// </summary>
public enum JsonToken
{
    None,
    ObjectStart,
    PropertyName,
    ObjectEnd,
    ArrayStart,
    ArrayEnd,
    Int,
    Long,
    Double,
    String,
    Boolean,
    Null
}

/// <summary>
/// Kind of value a JSON node holds. None, the default, means no type has been set yet.
/// </summary>
public enum JsonType
{
    None,
    Object,
    Array,
    String,
    Int,
    Long,
    Double,
    Boolean
}

/// <summary>
/// Invalid is -1, so Error starts at 0 and the default value of a LogType field is Error.
/// </summary>
public enum LogType
{
    Invalid = -1,
    Error,
    Info,
    Debug
}

public delegate bool NotifyCounter();

public delegate bool NotifyTimer();

public delegate void OnEndCallback();

/// <summary>
/// Backed by a byte so it fits in one byte of a network or state record. Adding members keeps the
/// values below 256.
/// </summary>
public enum PhysicsState : byte
{
    Landing,
    Falling
}

/// <summary>
/// Byte-sized direction tag for a remote call. Values run from 0 to 3 in declaration order, so
/// reordering changes what both ends read.
/// </summary>
public enum RPCType : byte
{
    C2A,
    C2Others,
    C2All,
    A2C
}

/// <summary>
/// NpcStateCount equals 4, the number of real states before it. New states go above it so it stays
/// a count.
/// </summary>
public enum SceneNpcState
{
    Inactive,
    Normal,
    Operating,
    Finish,
    NpcStateCount
}

public enum SoundGroup
{
    Default,
    PlayerHOT,
    PlayerDying,
    MechaFly,
    Vehicle,
    M134KaiHuo,
    EliteBorn
}

/// <summary>
/// Codes are split into ranges: Player 0x00–0x1D, Weapon 0x64 (100), Telescope 0xC8 (200), Normal
/// 0xD2 (210), kill-streak UI 0xFA–0x108 (250–264) and gameplay UI 0x12C–0x131 (300–305).
/// </summary>
public enum SoundType
{
    Player_QiTiao = 0x0,
    Player_BeiJi = 0x1,
    Player_BinSi = 0x2,
    Player_SiWang = 0x3,
    Player_Walk = 0x4,
    Player_Land = 0x5,
    Player_Cry = 0x6,
    Player_Attack = 0x7,
    Player_Attack2 = 0x8,
    Player_Attack3 = 0x9,
    Player_Born = 0xA,
    Player_Hot = 0xB,
    Player_Flashbang = 0xC,
    Player_SmokeGrenade = 0xD,
    Player_Grenade = 0xE,
    Player_TanHuan = 0xF,
    Player_MechaRush = 0x10,
    Player_MechaBrake = 0x11,
    Player_MechaFly = 0x12,
    Player_VehicleStart = 0x13,
    Player_VehicleMoving = 0x14,
    Player_VehicleStop = 0x15,
    Player_EliteBorn = 0x16,
    Player_Open = 0x17,
    Player_Close = 0x18,
    Player_Attack4 = 0x19,
    Player_Attack5 = 0x1A,
    Player_Attack6 = 0x1B,
    Player_Attack7 = 0x1C,
    Player_Attack8 = 0x1D,
    Weapon_ZhunBei = 0x64,
    Weapon_KaiHuo1 = 0x65,
    Weapon_KaiHuo2 = 0x66,
    Weapon_LaShuan = 0x67,
    Weapon_HuanDanjia = 0x68,
    Weapon_XieDanjia = 0x69,
    Weapon_XuanQiang = 0x6A,
    Weapon_DanKe = 0x6B,
    Weapon_KaiHuo3 = 0x6C,
    Weapon_ShangZiDan = 0x6D,
    Weapon_KongQiang = 0x6E,
    Weapon_MingZhong = 0x6F,
    Weapon_DiaoLuo = 0x70,
    Weapon_ShiQu = 0x71,
    Weapon_ChaiJie = 0x72,
    Weapon_M134_KaiHuo_QiDong = 0x73,
    Weapon_M134_KaiHuo_SheJi = 0x74,
    Weapon_M134_KaiHuo_TingZhuan = 0x75,
    Weapon_M134_KaiHuo_KongZhuan = 0x76,
    Telescope_KaiJing = 0xC8,
    Telescope_GuanJing = 0xC9,
    Normal_MingZhong = 0xD2,
    /// <summary>
    /// UI_JiLi_Begin and UI_JiLi_End bracket the kill-streak sounds. New ones go between them to
    /// stay inside a Begin/End range check.
    /// </summary>
    UI_JiLi_Begin = 0xFA,
    UI_JiLi_BaoTou = 0xFB,
    UI_JiLi_FirstBlood = 0xFC,
    UI_JiLi_TowKill = 0xFD,
    UI_JiLi_ThreeKill = 0xFE,
    UI_JiLi_FourKill = 0xFF,
    UI_JiLi_FiveKill = 0x100,
    UI_JiLi_SixKill = 0x101,
    UI_JiLi_SevenKill = 0x102,
    UI_JiLi_KnifeKill = 0x103,
    UI_JiLi_GrenadeKill = 0x104,
    UI_JiLi_PVPFirstBlood = 0x105,
    UI_JiLi_Revenge = 0x106,
    UI_JiLi_PVE_Normal = 0x107,
    UI_JiLi_End = 0x108,
    /// <summary>
    /// UI_GamePlay_Begin and UI_GamePlay_End bracket the gameplay UI sounds in the same way.
    /// </summary>
    UI_GamePlay_Begin = 0x12C,
    UI_GamePlay_Suceed = 0x12D,
    UI_GamePlay_Fail = 0x12E,
    UI_GamePlay_PickUp = 0x12F,
    UI_GamePlay_PutDown = 0x130,
    UI_GamePlay_End = 0x131
}

public enum SystemMessageTextType
{
    ENotify_Hello,
    ENotify_TenBoxPurple,
    ENotify_AllMap,
    ENotify_AllStar,
    ENotify_GradeUpPurple3,
    ENotify_CHALLENGE_TOP,
    ENotify_PK_TOP,
    ENotify_CAPABILITY_TOP,
    ENotify_Rank,
    ENotify_Dan
}

/// <summary>
/// Null is 0, so a surface with no type set reads as Null rather than Defaut.
/// </summary>
public enum TextureType
{
    Null,
    Defaut,
    Wood,
    Metal,
    Water,
    Glass,
    Creature01,
    Grass,
    Mud,
    Sand,
    Stone,
    Snow,
    Creature02,
    Creature03,
    Creature04,
    Creature05,
    Creature06
}

public enum UIEffect
{
    CharModel_Fire,
    NewBaoxiang_Effect,
    Qiandao_qiandao,
    NewWeapon_jinjie,
    CGyan,
    chaihong01,
    Login_UI_huoxing,
    Qianghua_rainbowExplosion,
    ItemPeijian_Flash01,
    LevelUPEffect,
    TouchEffect,
    CG1,
    CG2,
    CG3,
    CG4,
    CG5,
    CG6
}

public delegate IJsonWrapper WrapperFactory();

/// <summary>
/// eEndPointsMode, eOrientationMode and eWrapMode all start at 0, so AUTO, NODE and ONCE are the
/// defaults of unset fields.
/// </summary>
public enum eEndPointsMode
{
    AUTO,
    AUTOCLOSED,
    EXPLICIT
}

public enum eOrientationMode
{
    NODE,
    TANGENT
}

public enum eWrapMode
{
    ONCE,
    LOOP
}
