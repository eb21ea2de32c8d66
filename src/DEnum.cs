// 离线原因
public enum EOffline
{
    /// <summary>
    /// This is the default, 0, so an offline reason that was never set reads as a normal logout.
    /// </summary>
    E_Offline_Normal, // 正常离线
    E_Offline_Kick, // 被踢离线
    E_Offline_Clean, // 重置被清除离线
    E_Offline_Disconnent, // 连接断开离线
}

public enum ELandingPoint
{
    E_LandingPoint_1,
    E_LandingPoint_2,
    E_LandingPoint_3,
    /// <summary>
    /// Limit (3) is one past the last landing point and can size an array indexed by this enum.
    /// </summary>
    E_LandingPoint_Limit,
}

// 游戏难度
public enum EGameDiffType
{
    E_GameDiffType_Normal,
    E_GameDiffType_Hard,
    E_GameDiffType_Hero,
    E_GameDiffType_Limit,
}

// 无尽模式难度
public enum ENoEndType
{
    /// <summary>
    /// GUIDE starts at 1, so GUIDE=1, BEGINNER=2, Diff=3 and Limit=4; an array indexed directly by this
    /// enum needs Limit slots with slot 0 unused, or the value minus 1.
    /// </summary>
    GUIDE = 1,
    BEGINNER,
    E_NoEndType_Diff,
    E_NoEndType_Limit,
    NoEndType21,
}

// 推送信息类型
public enum EMessageType
{
    /// <summary>
    /// Values 0 and 1 are set explicitly and Limit becomes 2, the number of message types.
    /// </summary>
    E_MessageType_System  = 0,
    E_MessageType_Notify  = 1,
    E_MessageType_Limit,
}
// 系统消息类型
public enum EMessageSystemType
{
    E_MessageSystem_Hello = 0,
    E_MessageSystem_Limit,
}

// 通知类型
public enum EMessageNotifyType
{
    E_MessageNotify_Hello = 0,

    E_MessageNotify_TenBoxPurple,     // 快跑！！%s 在开启十连抽时一口气梭出 %d 个菊苣！自己留几个？
    E_MessageNotify_AllMap,           // 破记录！%s 耗时 %s 完成了傲视天穹模式，全世界第一个征服银河的人就让他当选为传奇吧！
    E_MessageNotify_AllStar,          // 大赞！%s 扫清了傲视天穹模式三星关卡，为银河系除去了金刚线，创世界纪录，整个营火都会为他祈福的！
    E_MessageNotify_GradeUpPurple3,   // 惊呆！%s在强化装备时竟然可以一口气把 %s 强化到了 +9。这............是外挂吧！
    E_MessageNotify_CHALLENGE_TOP,    // 喝彩！换他赏你一杯酒，老板实在是太强了，看这战斗力：%u！
    E_MessageNotify_PK_TOP,           // 注意了！另一家pvp的决斗场正在举行代表最高级别的上古决斗场玩家决斗！ 请大家选好自己的座位： @
    E_MessageNotify_CAPABILITY_TOP,
    E_MessageNotify_Rank,             // 什么是优越感？在这无数玩家追赶的路上，觉得自己有多一点优越感，就是这个了！
    E_MessageNotify_Dan,
    E_MessageNotify_NoendRank1,       // 大家快来给我点星星星！朝着全球第一的方向出发！
    E_MessageNotify_NoendRank2,       // 大家快来给我点星星星！朝着全球第二的方向出发！
    E_MessageNotify_GradeUpPurple,
    E_MessageNotify_GradeUpPurple1,
    E_MessageNotify_GradeUpPurple2,
    E_MessageNotify_BoxPurple,
    E_MessageNotify_Limit,
}

// 邮件类型
public enum EMailType
{
	E_MailType_System,		// 系统邮件
	E_MailType_Person,		// 玩家个人邮件
    E_MailType_Friend,      // 好友请求邮件
    E_MailType_ArenaInvite,   //淘汰赛邀请
    E_MailType_Limit,
}
// 邮件状态
public enum EMailState
{
    /// <summary>
    /// Read follows UnRead, so a state of Read or higher means the mail has been opened.
    /// </summary>
    E_MailState_UnRead,
	E_MailState_Read,		// 显示，未领取
	E_MailState_Gain,		// 领取
}
// 邮件模式
public enum EMailMode
{
    /// <summary>
    /// Values start at 1 and every later member counts up from it without gaps, so inserting or
    /// reordering a member shifts the number of every mode after it and breaks mail matching
    /// against the server.
    /// </summary>
    E_MailMode_BlankMail = 1,  // 无填充邮件
    E_MailMode_BlankAct,       // 无填充活动
    E_MailMode_ModeMail,       // 模板邮件
    E_MailMode_ModeAct1,       // 模板活动1
    E_MailMode_ModeAct2,       // 模板活动2
    E_MailMode_SendItem,       // 发放邮件物品
    E_MailMode_GipAct,          // 发放兑换码 
    E_MailMode_GipActItem,      // 发放兑换码物品
    E_MailMode_MonthCard,       // 月卡邮件消息 
    E_MailMode_MonthCardEnd,    // 月卡关闭邮件消息 
    E_MailMode_CDKey,           //兑换码消息
    E_MailMode_FriendEnergy,    //友情点过期
    E_MailMode_Block,           //封停账号
    E_MailMode_AirshipGift,      //飞艇赠礼物
    E_MailMode_CoinBackHelp,      //飞艇协助金币返还
    E_MailMode_WBossGift,      //世界boss虚拟背包掉落
    E_MailMode_MoneyBuy,      // 物品发放邮件
    E_MailMode_ArenaAward,      // 淘汰赛奖励邮件
    E_MailMode_RankFlower,      // 排行榜鲜花奖励邮件
    E_MailMode_AirShipHelpAward,     //飞艇协助奖励金币返还
	E_MailMode_VIPUp,	   //VIP晋级时赠送宝箱
	E_MailMode_VIPGetAward, //VIP晋级时赠送宝箱领取剩余
    E_MailMode_RankNoEnd, // 排行奖励
    E_MailMode_RankPower, // 觉醒排行榜奖励
    E_MailMode_RankPvp, // Pvp排行榜奖励
    E_MailMode_RentEquip_TimeOut,   // 装备租赁到期邮件
    E_MailMode_Equip_TimeOut,   // 装备时间到期邮件
    E_MailMode_PvpArena_Invite, // pvp淘汰赛邀请
    E_MailMode_PvpArena_SecGift, // pvp淘汰赛赠礼
    E_MailMode_RankNoEnd_World_Gift,   // 极限模式世界榜首奖励
    E_MailMode_RankNoEnd_Friend_Gift,   // 极限模式好友榜三甲奖励
    E_MailMode_EquipLevelUp_ReExp,   // 因装备升级而返回经验模板邮件
}

