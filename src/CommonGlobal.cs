/// <summary>
/// Assigns the numeric IDs of the messages sent between client and server, and the codes that many
/// game systems share, all as enums. Each protocol group pins its first member to a hex base, and
/// each later member counts up by one. Each group ends in a LIMIT entry one past its last real ID.
/// A member with no initializer takes the value of the member before it plus one, and that includes
/// aliases.
/// </summary>
public enum EProtocolIdClient2Server
{
	// common-------------------------------------
	P_CP_ONE			= 0x1000,
	P_CP_SERVERTIME,
	P_CP_ZONEINFO,
	P_CP_ZONEMSG,
	/// <summary>
	/// The common group runs from SERVERTIME = 0x1001 to P_CP_LIMIT = 0x1004. Group bases are 0x100
	/// apart, so a group has room for its count to grow before it reaches the next base.
	/// </summary>
	P_CP_LIMIT,
	// account------------------------------------
	P_CA_ONE			= 0x1100,
	P_CA_CHECKTOKEN,
	P_CA_REENTERAUTH,
	P_CA_WAITINFO,
	P_CA_USER,
	P_CA_ZONEINFO,
	P_CA_ZONESELECT,
	P_CA_CREATECHAR,
	/// <summary>
	/// CHECKTOKEN is 0x1101, so P_CA_LIMIT lands at 0x1108.
	/// </summary>
	P_CA_LIMIT,
    // Stark---------------------------------------
    P_CS_ONE            = 0x1200,
    /// <summary>
    /// Each ID in this group depends on its position. Inserting or removing a member changes the
    /// number of every later message.
    /// </summary>
    P_CS_ENTERDBEE,
    P_CS_REENTERDBEE,
    P_CS_PLAYERINFO,
    P_CS_PLAYERUPDATE,
    P_CS_PLAYEREVENT,
    P_CS_OTHERSIMPLE,
    P_CS_OTHERFULL,
    P_CS_EQUIPMOVE,
    P_CS_EQUIPSTARUP,
    P_CS_EQUIPEXPADD,
    P_CS_EQUIPHOLEUP,
    P_CS_EQUIPSTARADD,
    P_CS_EQUIPDISASS,
    P_CS_BIZMONEYBUYINDEX,
    P_CS_BIZMONEYBUYTOKEN,
    P_CS_BIZMONEYBUYSTATE,
    P_CS_BIZMONEYBUYOVER,
    P_CS_BIZITEMBUY,
    P_CS_SHOPITEMBUY,
    P_CS_SHOPITEMSELL,
    P_CS_SHOPDAYBUY,
    P_CS_SHOPDAYREP,
    P_CS_OUTLANDOPEN,
    P_CS_OUTLANDSYNC,
    P_CS_OUTLANDEXIT,
    P_CS_OUTLANDUNLOCK,
    P_CS_OUTLANDQUICK,
    P_CS_OUTLANDBUFF,
    P_CS_OUTLANDACT,
    P_CS_OUTLANDREP,
    P_CS_OUTLANDREV,
    P_CS_MAILREWARD,
    P_CS_MAILDELETE,
    P_CS_MAILREAD,
    P_CS_CHATGET,
    P_CS_CHATSEND,
    P_CS_RANKFLOWER,
    P_CS_SEARCHID,
    P_CS_RFRIENDADD,
    P_CS_RFRIENDDEL,
    P_CS_RFRIENDBEADD,
    P_CS_GIVEENERGY,
    P_CS_GETENERGY,
    P_CS_AIRSHIPOPEN,
    P_CS_AIRSHIPCOIN,
    P_CS_AIRSHIPFIND,
    P_CS_AIRSHIPATTACK,
    P_CS_AIRSHIPATTACKEND,
    P_CS_AIRSHIPHELPASK,
    P_CS_AIRSHIPHELPAGREE,
    P_CS_QUESTOPER,
    P_CS_ACHIEVEOPER,
    P_CS_ACTIVITYOPER,
    P_CS_QPOINTAWARD,
    P_CS_GIFTOPEN,
    P_CS_BOXOPEN,
    P_CS_BOXGAIN,
    P_CS_SIGNINLIN,
    P_CS_SIGNINSUM,
    P_CS_SIGNINMTH,
    P_CS_FEEDBACK,
    P_CS_USECDKEY,
    P_CS_OUTSGIFT,
    P_CS_HUNTINGTYPE,
    P_CS_LANDINGPOINT,
    P_CS_HUNTINGEXIT,
    P_CS_HUNTINGREV,
    P_CS_GETACTGIFT,
    P_CS_ENERGYBUY,
    P_CS_FIRSTCHONG,
    P_CS_OUTLANDGLOG,
    P_CS_REQUEST_BIZ_INFO,
    P_CS_RENTEQUIP,
    P_CS_EQUIPGROUP,
	P_CS_INVITE_INFO,
	P_CS_TESTTOFORMAL,
    //PVP
    P_CS_ROOMQUICK,
    /// <summary>
    /// The PVP entries carry on the same count without a new base, so P_CS_ROOMQUICK is 0x124D.
    /// </summary>
    P_CS_ROOMOPEN,
    P_CS_ROOMUPDATE,
    P_CS_ROOMMATCH,
    P_CS_ROOMEXIT,
    P_CS_ROOMFINISH,
    P_CS_ROOMWAIT,
    P_CS_ROOMINFO,
    P_CS_ROOMINVITE,
    P_CS_ROOMBEINVITE,
    P_CS_ROOMENTER,
    P_CS_ROOMSEARCH,
    P_CS_ROOMKICK,
    P_CS_ROOMSWITCHTEAM,
    P_CS_ROOMBEREADY,
	P_CS_REPORT,
	P_CS_DATA,
    /// <summary>
    /// There are 94 members after P_CS_ONE, which puts this at 0x125E, well below the 0x1700 base
    /// of the server list.
    /// </summary>
    P_CS_LIMIT,
};

