/*
 * Defines shared enums and delegates that sit outside any namespace: item codes, JSON token and
 * value kinds, log levels, physics and network states, sound codes and groups, surface kinds, UI
 * effects and path modes. Several enums give one value more than one name. C# allows this and
 * Enum.Parse accepts each name, but ToString on a shared value returns only one of them, and which
 * one is not specified. A member with no initializer counts on from the member before it, even
 * when that member is an alias, so inserting or reordering such lines shifts every later value.
 */
using LitJson;
/// <summary>
/// Values are grouped in blocks by range: currencies 0–8, equipment from 4096 in steps of 64, and
/// consumable props from 8192. A new code must stay inside its block's range, and existing codes
/// must not be renumbered. From 8705 follow the kinds that the weapon, equipment and soul callers
/// test, one contiguous run per family (ranges such as PRIMARY_WEAPON to MAIN_WEAPON rely on it),
/// and CT_Max last, which matches no item.
/// </summary>
public enum ItemType : uint
{
    /// <summary>
    /// Currency codes are explicit, so their order in the source does not matter: Coin_Money is 1
    /// and Coin_Coin is 2, although Coin_Coin is listed first.
    /// </summary>
    Coin_Real = 0x00000000,
    Coin_Coin = 0x00000002,
    Coin_Money = 0x00000001,
    TID_EXP = 0x00000003,
    Coin_Ticket = 0x00000004,
    TID_VIT = 5,
    Coin_PCard = 6,
    Coin_QCard = 7,
    Coin_RCard = 8,
    /// <summary>
    /// Each equipment slot is 4096 + 64·n. For example, CT_Qk is 4096 + 6·64 = 4480, and
    /// Weapon08 is 4096 + 17·64 = 5184, placed after CuirassDef.
    /// </summary>
    CT_Dh = 4096,
    CT_Fs = 4160,
    CT_Yyj = 4224,
    CT_Cj = 4288,
    CT_Xjp = 4352,
    CT_Pcq = 4416,
    CT_Qk = 4480,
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
    /// Item_Mercenary_Warrior is 4800 = 4096 + 11·64, the slot between Pet (slot 10) and Image
    /// (slot 12). The four codes after it take 4801–4804 inside that same slot rather than opening
    /// new slots.
    /// </summary>
    Item_Mercenary_Warrior = 4800,
    ENPCFamily_02 = 4801,
    ENPCFamily_03 = 4802,
    ENPCFamily_04 = 4803,
    Item_Mercenary_Assasin = 4804,
    /// <summary>
    /// Consumable props also step by 64 from 8192: 8192, 8256 (+64), 8320 (+128), 8384 (+192), 8576
    /// (+384) and 8704 (+512), and each group fills codes upward from its base.
    /// </summary>
    CT_Lq = 8192,
    /// <summary>
    /// Grenade, NormalCannonBullet and HEALTH are aliases for CT_Lq (8192), CT_Pt (8194) and CT_Hy
    /// (8196). A switch cannot have case labels for both names of a pair, because they are the same
    /// constant.
    /// </summary>
    Grenade = CT_Lq,
    CT_Dl = 8193,
    CT_Pt = 8194,
    NormalCannonBullet = CT_Pt,
    CT_Fk = 8195,
    CT_Hy = 8196,
    HEALTH = CT_Hy,
    WeaponRPG = 8197,
    Prop_Box_Coin_Box = 8576,
    Prop_Box_Money_Box = 8577,
    Prop_Bonus_AddPlayerGunDmgFactor = 8256,
    PROP = 8257,
    ARMOR = 8258,
    BIOCLOTHING = 8259,
    lifeFactor = 8260,
    armorFactor = 8261,
    critHitRateFactor = 8262,
    NAVIGATION = 8263,
    KEYS = 8264,
    POW = 8265,
    Prop_Bonus_Destroy = 8266,
    OUTLAND_HP = 8267,
    CT_Fh = 8320,
    /// <summary>
    /// Prop_Material_EquipExp and Prop_Material_EquipExpLittle are both 8384 and compare equal.
    /// Medium and Big follow at 8385 and 8386, and the mercenary variants at 8387–8389.
    /// </summary>
    Prop_Material_EquipExp = 8384,
    Prop_Material_EquipExpLittle = 8384,
    Prop_Material_EquipExpMedium = 8385,
    Prop_Material_EquipExpBig = 8386,
    E_EquipExp_LittleMercenary = 8387,
    E_EquipExp_MediumMercenary = 8388,
    E_EquipExp_BigMercenary = 8389,
    /// <summary>
    /// Prop_Material_Trumpet is the last explicit code, 8704. Each member below takes 8704 plus its
    /// position after it, for example PRIMARY_WEAPON is 8705 and MAIN_WEAPON is 8711.
    /// </summary>
    Prop_Material_Trumpet = 8704,
    PRIMARY_WEAPON,
    SECONDARY_WEAPON,
    RIFLE,
    MISC_WEAPON,
    SMG,
    THROWING_KNIFE,
    MAIN_WEAPON,
    OUTLAND_SHIELD,
    COOLDOWN,
    WEAPON,
    HIT_PACK,
    PLANT,
    TRAP_BOOM,
    TRAP_REMOTE,
    BULLET,
    ARROW,
    TID_WEAPON_PISTOL,
    TID_WEAPON_HEAVY,
    TID_WEAPON_LMG,
    TID_WEAPON_ASR,
    TID_WEAPON_SR,
    TID_WEAPON_HGL,
    TID_WEAPON_CUTTER,
    Weapon_Sniper,
    Weapon_ShortGun,
    Wp_Pistol,
    Wp_Special,
    Wp_Melee,
    WeaponShotgun,
    WeaponThrow,
    WeaponKnife,
    WeaponMine,
    WeaponGadget,
    eIT_Weapon,
    eIT_SpearWeapon,
    eIT_MeleeWeapon,
    eIT_AxesWeapon,
    eIT_SwardWeapon,
    Weapon_AK,
    Weapon_FireGun,
    Weapon_GrenadeLauncher,
    AR,
    RPG,
    SG,
    LMG,
    PISTOL,
    EItemType_WMD_KATANA,
    EItemType_WMD_KATANA_2,
    EItemType_WMD_KATANA_3,
    EItemType_WMD_TERRIER,
    EItemType_WMD_TERRIER_2,
    EItemType_WMD_ARROW,
    EItemType_WMD_HOLYARROW,
    EItemType_WMD_SAW,
    EItemType_WMD_ARMBLADE,
    EItemType_WMD_ARMBLADE_2,
    EItemType_WMD_LASERARMBLADE,
    EItemType_WMD_NET_LASERARMBLADE,
    EItemType_WMD_SNIPINGRIFLE,
    EItemType_WMD_SNIPINGRIFLE_2,
    EQUIP_WEAPON_BOW,
    EQUIP_WEAPON_SNOW_GUN,
    EQUIP_WEAPON_UZI,
    EQUIP_WEAPON_RPG,
    EQUIP_WEAPON_SHOTGUN,
    EQUIP_WEAPON_GUN,
    EQUIP_WEAPON_RIFLE,
    Sniper,
    Melee,
    EITEM_MELEE,
    Arms,
    eLongGun,
    Item_Equip_Weapon,
    Item_Equip_Belt,
    Item_Soul,
    Item_Soul_Color_1,
    Item_Soul_Color_5,
    Item_Punch,
    /// <summary>
    /// CT_Max is 8783, 79 members past Prop_Material_Trumpet, so adding a kind above it raises
    /// CT_Max by one.
    /// </summary>
    CT_Max
}