// 地图模式
public enum EOutlandType
{
    EOutlandType_Normal  = 1, // 主线精英
    Main = EOutlandType_Normal,
    MainMap = EOutlandType_Normal,
    EOUTLAND_NORMAL = EOutlandType_Normal,
    EOutland_Easy = EOutlandType_Normal,
    EOutlandType_Elite = 2, // 挑战
    EliteCopy = EOutlandType_Elite,
    Challenge = EOutlandType_Elite,
    EOutlandType_Endless = 3, // 极限
    NoEnd = EOutlandType_Endless,
    EOUTLAND_ENDLESS = EOutlandType_Endless,
    EOUTLAND_NOEND = EOutlandType_Endless,
    Unlimit = EOutlandType_Endless,
    StoryChallenge = EOutlandType_Endless,
    EOutlandType_Activity = 4, // 活动
    WeeklyChallenge = EOutlandType_Activity,
    EOutlandType_Rob = 5, // 飞艇
    Rob = EOutlandType_Rob,
    EOutlandType_Arena = 6, // 竞技场
    Arena = EOutlandType_Arena,
    EOutlandType_Newbie = 7, // 训练
    Pvp   = 8, // 联机
    Multiplayer = EOutlandType_Normal,
    /// <summary>
    /// All (9) stands for every opened stage id rather than one map mode, so code that switches on
    /// a single mode must treat it apart.
    /// </summary>
    E_OutlandType_All   = 9, // 所有打开的stageId 如:Info.Open.SiList
    EOutlandType_Hunting,
    Treasure,
    /// <summary>
    /// Limit is set to 5, not one past the last member, so it shares the value 5 with
    /// EOutlandType_Rob; a loop bounded by Limit stops before Rob and never reaches Arena
    /// through All.
    /// </summary>
    E_OutlandType_Limit = 5,
}

// 事件类型
public enum EEventIdKillType
{
    /// <summary>
    /// These are single bits, so a kill type can combine them: Normal | HeadShot gives 3.
    /// </summary>
    E_KillType_Normal   = 0x00000001, // 普通击杀
    E_KillType_HeadShot = 0x00000002, // 爆头击杀
}

public enum EEventIdWeaponType
{
    /// <summary>
    /// Unlike the kill type above, these are plain values, not bits: Cannon is 3, which equals
    /// Combat | Snipe, so they must not be combined or tested with a mask.
    /// </summary>
    E_WeaponType_Combat = 0x00000001, // 格斗枪
    E_WeaponType_Snipe  = 0x00000002, // 狙击枪
    E_WeaponType_Cannon = 0x00000003, // 加农炮
}

public enum EEventId
{
    //收集信息
    E_EventId_Client             = 0,
    KILLMONSTER               = 1, // 击杀
    ONESHOOTMINBESSTATE           = 2, // 多杀
    E_EventId_Repair             = 3, // 修复
    E_EventId_KillBoss           = 4, // 击杀Boss
    EDoubleExp          = 5,	// 经验双倍型
    EDoubleCoin         = 6,	// 金币双倍型
    FBPLAYERDMG	     = 7, // 副本每关伤害

    //服务器信息
    
    E_EventId_Server             = 100,
    E_EventId_Login              = 101, // 登陆操作
    COLLECTCOIN           = 102, // 获得金币
    E_EventId_CostCoin           = 103, // 消耗金币
    E_EventId_FinishTask         = 104, // 完成某任务
    E_EventId_Chapter            = 105, // 通关某章节
    E_EventId_XStarEquip         = 106, // 一键升星某装备
    E_EventId_XLevelEquip        = 107, // 一键等级强化某装备
    E_EventId_XItemLU            = 108, // 强化道具
    E_EventId_XItemGU            = 109, // 升级道具
    E_EventId_ItemCompound		 = 110,	// 扭蛋
    E_EventId_BuyTime            = 111, // 购买次数
    E_EventId_NewFriend          = 112, // 注册新玩家
    E_EventId_RealMoney          = 113, // 玩家充值
    E_EventId_GiveEnergy         = 114, // 玩家赠送体力
    E_EventId_FriendHelp         = 115, // 享受好友协助
    E_EventId_AirshipEscort      = 116, // 飞艇协助
    E_EventId_AirshipRob         = 117, // 飞艇抢劫
    E_EventId_AirshipRevenge     = 118, // 飞艇报复
    E_EventId_Lucky              = 119, // 天降惊喜
    E_EventId_GetItem            = 120, // 获得物品
    USEITEM            = 121, // 使用物品
    E_EventId_FinishMap          = 122, // 完成地图
    E_EventId_GetStar            = 123, // 获得星星
    E_EventId_Fight              = 124, // 战力提升
    E_EventId_NoEndRound         = 125, // 无尽模式副关
    E_EventId_XArmor             = 126, // 一键强化护甲
    E_EventId_NoEndScore         = 127, // 无尽模式波数
    E_EventId_ArmedEquips        = 128, // 穿戴装备
    E_EventId_XLevelArmed        = 129, // 一键强化武器
    E_EventId_BuyPreSupply       = 130, // 购买预装药剂
    E_EventId_EquipNum           = 131, // 拥有装备
    E_EventId_RoleLevel          = 132, // 角色等级
    E_EventId_EquipHoleLevel     = 133, // 装备孔等级
    E_EventId_EquipStarUp        = 134, // 特定装备星数升级
    E_EventId_OpenBoxNum         = 135, // 打开宝箱个数
    E_EventId_OutlandQuick       = 136, // 扫荡次数
    E_EventId_GetFEnergy         = 137, // 领取好友体力
    EET_DungeonPassDay        = 138, // 通关指定关卡
    E_EventId_RankFlower         = 139, // 赠送鲜花
	E_EventId_PVPFinish          = 140, // PVP模式结算
	E_EventId_PVPUseItem         = 141, // PVP使用物品
	E_EventId_PVPEquipKill       = 142, // PVP装备击杀
	E_EventId_PVPItemKill        = 143, // PVP物品击杀
}