public enum EProtocolIdServer2Client
{
	// account------------------------------------
	P_AC_ONE			= 0x1700,
	/// <summary>
	/// Server-to-client groups start at 0x1700, above every client-to-server ID, so the two lists
	/// never share a number.
	/// </summary>
	P_AC_ACCOUNTINFO,
	P_AC_WAITINFO,
	P_AC_ZONEINFO,
	P_AC_ZONESELECT,
	P_AC_CHARBLOCK,
	P_AC_LIMIT,
	// platform-----------------------------------
	P_PC_ONE			= 0x1800,
	P_PC_SERVERTIME,
	P_PC_ZONEINFO,
	P_PC_ZONEMSG,
	P_PC_LIMIT,
	// rats-------------------------------------
	P_SC_ONE			= 0x1900,
	/// <summary>
	/// This list does not mirror the client list entry for entry. It lacks RFRIENDBEADD, GETENERGY
	/// and OUTLANDGLOG, so a reply ID cannot be found by adding a fixed offset to its request ID.
	/// </summary>
	P_SC_ENTERDBEE,
	P_SC_REENTERDBEE,
	P_SC_PLAYERINFO,
	P_SC_PLAYERUPDATE,
	P_SC_PLAYEREVENT,
	P_SC_OTHERSIMPLE,
	P_SC_OTHERFULL,
	P_SC_EQUIPMOVE,
	P_SC_EQUIPSTARUP,
	P_SC_EQUIPEXPADD,
	P_SC_EQUIPHOLEUP,
	P_SC_EQUIPSTARADD,
	P_SC_EQUIPDISASS,
	P_SC_BIZMONEYBUYINDEX,
	P_SC_BIZMONEYBUYTOKEN,
	P_SC_BIZMONEYBUYSTATE,
	P_SC_BIZMONEYBUYOVER,
	P_SC_BIZITEMBUY,
	P_SC_SHOPITEMBUY,
	P_SC_SHOPITEMSELL,
	P_SC_SHOPDAYBUY,
	P_SC_SHOPDAYREP,
	P_SC_OUTLANDOPEN,
	P_SC_OUTLANDSYNC,
	P_SC_OUTLANDEXIT,
	P_SC_OUTLANDUNLOCK,
	P_SC_OUTLANDQUICK,
	P_SC_OUTLANDBUFF,
	P_SC_OUTLANDACT,
	P_SC_OUTLANDREP,
	P_SC_OUTLANDREV,
	P_SC_MAILREWARD,
	P_SC_MAILDELETE,
	P_SC_MAILREAD,
	P_SC_CHATGET,
	P_SC_CHATSEND,
	P_SC_RANKFLOWER,
	P_SC_SEARCHID,
	P_SC_RFRIENDADD,
	P_SC_RFRIENDDEL,
	P_SC_GIVEENERGY,
	P_SC_AIRSHIPOPEN,
	P_SC_AIRSHIPCOIN,
	P_SC_AIRSHIPFIND,
	P_SC_AIRSHIPATTACK,
	P_SC_AIRSHIPATTACKEND,
	P_SC_AIRSHIPHELPASK,
	P_SC_AIRSHIPHELPAGREE,
	P_SC_QUESTOPER,
	P_SC_ACHIEVEOPER,
	P_SC_ACTIVITYOPER,
	P_SC_QPOINTAWARD,
 	P_SC_GIFTOPEN,
	P_SC_BOXOPEN,
	P_SC_BOXGAIN,
	P_SC_SIGNINLIN,
	P_SC_SIGNINSUM,
	P_SC_SIGNINMTH,
	P_SC_FEEDBACK,
	P_SC_USECDKEY,
	P_SC_OUTSGIFT,
	P_SC_HUNTINGTYPE,
	P_SC_LANDINGPOINT,
	P_SC_HUNTINGEXIT,
	P_SC_HUNTINGREV,
	P_SC_GETACTGIFT,
	P_SC_ENERGYBUY,
	P_SC_FIRSTCHONG,
	P_SC_REQUEST_BIZ_INFO,
	P_SC_RENTEQUIP,
	P_SC_EQUIPGROUP,
	P_SC_INVITE_INFO,
    //PVP
    P_SC_ROOMQUICK,
    P_SC_ROOMOPEN,
    /// <summary>
    /// ROOMMATCH comes before ROOMUPDATE here, the reverse of the client list. TESTTOFORMAL sits
    /// after the PVP block rather than before it.
    /// </summary>
    P_SC_ROOMMATCH,
    P_SC_ROOMUPDATE,
    P_SC_ROOMEXIT,
    P_SC_ROOMFINISH,
    P_SC_ROOMWAIT,
    P_SC_ROOMINFO,
    P_SC_ROOMINVITE,
    P_SC_ROOMBEINVITE,
    P_SC_ROOMENTER,
    P_SC_ROOMSEARCH,
    P_SC_ROOMKICK,
    P_SC_ROOMSWITCHTEAM,
    P_SC_ROOMBEREADY,
	P_SC_TESTTOFORMAL,
	P_SC_REPORT,
	P_SC_DATA,
    /// <summary>
    /// P_SC_LIMIT is 0x1900 + 91 = 0x195B.
    /// </summary>
    P_SC_LIMIT,
};