/// <summary>
/// JsonToken and JsonType number their members differently: Int is 6 here but 4 in JsonType.
/// Casting JsonToken.Int to JsonType therefore gives JsonType.Double, so convert between the two by
/// name or by switch.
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
/// None is 0, so an unset JsonType reads as None, and Object through Boolean run 1–7.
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
/// Invalid is -1, so kLogError starts at 0 and the default value of a LogType field is kLogError.
/// kLogMax is the highest level, kLogDebug.
/// </summary>
public enum LogType
{
    Invalid = -1,
    kLogError,
    kLogInfo,
    kLogDebug,
    kLogMax = kLogDebug
}

/// <summary>
/// NotifyCounter and NotifyTimer have the same signature but are distinct delegate types. An
/// instance of one cannot be assigned to a variable of the other, although a single method converts
/// to either.
/// </summary>
public delegate bool NotifyCounter();

public delegate bool NotifyTimer();

public delegate void OnEndCallback();

/// <summary>
/// Backed by a byte. Land is 0, Jumping is 1 and Normal is 2. Jump and kPS_Ground name 1, while
/// PHYSICS_WALKING, Ground and kPS_On name 2, so kPS_Ground and Ground are different values.
/// </summary>
public enum PhysicsState : byte
{
    Land,
    Jumping,
    Jump = Jumping,
    kPS_Ground = Jumping,
    Normal,
    PHYSICS_WALKING = Normal,
    Ground = Normal,
    kPS_On = Normal
}