// 充值类型
public enum EPaySystemType
{
    /// <summary>
    /// Each value names a payment channel and is exchanged with the server, so existing values must
    /// not change and new channels take the next free number.
    /// </summary>
    E_PaySystemType_DevTest       =  0,
    E_PaySystemType_Appstore      =  1, // 苹果手机
    E_PaySystemType_Kuaiyong      =  2, // 快用苹果助手
    E_PaySystemType_WeiPhone      =  3, // 微锋
    E_PaySystemType_PP            =  4, // PP助手
    E_PaySystemType_Xiaomi        =  5, // 小米
    E_PaySystemType_UC            =  6, // UC
    E_PaySystemType_Baidu91IOS    =  7, // 百度91IOS
    E_PaySystemType_BaiduDuoku    =  8, // 百度多酷
    E_PaySystemType_TongBuTui     =  9, // 同步推
	E_PaySystemType_iTools		  = 10,	// iTools
	E_PaySystemType_Anzhi		  = 11,	// 安智市场
	E_PaySystemType_WanDouJia	  = 12,	// 豌豆夹
	E_PaySystemType_HaiMa		  = 13,	// 海马助手
	E_PaySystemType_ALY           = 14,	// 爱乐游
	E_PaySystemType_Lenovo        = 15,	// 联想
	E_PaySystemType_Momo_Appstore = 16,	// 陌陌苹果助手
	E_PaySystemType_Momo_Android  = 17,	// 陌陌安卓助手
	E_PaySystemType_Momo_JB       = 18,	// 陌陌越狱助手
	E_PaySystemType_Tencent_Android = 19,	// 腾讯平台
	E_PaySystemType_BuBuGao		  = 20,	// 布布高
	E_PaySystemType_HuaWei		  = 21,	// 华为
	E_PaySystemType_Oppo		  = 22,	// 欧珀
	E_PaySystemType_4399		  = 23,	// 4399
	E_PaySystemType_37Meizu		  = 24,	// 魅族 Test
	E_PaySystemType_360    		  = 25,	// 360
	E_PaySystemType_JinLi    	  = 26,	// 金立
	E_PaySystemType_CoolPad    	  = 27,	// 酷派
	E_PaySystemType_YouKu    	  = 28,	// 优酷 
    /// <summary>
    /// This member has no label comment of its own; only its value 29 places it between 28 and 30.
    /// </summary>
    E_PaySystemType_MZW    		  = 29,
    E_PaySystemType_Korea    	  = 30,	// 韩国 
    E_PaySystemType_BaoFeng    	  = 31, // 暴风魔镜
    E_PaySystemType_GooglePlay    = 32, // 谷歌国际
}

// 物品类型
public enum EItemBizType
{
    E_ItemBiz_ChallengeTicket, // 挑战门票
    E_ItemBiz_ShopGreatValue,  // 物超所值特权
    EItemBizType_GreatValue = E_ItemBiz_ShopGreatValue,
    E_ItemBiz_RoleShop,        // 钻石商店
    E_ItemBiz_CoinChange,      // 点券兑换
	E_ItemBiz_TreasureBoxShop, // 天降宝箱
	E_ItemBiz_PVPShop, // PVP商店
	E_ItemBiz_ShopGiftBag,	//礼包商店
	E_ItemBiz_GiftBag = E_ItemBiz_ShopGiftBag,
	E_ItemBiz_Shop,
}

// 物品等级
public enum EItemGrade
{
    /// <summary>
    /// Grades run 1 to 4 with Limit 5, so grade 0 is not a valid grade and a table sized by Limit
    /// has an unused slot 0.
    /// </summary>
    E_ItemGarde_C     = 1,
    E_ItemGarde_B     = 2,
    E_ItemGarde_A     = 3,
    E_ItemGarde_S     = 4,
    E_ItemGarde_Limit = 5,
}

// 物超所值物品类型
public enum EItemGreatValueType
{
    E_ItemBiz_Firearm,        // 军备系列
    E_ItemBiz_mercenary,      // 佣兵系列
    E_ItemBiz_CharacterImage, // 人物形象
    E_ItemBiz_Consumables,    // 消耗品系列
}

// 礼包类型
public enum EItemGiftBagTpye
{
    E_ItemBiz_AllType, // 全部
    E_ItemBiz_EquipMent, // 装备
    E_ItemBiz_Parts, // 零件
    E_ItemBiz_Experience, // 经验
    E_ItemBiz_Choiceness, // 精品
}

// 物品类别
public enum EItemClass
{
    /// <summary>
    /// These class values are fixed at 0 to 3 and are exchanged with the server, so reordering them
    /// changes their meaning.
    /// </summary>
    E_ItemClass_Coin     = 0,
    Item_Equip    = 1,
    wEquip = Item_Equip,
    E_ItemClass_Prop     = 2,
    E_ItemClass_EquipHole = 3, // 装备空位
}

public enum EJumpShop
{
	/// <summary>
	/// These tabs are numbered 0 to 3 by order, while the matching EJumpWindow members use 16 to
	/// 19, so converting between the two enums needs an offset of 16.
	/// </summary>
	EJump_ShopFirearmes,	//军备
	EJump_ShopMercenary,	//佣兵
	EJump_ShopImage,		// 形象
	EJump_ShopConsumables	//消耗品
}