public enum EQuestType
{
    MAIN,         // 系统任务
    EMainLine = MAIN,
    /// <summary>
    /// EMainLine repeats MAIN's 0, so this member is 1, DAY is 2, E_QuestType_Ceremony is 3 and
    /// EActivity is 4.
    /// </summary>
    E_QuestType_Extra,        // 支线任务
    DAY,        // 日常任务
    E_QuestType_Ceremony,     // 庆典任务
    EActivity,     // 活动任务
};

public enum EQuestCycleType
{
    E_QuestCycleType_LifeTime,
    E_QuestCycleType_Daily,
    E_QuestCycleType_Weekly,
    E_QuestCycleType_Monthly,
    E_QuestCycleType_Limit,
};

/// <summary>
/// Stored as ushort. Only Reject = 1 is named, so the default value 0 has no name.
/// </summary>
public enum ErrorCode : ushort
{
    ErrorCode_Reject = 1,
};

public enum EUserClass
{
    E_UserClass_Normal = 0,
    E_UserClass_Test = 1,
    E_UserClass_Super = 2,
    E_UserClass_Demo = 3,
};

public enum ETaskType
{
    E_TaskType_Quest,              // 日常任务
    E_TaskType_Achieve,               // 隐藏任务
    /// <summary>
    /// Aliases do not advance the count, so E_TaskType_Activity is 2 and E_TaskType_Unlock is 3.
    /// </summary>
    ETT_AchieveTask = E_TaskType_Achieve,
    E_TaskType_Activity,              // 活动任务
    ETT_DialyActivity = E_TaskType_Activity,
    E_TaskType_Unlock,                // 开启任务
};