public enum RPCType : byte
{
    C2A,
    C2Others,
    C2All,
    A2C
}

public enum SceneNpcState
{
    Inactive,
    Normal,
    PlayerOperating,
    Operated,
    /// <summary>
    /// NpcStateCount is 4, equal to the number of states above it; a state added before it raises
    /// it by one.
    /// </summary>
    NpcStateCount
}

public enum SoundGroup
{
    BACKGROUND,
    UNIT,
    PlayerDying,
    MechaFly,
    Vehicle,
    M134KaiHuo,
    EliteBorn
}

/// <summary>
/// Codes are split into ranges: Player 0x00–0x1D, Weapon 0x64 (100), Telescope 0xC8 (200), Normal
/// 0xD2 (210), store and item UI 0xFA–0x108 (250–264), click UI 0x12C–0x131 (300–305), then the
/// skill and music sounds from 0x132 up to MAX_CNT.
/// </summary>
public enum SoundType
{
    Player_QiTiao = 0x0,
    /// <summary>
    /// MIN names the lowest code, 0. SOUND_TYPE_DIE, SPlayerWalk, SOUND_TYPE_RUN and
    /// SOUND_TYPE_LAND below are aliases for Death, Walk and Jump_Check, not new codes.
    /// </summary>
    MIN = Player_QiTiao,
    SOUND_TYPE_HURT = 0x1,
    Dying = 0x2,
    Death = 0x3,
    SOUND_TYPE_DIE = Death,
    Walk = 0x4,
    SPlayerWalk = Walk,
    SOUND_TYPE_RUN = Walk,
    Jump_Check = 0x5,
    SOUND_TYPE_LAND = Jump_Check,
    Player_Wounded = 0x6,
    NormalAttack_Melee = 0x7,
    Battle_ParryJingFork = 0x8,
    Battle_ParryAttack = 0x9,
    PlayerBornRock = 0xA,
    HOT = 0xB,
    SOUND_EXPLODE = 0xC,
    ST_EXPLODE_ENV = 0xD,
    ST_Ready = 0xE,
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
    Battle_ParryDedend = 0x19,
    Player_Attack5 = 0x1A,
    Player_Attack6 = 0x1B,
    Player_Attack7 = 0x1C,
    Player_Attack8 = 0x1D,
    /// <summary>
    /// Weapon sounds start at 0x64 (100), which leaves 0x1E–0x63 free between the Player and Weapon
    /// blocks.
    /// </summary>
    SPlayerEquip = 0x64,
    SRifleShootNormal = 0x65,
    AudioTypeWeaponMuzzle = 0x66,
    Weapon_LaShuan = 0x67,
    Reload = 0x68,
    Weapon_XieDanjia = 0x69,
    Weapon_XuanQiang = 0x6A,
    Weapon_DanKe = 0x6B,
    Weapon_KaiHuo3 = 0x6C,
    Weapon_ShangZiDan = 0x6D,
    Weapon_KongQiang = 0x6E,
    SPlayerBulletHitFlesh = 0x6F,
    ST_FALLDOWN = 0x70,
    Weapon_ShiQu = 0x71,
    Weapon_ChaiJie = 0x72,
    Weapon_M134_KaiHuo_QiDong = 0x73,
    AudioTypeWeaponMuzzleLoop = 0x74,
    AudioTypeWeaponMuzzleLoopEnd = 0x75,
    Weapon_M134_KaiHuo_KongZhuan = 0x76,
    /// <summary>
    /// Weapon codes end at 0x76 (118), and 0x77–0xC7 stay free.
    /// </summary>
    Telescope_KaiJing = 0xC8,
    Telescope_GuanJing = 0xC9,
    SShootingRangeShoot = 0xD2,
    /// <summary>
    /// StoreClick and ItemClick bracket the store and item UI sounds. New ones go between them to
    /// stay inside the range check of SoundDatabase.GetUISoundBox.
    /// </summary>
    StoreClick = 0xFA,
    Pop_Cancel = 0xFB,
    Pop_MoveIn = 0xFC,
    Pop_MoveOut = 0xFD,
    Pop_Open = 0xFE,
    Pop_ViewDrop = 0xFF,
    UI_JiLi_FiveKill = 0x100,
    UI_JiLi_SixKill = 0x101,
    UI_JiLi_SevenKill = 0x102,
    UI_JiLi_KnifeKill = 0x103,
    UI_JiLi_GrenadeKill = 0x104,
    UI_JiLi_PVPFirstBlood = 0x105,
    UI_JiLi_Revenge = 0x106,
    UI_JiLi_PVE_Normal = 0x107,
    ItemClick = 0x108,
    /// <summary>
    /// UIClick and ClickNotes bracket the click UI sounds in the same way, both ends excluded.
    /// </summary>
    UIClick = 0x12C,
    Carriage_TraverseRepair_Success = 0x12D,
    Carriage_LostFuel = 0x12E,
    Carriage_Refuel = 0x12F,
    Carriage_TankRegenerate_Finished = 0x130,
    ClickNotes = 0x131,
    /// <summary>
    /// SOUND_FINAL has no initializer, so it is ClickNotes + 1 = 0x132 (306). Every skill and music
    /// code after it counts on from there, so inserting one in this run shifts all later codes and
    /// MAX_CNT.
    /// </summary>
    SOUND_FINAL,
    Apperance,
    SKill_Behavior_AttackMiddle,
    SKill_RoleShot,
    SKill_Behavior_RockRaise,
    SKill_Behavior_RockFall,
    SKill_Behavior_ScreenFire,
    SKill_Behavior_Circular,
    SKill_Behavior_Thermobaric,
    SKill_Behavior_Cross,
    SKill_Behavior_FireSprint,
    SKill_Behavior_Halo,
    SKill_Behavior_AidFire,
    SKill_Behavior_Frost,
    SKill_Behavior_AidRevive,
    SKill_Behavior_SkillReinForceSprint,
    SKill_Behavior_SkillReinForceSprint2,
    SKill_Behavior_Skill327,
    SKill_Behavior_Skill2035,
    SKill_Behavior_Skill5525,
    SKill_Behavior_Skill1430,
    SKill_Behavior_Skill1628,
    SKill_Layout_20013,
    SKill_Layout_20014,
    SKill_Layout_202011,
    SKill_Layout_202029,
    SKill_Layout_202030,
    SKill_Layout_202051,
    SKill_Layout_202053,
    SKill_Layout_3015,
    SKill_Layout_4017,
    SKill_Layout_5014,
    SKill_Layout_5028,
    SKill_Layout_6010,
    SKill_Behavior_203001,
    SKill_Behavior_203002,
    SKill_Behavior_203303,
    SKill_Behavior_503501,
    SKill_Behavior_403303,
    SKill_Behavior_201002,
    SKill_Behavior_202001,
    SKill_Behavior_201001,
    SKill_Behavior_503567,
    SKill_Behavior_503800,
    SKill_Behavior_402001,
    SKill_Behavior_702535,
    SKill_Behavior_102501,
    SKill_Behavior_102536,
    SKill_Behavior_403569,
    SKill_Behavior_402564,
    SKill_Behavior_702002,
    SKill_Behavior_101001,
    SKill_Behavior_502005,
    SKill_Behavior_502008,
    SKill_Behavior_501002,
    SKill_Behavior_203544,
    SKill_Behavior_103102,
    SKill_Behavior_103508,
    SKill_Behavior_103303,
    SKill_Behavior_2025002,
    SKill_Behavior_2027566,
    SKill_Behavior_2014566,
    SKill_Behavior_1027565,
    SKill_Behavior_1027564,
    SKill_Behavior_1024566,
    SKill_Behavior_1024564,
    SKill_Behavior_1022566,
    SKill_Behavior_1022564,
    SKill_Behavior_1025566,
    SKill_Behavior_1025564,
    SKill_Behavior_1026566,
    SKill_Behavior_1026564,
    SKill_Behavior_1023566,
    SKill_Behavior_1023564,
    SKill_Behavior_1022565,
    SKill_Behavior_1022563,
    SKill_Behavior_1024565,
    SKill_Behavior_1024563,
    SKill_Behavior_1027563,
    SKill_Behavior_1025565,
    SKill_Behavior_1026565,
    SKill_Behavior_1023565,
    SKill_Behavior_1023563,
    SKill_Behavior_1026563,
    SKill_Behavior_1025563,
    SKill_Behavior_2011565,
    SKill_Behavior_2011566,
    SKill_Behavior_2012565,
    SKill_Behavior_2012566,
    SKill_Behavior_2025566,
    SKill_Behavior_2025564,
    SKill_Behavior_2011563,
    SKill_Behavior_2012563,
    SKill_Behavior_302502,
    SKill_Behavior_302001,
    SKill_Behavior_302521,
    SKill_Behavior_502501,
    SKill_Behavior_502511,
    SKill_Behavior_502535,
    SKill_Behavior_302535,
    SKill_Behavior_302504,
    SKill_Behavior_502505,
    SKill_Behavior_502521,
    SKill_Behavior_302511,
    SKill_Behavior_302505,
    SKill_Behavior_302501,
    SKill_Behavior_302534,
    SKill_Behavior_302533,
    SKill_Behavior_302564,
    SKill_Behavior_302566,
    SKill_Behavior_3015044,
    SKill_Behavior_3015041,
    SKill_Behavior_4016061,
    SKill_Behavior_4017059,
    SKill_Behavior_4017063,
    SKill_Behavior_4017066,
    SKill_Behavior_5014042,
    SKill_Behavior_5014037,
    SKill_Behavior_5014033,
    SKill_Behavior_5028029,
    SKill_Behavior_6010050,
    SKill_Behavior_2021541,
    SKill_Behavior_2017540,
    SKill_Behavior_2016541,
    SKill_Behavior_2014541,
    SKill_Behavior_2018541,
    SKill_Behavior_2015541,
    SKill_Behavior_2020541,
    Bgm_Battle_Boss,
    Bgm_Battle_Boss1,
    Bgm_Battle_Boss2,
    Bgm_Battle_Boss3,
    Bgm_Battle_Boss4,
    Bgm_Battle_Boss5,
    Bgm_Battle_Normal,
    Bgm_Battle_Normal1,
    Bgm_Battle_Normal2,
    Bgm_Battle_Normal3,
    Bgm_Battle_Normal4,
    Bgm_Battle_Normal5,
    Bgm_Battle_Normal6,
    Bgm_Battle_Normal7,
    Bgm_Battle_Normal8,
    Bgm_Battle_Normal11,
    Bgm_Battle_Normal22,
    Bgm_Battle_Normal33,
    Bgm_Battle_Normal44,
    Bgm_Battle_Normal55,
    Bgm_Battle_Hom2,
    Bgm_Battle_Hom3,
    Bgm_Battle_Hom8,
    /// <summary>
    /// MAX_CNT is 457 (0x1C9), one above Bgm_Battle_Hom8. Because of the gaps between blocks, it is
    /// larger than the number of distinct codes, so a table sized by it has unused slots.
    /// </summary>
    MAX_CNT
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
/// Null is 0, so a surface with no type set reads as Null rather than Default. NodeTypeCount stays
/// last, above every surface.
/// </summary>
public enum TextureType
{
    Null,
    Default,
    Wood,
    Metal,
    Water,
    Glass,
    Flesh,
    Grass,
    Dirt,
    Sand,
    Stone,
    Snow,
    Creature02,
    Creature03,
    Creature04,
    Creature05,
    Creature06,
    Concrete,
    Crackedsoil,
    Gravel,
    Tile,
    Wood1,
    Wood2,
    /// <summary>
    /// None is 23, counting on from Wood2 (22), and NONE names the same value. Null (0) and None
    /// are distinct.
    /// </summary>
    None,
    NONE = None,
    Common,
    Normal,
    Default_1P,
    White,
    Blue,
    Yellow,
    Red,
    /// <summary>
    /// TX_White and TX_Blue are aliases of White (27) and Blue (28), not new surfaces.
    /// </summary>
    TX_White = White,
    TX_Blue = Blue,
    TX_Wall,
    Attack,
    /// <summary>
    /// NodeTypeCount is 31, one above Attack.
    /// </summary>
    NodeTypeCount
}

/// <summary>
/// CharModel_Fire is 0, and CG1–CG6 run 11–16 in order.
/// </summary>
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
/// AUTO, NODE and ONCE are each 0 in their enums, so each is the default of an unset field.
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