//玩家个人信息 1级信息
public enum EPlayerInfoTag
{
    /// <summary>
    /// Each tag numbers one section of player data exchanged with the server; Limit (31) is one
    /// past the last section and can size arrays indexed by tag.
    /// </summary>
    E_PlayerInfoTag_Base        = 0,
    E_PlayerInfoTag_BaseEx      = 1, // 玩家基本信息 扩展
    E_PlayerInfoTag_Coin        = 2,
    E_PlayerInfoTag_Item        = 3,
    E_PlayerInfoTag_Equip       = 4,
    E_PlayerInfoTag_TagState    = 5,
    ePlayerInfo_EnterFuben    = 6,
    ePlayerInfo_UseItems    = 7,
    E_PlayerInfoTag_BizState    = 8,
    Counter     = 9, // 玩家所有数量计数信息
    CounterAV  = 10, // 玩家所有数量计数信息更新消息
    E_PlayerInfoTag_Quest       = 11, // 任务
    E_PlayerInfoTag_Achieve     = 12, // 成就
    Activity    = 13, // 所有活动
    E_PlayerInfoTag_ActivityTemp = 14,
    Signin      = 15, // 签到信息
    E_PlayerInfoTag_RFriend     = 16, // 好友列表
    E_PlayerInfoTag_RBeFriend   = 17, // 好友列表
    E_PlayerInfoTag_RApplyFriend= 18, // 申请好友列表
    E_PlayerInfoTag_RPushFriend = 19, // 推送好友列表
    E_PlayerInfoTag_Message     = 20, // 个人简短消息
    E_PlayerInfoTag_MailSys     = 21, // 玩家个人系统邮件信息
    E_PlayerInfoTag_MailPer     = 22, // 玩家普通邮件信息
    E_PlayerInfoTag_RankPowerEx = 23, // 觉醒扩展排行榜
    E_PlayerInfoTag_RankNoEnd   = 24, // 无尽模式排行榜
    E_PlayerInfoTag_RankArena   = 25, // 竞技场排行榜
    E_PlayerInfoTag_BizItem     = 26, // 商城物品
    E_PlayerInfoTag_HuntingInfo = 27, // 猎场信息
    E_PlayerInfoTag_Feedback    = 28, // 反馈信息
    E_PlayerInfoTag_Arena       = 29, // 淘汰赛信息
	E_PlayerInfoTag_EquipGroup  = 30, // 装备信息
    OpenBoxTimes = 31,
    NewbieGuide = 32,
    NewbieOutland = 33,
    ePlayerInfo_EnterFuben_GameLogic = 34,
    ePlayerInfo_EnterFuben_RefreshWeaponPiece = 35,
    /// <summary>
    /// A new section must take the value 36 and move Limit up by one, or arrays sized by Limit will
    /// be too small.
    /// </summary>
    E_PlayerInfoTag_Limit       = 36, // 限定
}

// 服务器返回状态码
public enum EErrorCode
{
    /// <summary>
    /// Codes are grouped by hundreds or tens per feature (1xx login, 2xx account and role, 3xx
    /// equipment, 4xx outland, 5xx airship, 7xx shop, 9xx friends, 1000 up for player data, tasks,
    /// mail and PvP), so new codes belong inside their feature's block.
    /// </summary>
    E_ECode_Succeed = 0,
    E_ECode_State_Err = 1, // 服务器状态异常
    E_ECode_Kicked = 2, // 数据已经被踢下线了
    E_ECode_NullPlayer = 3, // 空玩家

    // GS
    E_ECode_Login_Relogin   = 100, // 重新登陆了
    E_ECode_Login_StateLimit= 101, // 状态限制,需要 EST_Login状态，但是目前处于 Server下，不可接受GUID
    E_ECode_Login_HashErr   = 102, // 签名错误，校验不通过
    E_ECode_Login_Password  = 103, // 密码错误
    E_ECode_Login_Protocol  = 104, // 协议版本错误
    E_ECode_Login_Type      = 105, // 参数类型错误
    /// <summary>
    /// 106 and 107 are not defined, so a server reply carrying them has no named member here.
    /// </summary>
    E_ECode_Login_Full      = 108, // 游戏服务器已满，快去抢新服
    E_ECode_Login_Offline   = 109, // 游戏维护中
    E_ECode_Login_Block     = 110, // 账号被封
    E_ECode_Login_TimeOut   = 111, // 心跳超时
    E_ECode_Login_NoEnter   = 112, // 根服务器进入权限


    // 账户
    E_ECode_CreateAcc_SysLimit = 200, // 创建账号系统限制(ID 和 账户名 总数到达上限)
    E_ECode_CreateAcc_HaveSameOne = 201, // 已经有一个这个账号的档案了(名字被人抢先)

    // 角色
    E_ECode_CreateChar_SysLimit       = 220, // 创建角色系统限制
    E_ECode_CreateChar_HaveSameOne    = 221, // 已经有一个这个角色名字了
    E_ECode_CreateChar_ToMany         = 222, // 角色数量已经到上限
    E_ECode_SearchChar_NotExist       = 223, // 查找角色,角色不存在
    E_ECode_CreateTestAcc_TimesLimit  = 224, // 体验号创建限制超限
    E_ECode_SearchAccount_NotExist    = 225, // 查找账户,账户不存在

    // 装备功能错误码
    E_ECode_Equip_SysLimit     = 300, // 系统限制
    E_ECode_Equip_Null         = 301, // 物品不存在
    E_ECode_Equip_ErrHole      = 302, // 装备孔系统限制
    E_ECode_Equip_ErrGrade     = 303, // 强化阶级错误
    E_ECode_Equip_ErrStar      = 304, // 强化星级错误
    E_ECode_Equip_NoCoin       = 305, // 金币不够
    E_ECode_Equip_RoleLimit    = 306, // 玩家角色限制

    E_ECode_EquipMove_PosNull  = 310, // 位置错误

    E_ECode_EquipExpAdd_UpLimit = 320, // 升级经验系统限制
    E_ECode_EquipExpAdd_NotEnough = 321, // 升级经验不足
    E_ECode_EquipExpAdd_NoExpCard = 322, // 没有经验卡
    E_ECode_EquipExpAdd_GradeLimit = 323, // 等级限制，装备强化无法提升

    E_ECode_EquipStarUp_UpLimit = 330, // 升星系统限制
    E_ECode_EquipStarUp_NotEnough = 331, // 升星经验不足

    E_ECode_EquipStarAdd_NotUp  = 334, // 镶嵌星珠错误
    E_ECode_EquipStarAdd_UpLimit = 335, // 镶嵌升星系统限制
    E_ECode_EquipStarAdd_NotEnough = 336, // 镶嵌升星经验不足