/// <summary>
/// Four states, 0 to 3, each have several names, plus NoExit = 4. Two names for one value cannot
/// both be case labels in the same switch, and ToString may print either name.
/// </summary>
public enum ETaskState
{
    WAITING,
    EPreGoing = WAITING,
    COUNTING,
    EGoing = COUNTING,
    NoFinsh = COUNTING,
    COUNT_FINISHED,
    EFinish = COUNT_FINISHED,
    Finish = COUNT_FINISHED,
    ETS_MsgReady = COUNT_FINISHED,
    FINISHED,
    EDoned = FINISHED,
    HaveSubmit = FINISHED,
    NoExit,
};

public enum ETaskUnionType
{
    E_TaskUnionType_Task,
    E_TaskUnionType_ExTask,
    E_TaskUnionType_Select,
    E_TaskUnionType_Random,
};

public enum EWeaponLimit
{
    E_WeaponLimit_NotAllowLimit,      // 没用限制
    E_WeaponLimit_Knife,              // 禁止小刀      
    E_WeaponLimit_SnipeGun,           // 禁止狙击枪
    E_WeaponLimit_Bomb,               // 禁止爆炸物
    E_WeaponLimit_PistolGun,          // 禁止手枪系(包含小刀)
};

public enum EWorldState
{
    E_WorldState_DoubleCoin = 1,      // 金币双倍
    E_WorldState_DoubleExp = 2,       // 经验双倍
};

public enum ETrumpetFamily
{
    E_TrumpetFamily_Big,  			//全服喇叭
};

public enum EReasonType
{
	E_ReasonType_MoneyCharge = 1,//充值
	E_ReasonType_MoneyChargeRet = 2,//充值
	E_ReasonType_Signin,
	E_ReasonType_Quest,
	/// <summary>
	/// Value 5 is skipped. From here the values run on to E_ReasonType_Photo = 33.
	/// </summary>
	E_ReasonType_Achieve = 6,
	E_ReasonType_Activity,
	E_ReasonType_Qpoint,//日常任务的累积领取
	E_ReasonType_MonthCard,//月卡
	E_ReasonType_Outland,//火种通关
	E_ReasonType_OutlandNoe,//无尽结算
	E_ReasonType_OutlandAShip,//飞行器
    E_ReasonType_OutlandArena,//竞技场结算
    E_ReasonType_PropBouns,//奖金道具
    E_ReasonType_PropBox,//宝箱道具
    E_ReasonType_PropGift,//礼包道具
    E_ReasonType_CoinEnergy,//消耗体力
	E_ReasonType_CoinRCard,//消耗增幅卡
	E_ReasonType_EquipLevelUp,//升级
	E_ReasonType_EquipHolelUp,//超孔
	E_ReasonType_EquipStarUp,//升星
	E_ReasonType_EquipStarAdd,//提升星级
	E_ReasonType_EquipSplit,//分解
	E_ReasonType_LevelUp,//升级
	E_ReasonType_Shop,//商店购买
	E_ReasonType_DayShop,//每日商店
	E_ReasonType_BizShop,//积分商店
	E_ReasonType_Sell,//商店出售
	E_ReasonType_CDKey,
	E_ReasonType_CommonChat,//聊天
	E_ReasonType_RentEquip,	// 租借装备
	E_ReasonType_Arena,	// 竞技场
	E_ReasonType_Photo,	// 酷编辑照片
	E_ReasonType_Limit,
	/// <summary>
	/// Init, Time and Mail (101, 102, 104) lie above E_ReasonType_Limit, which is 34, so a range up
	/// to Limit does not cover them. Value 103 has no name.
	/// </summary>
	E_ReasonType_Init = 101,              // 初始创建?
	E_ReasonType_Time,                      // 每小时?
	E_ReasonType_Mail = 104,                // 邮件?
};