    E_ECode_EquipHoleUp_UpLimit = 340, // 镶嵌槽系统限制
    E_ECode_EquipHoleUp_NotEnough = 341, // 镶嵌槽升星经验不足
    E_ECode_EquipHoleUp_UpToEquip = 342, // 镶嵌槽升级但升星没有满（达到装备最高星级上限）

    E_ECode_EquipDisass_LimitEquipPos = 350, // 炼化的装备不是背包里的任意装备

    // 外域错误码
    E_ECode_Outland_SysLimit   = 400, // 系统限制
    E_ECode_Outland_NoExist    = 401, // 外域不存在
    E_ECode_Outland_NoIng      = 402, // 没有正在进行中的外域
    E_ECode_Outland_LessCoin   = 403, // 花费金币不足
    E_ECode_Outland_MainNoTime = 404, // 主外域次数不足
    E_ECode_Outland_DeputyNoTime = 405, // 副外域次数不足

    E_ECode_OutlandOpen_Ing    = 410, // 已经有一个开启的
    E_ECode_OutlandOpen_Locked = 411, // 没有打通关所以不让进入
    E_ECode_OutlandOpen_DayMax = 412, // 开启外域的限制
    E_ECode_OutlandOpen_NoCid  = 413, // 开启外域没有cid

    E_ECode_OutlandRepa_DayMax = 420, // 每关修复次数限制

    E_ECode_OutlandBuff_NoExist = 430, // 主城buff到期

    E_ECode_OutlandRevi_Max    = 440, // 角色复活次数达到上限

    E_ECode_OutlandRecd_DayMax = 450,

    E_ECode_OutlandSGift_NoExist = 460, // 进去奖励没有
    E_ECode_OutlandSGift_Already = 461, // 已经领取过了

    E_ECode_OutlandArena_NoTime = 470,  // 竞技场次数不足
    E_ECode_OutlandArena_NoNum  = 471,  // 挑选的数量不足
    E_ECode_OutlandArena_Energy = 472,  // 体力不足
    E_ECode_OutlandArena_QCard = 473,  // 快速挑战卡不足

    // 飞艇协助
    E_ECode_AirShip_NoShip     = 500, // 不存在飞艇
    E_ECode_AirShip_NoOpen     = 501, // 没有启航

    E_ECode_AirShipOpen_NoVip     = 510, // 没有足够的vip等级去开启第几个
    E_ECode_AirShipOpen_MaxCount  = 511, // 开启达到上限
    E_ECode_AirShipOpen_Already   = 512, // 已经开启了，不让重新开启

    E_ECode_AirShipCoin_NoFinish  = 520, // 没有完成的飞艇不让领取

    E_ECode_AirShipAttack_RobTimeLess  = 530, // 已经被抢过了
    E_ECode_AirShipAttack_TimeOut      = 531, // 飞艇已经在任务中，不让再次抢劫

    E_ECode_AirShipFind_DayMax    = 540, // 每天赠送次数的上限
    E_ECode_AirShipFind_HaveFinish=541, // 已经完成

    E_ECode_AirShipMsg_Already   = 550, // 已经保护
    E_ECode_AirShipMsg_NotMe     = 551, // 保护中的飞艇不是你

    E_ECode_AirShipHelp_TimeOut  = 560, // 协助超时
    /// <summary>
    /// 561 is not defined; values in this block must match the server exactly, so gaps must not be
    /// filled by renumbering.
    /// </summary>
    E_ECode_AirShipHelp_NoRequest= 562, // 不存在飞艇的请求
    E_ECode_AirShipHelp_AlreadyArgee = 563, // 已经同意过了
    E_ECode_AirShipHelp_SameBody  = 564, // 同一个生产周期id

    E_ECode_AirShipHelp_AlreadyHave = 565, // 已经协助了
    E_ECode_AirShipHelp_ArgeeTimeOut = 566, // 同意协助已经失效了

    E_ECode_AirShipRevenge_NoOpen  = 570, // 没有可以报复的飞艇
    E_ECode_AirShipRevenge_Time    = 571, // 记录已经过期
    E_ECode_AirShipRevenge_Attack  = 572, // 报复搜索时候，发现飞艇不存在进攻中
    E_ECode_AirShipRevenge_Find    = 573, // 报复飞艇,搜到空飞艇
    E_ECode_AirShipRevenge_Already = 574, // 已经报复了
    E_ECode_AirShipRevenge_Finish  = 575, // 已经完成。

    // 商城
    E_ECode_ShopBuy_IndexNull  = 700, // 位置信息错误
    E_ECode_ShopBuy_LessCoin   = 701, // 金币不够，不能购买
    E_ECode_ShopBuy_LessMoney  = 702, // 元宝(点券)不够，不能购买
    E_ECode_ShopBuy_LessTicket   = 703, // 挑战券不足
    E_ECode_ShopBuy_LessPCard    = 704, // 卓越精华不足
    E_ECode_ShopBuy_LimitWek   = 705, // 购买数量达到上限 1
    E_ECode_ShopBuy_LimitDay   = 706, // 购买数量达到上限 2
    E_ECode_ShopBuy_LimitAll   = 707, // 购买数量达到上限 3
    E_ECode_ShopBuy_LimitVip   = 708, // VIP购买限制

    E_ECode_ShopSell_ItemNull  = 720, // 道具不存在
    E_ECode_ShopSell_LessNum   = 721, // 道具数量错误

    // 元宝相关
    E_ECode_BizMoneyBuy_Wait    = 730, // 等待服务器需要的数据
    E_ECode_BizMoneyBuy_BatsNull= 731, // 返回的参数错误 code_Submit_Response
    E_ECode_BizMoneyBuy_KeyNull = 732, // 返回Key 参数错误 code_Submit_Response
    E_ECode_BizMoneyBuy_Failed  = 733, // 提交失败,客户端中断或者通知Bats 最终交易失败
    /// <summary>
    /// The money buy codes jump from 734 to 741; 735 to 740 are taken by the rent equipment and
    /// equipment set codes below, so a range check from 730 to 741 would also catch those.
    /// </summary>
    E_ECode_BizMoneyBuy_TimeOut = 734,
    E_ECode_BizMoneyBuy_Used    = 741, // 订单被使用

    //物超所值服务器返回
    E_ECode_RentEquipCost_TypeError = 735, // 错误的租赁方式
    E_ECode_RentEquip_ItemNull = 736,  // 不存在该物品
    E_ECode_RentEquip_IndexNull = 737, // 不存在的背包格子
    E_ECode_RentEquip_TicketLess = 738, // 挑战券不足
    E_ECode_RentEquip_MoneyLess = 739, // 兑换券不足

    E_ECode_EquipGroup_PosError = 740, // 套装界面位置错误

    // 好友相关
    E_ECode_Friend_SysLimit    = 900, // 系统限制
    E_ECode_Friend_Null        = 901, // 好友 为空
    E_ECode_Friend_AddFull     = 902, // 申请列表 已满
    E_ECode_Friend_AddIsSame   = 903, // 已经在列表中
    E_ECode_Friend_AddIsSelf   = 904, // 不能添加自己
    E_ECode_Friend_AddNoBeList = 905, // 对方未加入你的请求列表
    E_ECode_Friend_BeAddFull   = 906, // 对方申请列表已满
    E_ECode_Friend_ApplyAddFull= 907, // 好友列表,已满
    E_ECode_Friend_NotInBeAdd  = 908, // 好友请求,没有该人的请求
    E_ECode_Friend_BeApplyFull = 909, // 对方被申请列表,已满

    E_ECode_FriendGiveEnergy_Gave = 910, // 已经赠送体力
    E_ECode_FriendGiveEnergy_NotFriend = 911, // 非好友
    E_ECode_FriendGiveEnergy_MaxNum = 912, // 达到领取上限
    E_ECode_FriendGetEnergy_MaxNum = 920, // 领取次数已经到上限了

    // 玩家信息
    E_ECode_PlayerUpdate_TagNull   = 1000, // 更新参数错误
    E_ECode_PlayerUpdate_InfoNull  = 1001, // 信息错误

    // 任务
    E_ECode_Task_NotExist = 1100, // 任务不存在
    E_ECode_Task_State    = 1101, // 任务状态错误

    E_ECode_ActivityReward_NotItem = 1110, // 奖励活动没有这样的奖励
    E_ECode_ActivityReward_Gained  = 1111, // 奖励活动 已经领取过了
    E_ECode_ActivityReward_Score   = 1112, // 奖励活动 分数不够不能领取

    // 邮件错误码
    E_ECode_Mail_SysLimit = 1200, // 系统限制
    E_ECode_Mail_NotExist = 1201, // 邮件不存在
    E_ECode_Mail_NoReward = 1202, // 没有奖励信息
    E_ECode_Mail_GotReward = 1203, // 已经领取

    // 反馈
    E_ECode_FeedBack_SysLimit  = 1220, // 系统限制
    E_ECode_FeedBack_HaveUnAns = 1221, // 还有问题没有回答

    // CDKey
    E_ECode_CDKey_SysLimit = 1230, // 系统限制
    E_ECode_CDKey_Old      = 1231, // 过期了
    E_ECode_CDKey_Time     = 1232, // 刚提交过还在CD中

    // 排行榜
    E_ECode_RankFlower_Limit = 1240,

    // 宝箱
    E_ECode_BoxOpen_NotExist  = 1300, // 宝箱状态错误,打开的时候宝箱必须的子状态(Sub)为0
    E_ECode_BoxGain_NotExist  = 1301, // 宝箱不存在

    // 签到
    E_ECode_Signin_SysLimit = 1310, // 系统限制
    E_ECode_Signin_Already  = 1311, // 签到重复
    E_ECode_Signin_MaxRep   = 1312, // 补签到达顶点
    E_ECode_Signin_NoRep    = 1313, // 没有可补签
    E_ECode_Signin_LessCoin = 1314, // 金币不够
    E_ECode_Signin_LessDay  = 1315, // 没有可补签的天数

    // 玩家体力
    E_ECode_EnergyBuy_SysLimit = 1330,  // 购买体力系统限制
    E_ECode_EnergyBuy_Index    = 1331,  // 错误的系统计数
    E_ECode_EnergyBuy_LessCoin = 1332,  // 金币不够
    E_ECode_EnergyBuy_DayMax   = 1333,  // 超过单日上限

    // 官网首充
    E_ECode_FirstChong_Got = 1340, // 首冲已经领取
    E_ECode_DayVipGift_SysLimit = 1350, // 系统限制

    // 淘汰赛错误码
    E_ECode_Arena_Wait           = 1400, // 等待之前的协议发送
    E_ECode_Arena_TimeOut = 1401, // 比赛时间超时

    // pvp服务器返回码
    E_ECode_Arena_RoomNotExist = 1402, // 房间不存在
    E_ECode_Arena_RoomBeginGame = 1403, // 房间已经开始游戏
    E_ECode_Arena_RoomStatusErr = 1404, // 房间状态不对
    E_ECode_Arena_RoomPlayerNotExist = 1405, // 房间玩家不存在
    E_ECode_Arena_RoomNotMatch = 1406, // 房间不匹配
    E_ECode_Arena_PvpPlayerNotExist = 1407, // pvp玩家不存在
    E_ECode_Arena_PvpRoomIsFull = 1408, // pvp房间已满
	E_ECode_Arena_PvpRoomMemberIsFull = 1409, // pvp房间成员已满
	E_ECode_Arena_PvpMemberNotReady = 1410, // pvp房间成员没准备
	E_ECode_Arena_PvpRoomWait = 1411, // pvp房间等待开始
	E_ECode_Arena_PvpRoomNook = 1412, // pvp房间房间
	E_ECode_Arena_NotRoomOwner = 1413, // 非房主
	E_ECode_Arena_TeamSideErr = 1414, // 队伍阵容非法
	/// <summary>
	/// Limit has the value 1415 and is itself a real PvP code for a blocked request, not an end
	/// marker; it must keep 1415 and any new code goes after it.
	/// </summary>
	E_ECode_Limit                = 1415, // pvp 非法请求被限制
};