public enum EReportType
{
	PlugIn,	// 玩家作弊
	Insult,  // 玩家辱骂
	TooLongTimeInvisible,	// 挂机
};

public enum EPvpFireMode
{
	E_PvpFireMode_NoLimit,
	E_PvpFireMode_Manual,
	E_PvpFireMode_Auto,
	E_PvpFireMode_Limit,
};

public enum EPvpMode
{
	E_PvpMode_TeamRevive,
	E_PvpMode_PersonRevive,
	E_PvpMode_Single,
	E_PvpMode_Burst,
	E_PvpMode_Limit,
};

public enum EPvpRankNum
{
	E_PvpRankSec_Fighter,
	E_PvpRankSec_Warrior,
	E_PvpRankSec_CommanderBronze,
	E_PvpRankSec_CommanderSilver,
	E_PvpRankSec_CommanderGold,
};

public enum EPvpRankSec
{
	E_PvpRankSec_Bronze,
	E_PvpRankSec_Silver,
	E_PvpRankSec_Gold,
	E_PvpRankSec_Platinum,
	E_PvpRankSec_Diamond,
	E_PvpRankSec_GoldDiamond,
	E_PvpRankSec_Limit,
};

public enum EPvpRoomMode
{
	E_PvpRoomMode_QuickMatch,
	E_PvpRoomMode_FriendMatch,
	E_PvpRoomMode_AllFriendMatch,
	E_PvpRoomMode_Limit,
};

public enum EPvpRoomStatus
{
	E_PvpRoomStatus_Idle,
	E_PvpRoomStatus_Room,
	E_PvpRoomStatus_Match,
	E_PvpRoomStatus_MatchFinish,
	E_PvpRoomStatus_BeginGame,
	E_PvpRoomStatus_Limit,
};

public enum EPvpTeamMode
{
	/// <summary>
	/// These are indices 0 to 3, not team sizes. EPvpTeamSideSize holds the matching sizes 1, 2, 4
	/// and 5 under the same suffixes.
	/// </summary>
	E_PvpTeamMode_1,
	E_PvpTeamMode_2,
	E_PvpTeamMode_4,
	E_PvpTeamMode_5,
	E_PvpTeamMode_Limit,
};

public enum EPvpTeamReviveMenu
{
	E_PvpTeamReviveMenu_Single,
	E_PvpTeamReviveMenu_Classic,
	E_PvpTeamReviveMenu_Position,
	E_PvpTeamReviveMenu_Pistol,
	E_PvpTeamReviveMenu_Snipe,
	E_PvpTeamReviveMenu_Knife,
	E_PvpTeamReviveMenu_Limit,
};

public enum EPvpTeamReviveMode
{
	E_PvpTeamReviveMode_Arena,
	E_PvpTeamReviveMode_Amuse,
	E_PvpTeamReviveMode_Point,
	E_PvpTeamReviveMode_Limit,
};