public enum EJiLiIconType
{
    /// <summary>
    /// Values run from 0 to 45 without gaps so they can index an icon table directly; a new icon
    /// goes at the end to keep the existing indexes.
    /// </summary>
    E_JiLiIcon_Type_KnifeKill           = 0,    // 越狱刀杀
    E_JiLiIcon_Type_ThunderKill         = 1,    // 雷柱击杀
    E_JiLiIcon_Type_Headshot            = 2,    // 爆头不吉利
    E_JiLiIcon_Type_ThroughWall         = 3,    // 杀出天际
    E_JiLiIcon_Type_ThroughWallHeadshot = 4,    // 屌屌的
    E_JiLiIcon_Type_OneContinue         = 5,    // 与你不共戴天
    E_JiLiIcon_Type_TwoContinue         = 6,    // 撕你的breath
    E_JiLiIcon_Type_ThreeContinue       = 7,    // 收不住了
    E_JiLiIcon_Type_FourContinue        = 8,    // 浪起来
    E_JiLiIcon_Type_FiveContinue        = 9,    // 更浪了满天星
    E_JiLiIcon_Type_SixContinue         = 10,    // 它还能满星
    E_JiLiIcon_Type_SevenContinue       = 11,    // 秀她一脸
    E_JiLiIcon_Type_EightContinue       = 12,    // 弃我去者不留名
    E_JiLiIcon_Type_NineContinue        = 13,    // 怼到家了
    E_JiLiIcon_Type_TenContinue         = 14,    // 怼疼了
    E_JiLiIcon_Type_TenKill             = 15,    // 互啄小朋友
    E_JiLiIcon_Type_TwentyKill          = 16,    // 这是要上天啊
    E_JiLiIcon_Type_ThirtyKill          = 17,    // 手氧……
    E_JiLiIcon_Type_FortyKill           = 18,    // 想死的人最可怕
    E_JiLiIcon_Type_FiftyKill           = 19,    // 怼到跪舔
    E_JiLiIcon_Type_HundredKill         = 20,    // 血洗帝都
    E_JiLiIcon_Type_FiveHundredKill     = 21,    // 进击的菊苣
    E_JiLiIcon_Type_OneThousandKill     = 22,    // 人在江湖漂
    E_JiLiIcon_Type_Revanche            = 23,    // 你丫找死
    E_JiLiIcon_Type_FirstBlood          = 24,
    E_JiLiIcon_Type_RoleBeVirus         = 25,    // 牛奶~！!寄生虫
    E_JiLiIcon_Type_KillHero            = 26,    // 大杀四方
    E_JiLiIcon_Type_KillBoss            = 27,
    /// <summary>
    /// The damage icons 100 to 900 sit at consecutive values 28 to 36, so the icon for N hundred
    /// damage is 27 + N; for example 300 damage gives 30.
    /// </summary>
    E_JiLiIcon_Type_100Damage           = 28,    // 100Dmg
    E_JiLiIcon_Type_200Damage           = 29,    // 200Dmg
    E_JiLiIcon_Type_300Damage           = 30,    // 300Dmg
    E_JiLiIcon_Type_400Damage           = 31,    // 400Dmg
    E_JiLiIcon_Type_500Damage           = 32,    // 500Dmg
    E_JiLiIcon_Type_600Damage           = 33,    // 600Dmg
    E_JiLiIcon_Type_700Damage           = 34,    // 700Dmg
    E_JiLiIcon_Type_800Damage           = 35,    // 800Dmg
    E_JiLiIcon_Type_900Damage           = 36,    // 900Dmg
    E_JiLiIcon_Type_BodyKill            = 37,    // 杀人
    E_JiLiIcon_Type_CriticalHit         = 38,    // 暴击
    E_JiLiIcon_Type_PveHeadshot         = 39,    // 爆头
    E_JiLiIcon_Type_KillMecha           = 40,    // 机甲击杀
    E_JiLiIcon_Type_BreakMecha          = 41,    // 机甲破坏
    E_JiLiIcon_Type_KnifeHeadshot       = 42,    // 隔山打牛
    E_JiLiIcon_Type_PveThroughWallHead  = 43,    // HeadOutWall 
    E_JiLiIcon_Type_LastKill            = 44,
    E_JiLiIcon_Type_MechaRightWeapon    = 45,    // 机甲右边武器

};

//难度
public enum EMainMapDifficultType
{
    E_MainMapDifficultTyp_Normal = 0, // 普通难度
    E_MainMapDifficultTyp_Elite,		//强大难度
    E_MainMapDifficultTyp_Hard,		//困难难度
    E_MainMapDifficultTyp_Limit,
};

//pvp游戏模式
public enum EPVPGameMode
{
	/// <summary>
	/// Null is -1 so the modes after it start at 0 and Limit counts the real modes; for PvP that is
	/// 17, for PvE 4.
	/// </summary>
	E_PVPGameMode_Null = -1,     				// 空
	E_PVPGameMode_TeamWar,						// 团队战
	E_PVPGameMode_Personal,						// 个人战
	E_PVPGameMode_SquibWar,						// 爆破战
	E_PVPGameMode_DestroyWar,					// 歼灭战
	E_PVPGameMode_SnatchFlagWar,				// 夺旗战
	E_PVPGameMode_MechWar,						// 机甲战
    E_PVPGameMode_TankWar,						// 战车战
    E_PVPGameMode_TankPersonalWar,				// 个人战车战
    E_PVPGameMode_TankSiegeWar,					// 攻城战车战
    E_PVPGameMode_MechFaceWar,					// 面对面机甲战
    E_PVPGameMode_MechSiegeWar,					// 攻城机甲战
    E_PVPGameMode_DotaUpgradeWar,				// 升级战
    E_PVPGameMode_TowerProtectWar,				// 保塔战
    E_PVPGameMode_BiochemicalWar,				// 生化战
    E_PVPGameMode_KnifeWar,						// 近战刀械战
    E_PVPGameMode_BombWar,						// 炸弹战
    E_PVPGameMode_SnipeWar,						// 竞技狙战
    E_PVPGameMode_PistolWar,					// 手枪狙战
	E_PVPGameMode_Limit,
};

//pve游戏模式
public enum EPVEGameMode
{
	/// <summary>
	/// As with the PvP modes, Null (-1) falls outside 0 to Limit-1 and must not be used as an array
	/// index.
	/// </summary>
	E_PVEGameMode_Null = -1,     // 空
	E_PVEGameMode_PassBarrier,	// 闯关战
	E_PVEGameMode_Survival,		// 生存战
	E_PVEGameMode_Defence,		// 防守战
	E_PVEGameMode_Tram,			// 轨道战
	E_PVEGameMode_Limit,
};

// 猎场默认类型
public enum EHuntingType
{
    E_HuntingType_Default = 0,
    E_HuntingType_Easy,
    E_HuntingType_Normal,
    E_HuntingType_Diff,
    E_HuntingType_Limit,
};

// 猎场关卡
public enum EHuntingPass
{
    /// <summary>
    /// Passes are numbered from 0 with Boss at 2 and Limit at 3, the number of passes.
    /// </summary>
    E_HuntingPass_1 = 0, // 第一关
    E_HuntingPass_2,     // 第二关
    E_HuntingPass_Boss,  // boss
    E_HuntingPass_Limit,
};

// 猎场退出原因
public enum EHuntingExitRes
{
    E_HuntingExitRes_GiveUp = 0, // 放弃
    ReindeerBossKillSucceed,       // 过关
    UserExit,       // 退出
}

// 佣兵属性
public enum EMercenarySkillType
{
    // 输出
    E_MST_Damage_WMain01    = 0, // 第1枪械装备后额外输出比例
    E_MST_Damage_WMain02    = 1, // 第2枪械装备后额外输出比例
    E_MST_Damage_WMain03    = 2, // 第3枪械装备后额外输出比例
    E_MST_Damage_WDeputy02  = 3, // 副武器输出提高（20%）
    E_MST_Damage_Limit      = 4,

    // 属性
    E_MST_Property_AddDamage = 10, // 额外攻击力
    E_MST_Property_AddArmor  = 11, // 额外护甲
    E_MST_Property_AddCritical = 12, // 额外暴击
    E_MST_Property_AddHeal     = 13, // 额外生命值
    E_MST_Property_Limit       = 14,
}

// 反馈类型
public enum EFeedBackType
{
    /// <summary>
    /// Types start at 1, so 0 is not a valid feedback type and Limit (6) is one past the last.
    /// </summary>
    E_FeedBackType_Pay     = 1, // 支付问题  充值
    E_FeedBackType_Bug     = 2, // 游戏BUG
    E_FeedBackType_Complain= 3, // 投诉举报
    E_FeedBackType_Advise  = 4, // 建议意见
    E_FeedBackType_Quest   = 5, // 提出问题
    E_FeedBackType_Limit,
}

// 好友状态
public enum EFriendStatus
{
    /// <summary>
    /// Delete is 0, so a status left at its default value reads as deleted.
    /// </summary>
    E_FriendStatus_Delete = 0,
    E_FriendStatus_Apply  = 1, // 申请状态
    E_FriendStatus_Be     = 2, // 被添加状态
    E_FriendStatus_Agree  = 3, // 同意状态
}

// 图鉴
public enum EIllustrationsType
{
    E_IllustrationsType_MainWeapon      = 0,
    E_IllustrationsType_SecondaryWeapon = 1,
    E_IllustrationsType_Knife           = 2,
    E_IllustrationsType_Armor           = 3,
};

// 模式解锁引导
public enum EModeUnlockGuide
{
    EChallenge_Easy = 0, // 挑战简单模式
    EChallenge_Normal,
    EChallenge_Hard,
    EHunt_Easy,
    EHunt_Normal,
    EHunt_Hard,
	EPvp,
    ELimit
};
public enum EOpenChooseEquipWinType
{
    E_OpenChooseEquipWinType_Normal = 0, // 活动专属以外统一逻辑
    E_OpenChooseEquipWinType_Act, // 活动专属
    E_OpenChooseEquipWinType_Custom,
};
public enum EJumpWindow
{
    EJump_MainMap = 0, // 跳转主线副本
    EJump_EndlessFB = 1,
	EJump_EquipEnhance = 2,
	EJump_BossFB = 3,
	EJump_Rob = 4,
	EJump_MercenaryEnhance = 5,
	EJump_BuyEnergy = 6,
	EJump_ChouJiang = 7,
    EJump_NOWhere = 8,
    EJump_PK = 9,
    EJump_Charge = 10,
    EJump_Friend = 11,
    EJump_Rank = 12,
    EJump_CoinExchange = 13,
    EJump_Shop		   = 14,		// 跳转商店
	/// <summary>
	/// 15 is not used, so the shop tab jumps start at 16; the numbers are fixed and must not shift.
	/// </summary>
	EJump_ShopEElite = 16, //跳转商店-火器
	EJump_ShopECoin = 17, // 跳转商店-雇佣兵
	EJump_ShopECrystal = 18,//跳转商店- 立绘
	EJump_ShopECash = 19, //跳转商店- 消耗品
    EJump_ShopEGiftBag = 20,
    EJump_PvpArena = 21 // pvp淘汰赛
}

public enum EKillType
{
    /// <summary>
    /// Normal is 0 and every other member is its own bit, so flags combine with OR and are tested
    /// with AND; for example Headshot | ThroughWall gives 3. Normal carries no bit and means no
    /// flag is set.
    /// </summary>
    E_Kill_Type_Normal = 0x00000000, // 普通
    E_Kill_Type_Headshot = 0x00000001, // 爆头
    E_Kill_Type_ThroughWall = 0x00000002, // 穿墙
    /// <summary>
    /// This marks the death as a parasite death and can be set together with the other kill flags.
    /// </summary>
    E_Kill_Type_Virus = 0x00000004,   // 寄生虫死亡标志位
    E_Kill_Type_Crush = 0x00000008,   // 踩踏
    /// <summary>
    /// The two ZhuJing flags separate a kill during the marked frame of the mech right arm
    /// animation (0x10) from one after it (0x20); both are single bits.
    /// </summary>
    E_Kill_Type_OpenZhuJing1 = 0x00000010, // 机甲右臂武器动画中一个帧中
    E_Kill_Type_OpenZhuJing2 = 0x00000020, // 机甲右臂武器动画中一个帧后
}

public enum EOper
{
    /// <summary>
    /// Normal is 0, the default, and means no insert, delete or update is pending.
    /// </summary>
    E_Oper_Normal = 0,
    E_Oper_Insert = 1,
    E_Oper_Delete = 2,
    E_Oper_Update = 3,
}