public enum EPvpTeamSide
{
	EPvpTeamSide1,
	EPvpTeamSide2,
	E_PvpTeamSide_Limit,
	/// <summary>
	/// EPvpTeamNone is 3, past E_PvpTeamSide_Limit = 2, so counting sides up to Limit leaves it
	/// out.
	/// </summary>
	EPvpTeamNone,
};

public enum EPvpTeamSideSize
{
	E_PvpTeamSideSize_1 = 1,
	E_PvpTeamSideSize_2 = 2,
	E_PvpTeamSideSize_4 = 4,
	E_PvpTeamSideSize_5 = 5,
	E_PvpTeamSideSize_Limit = 6,
};

public enum EPvpWeaponLimit
{
	E_PvpWeaponLimit_NoLimit,
	E_PvpWeaponLimit_Pistol,
	E_PvpWeaponLimit_Snipe,
	E_PvpWeaponLimit_Knife,
	E_PvpWeaponLimit_Limit,
};

public enum ERFriendType
{
	ERFriend,
	ERRequest,
	ERApplay,
	ERPushFriend,
	E_RFriendType_limit,
};

public enum ERStatType
{
	E_RStatType_AllMap,
	E_RStatType_AllStar,
	E_RStatType_WorldBoss,
	E_RStatType_limit,
};

public enum ERankClass
{
	/// <summary>
	/// The values start at 1, so no rank class is 0.
	/// </summary>
	E_RankingClass_Value = 1,
	E_RankingClass_Day = 2,
	E_RankingClass_Week = 3,
	E_RankingClass_Limit = 4,
};

public enum ERankGrade
{
	E_RankGrade_1st = 1,
	E_RankGrade_2nd = 2,
	E_RankGrade_3rd = 3,
	E_RankGrade_4th = 4,
	E_RankGrade_5th = 5,
	E_RankGrade_6th = 6,
	E_RankGrade_Head = 7,
	/// <summary>
	/// Grades 8 to 49 have no name. E_RankGrade_Limit is one past 50th.
	/// </summary>
	E_RankGrade_50th = 50,
	E_RankGrade_Limit = 51,
};

public enum ERankType
{
	E_RankingType_PowerEx,
	E_RankingType_NoEnd,
	E_RankingType_Arena,
	E_RankingType_Limit,
};

public enum ERevengeType
{
	E_RevengeType_Null,
	E_RevengeType_Ok,
	E_RevengeType_Lock,
};

public enum ERobResultType
{
	E_RobResultType_Null,
	E_RobResultType_Failed,
	E_RobResultType_Success,
	E_PVPLootResultType_Limit,
};

public enum ERole
{
	E_Role_Invalid = -1,
	E_Role_00 = 0,
	E_Role_01 = 1,
	E_Role_02 = 2,
	E_Role_03 = 3,
	E_Role_04 = 4,
	E_Role_05 = 5,
	E_Role_06 = 6,
	E_Role_07 = 7,
	E_Role_08 = 8,
	E_Role_09 = 9,
	/// <summary>
	/// Role_Cas follows E_Role_09, so it is 10.
	/// </summary>
	Role_Cas,
};

public enum EShellItemType
{
	E_ShellItemType_AddProperty,
	E_ShellItemType_AddScore,
	E_ShellItemType_Weapon,
	E_ShellItemType_Assist,
	E_ShellItemType_Limit,
};

public enum EVipRefixType
{
	E_VipRefixType_RCardMax,
	E_VipRefixType_Limit,
};

public enum EVipResetType
{
	E_VipResetType_Energy = 1,
	E_VipResetType_Outland = 2,
	E_VipResetType_DayShop = 3,
	E_VipResetType_OutlandCd = 4,
	E_VipResetType_AShipFind = 5,
};

public enum EZoneState
{
	E_ZoneState_Normal,
	E_ZoneState_Test,
	E_ZoneState_Offline,
	E_ZoneState_New,
};
