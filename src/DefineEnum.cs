/// <summary>
/// Defines the integer enums shared by protocol and gameplay code: account and channel ids, air
/// ship states, equipment, weapon and pet slots, camps, currencies, chat kinds, platforms and
/// analytics actions. Most count up from an explicit start, so inserting a member mid-list
/// renumbers every later member and changes what any stored or transmitted number means. Many
/// members are aliases that share a value with an earlier name, and an implicit member after an
/// alias counts on from that alias. Several enums end with a Limit, Max or End member one past the
/// last real entry. ECharState has no access modifier, so it is internal to its assembly.
/// </summary>
public enum EAccountSystemType : int
{
    /// <summary>
    /// Account kinds run 0 to 31 in declaration order. The numbers differ from EChannelType for the
    /// same name: Kuaiyong is 1 here but 2 there, so mapping between the two must go by name, not
    /// by number.
    /// </summary>
    E_AccountSystemType_Self = 0,
    E_AccountSystemType_Kuaiyong,
    E_AccountSystemType_WeiPhone,
    E_AccountSystemType_PP,
    E_AccountSystemType_Xiaomi,
    E_AccountSystemType_UC,
    E_AccountSystemType_Baidu91IOS,
    E_AccountSystemType_BaiduDuoku,
    E_AccountSystemType_TongBuTui,
    E_AccountSystemType_iTools,
    E_AccountSystemType_Anzhi,
    E_AccountSystemType_WanDouJia, // 豌豆荚
    E_AccountSystemType_HaiMa, // 海马玩
    E_AccountSystemType_ALY, // 苹果版本的形意（注：形意SDK的channlid是99）
    E_AccountSystemType_Lenovo, // 联想
    E_AccountSystemType_Momo_Appstore, // 论坛IOS版本
    E_AccountSystemType_Momo_Android, // 论坛安卓webview版本
    E_AccountSystemType_Momo_JB, // 论坛兼容性数据
    E_AccountSystemType_Tencent_Android_QQ,
    E_AccountSystemType_Tencent_Android_WX,
    E_AccountSystemType_BuBuGao,
    E_AccountSystemType_HuaWei,
    E_AccountSystemType_Oppo,
    E_AccountSystemType_4399,
    E_AccountSystemType_37Meizu,
    E_AccountSystemType_360,
    E_AccountSystemType_JinLi,
    E_AccountSystemType_CoolPad,
    E_AccountSystemType_YouKu,
    E_AccountSystemType_MZW,
    E_AccountSystemType_BaoFeng,	//!< 暴风
    E_AccountSystemType_Facebook,  //!< facebook
};

public enum EAirShipState : int
{
    /// <summary>
    /// Close is 0, the default of an unset enum field; Start through Finish follow as 1 to 6.
    /// </summary>
    E_AirShipState_Close = 0,
    E_AirShipState_Start,      // 飞船可以使用
    E_AirShipState_Lock,       // 飞船未准备好
    E_AirShipState_Lock2,      // 飞船未准备好II
    E_AirShipState_Lock3,      // 飞船未准备好III
    E_AirShipState_Sleep,      // 飞船需要等一下下
    E_AirShipState_Finish,     // 飞船完成
}

public enum EAirShipType : int
{
    /// <summary>
    /// Null is 0. The four free, four coin and four money kinds run 1-4, 5-8 and 9-12, and Limit is
    /// 13.
    /// </summary>
    E_AirShipType_Null = 0,   // 无飞船
    E_AirShipType_Free01,     // 免费飞船
    E_AirShipType_Free02,
    E_AirShipType_Free03,
    E_AirShipType_Free04,
    E_AirShipType_Coin01,     // 金币飞船
    E_AirShipType_Coin02,
    E_AirShipType_Coin03,
    E_AirShipType_Coin04,
    E_AirShipType_Money01,    // 钻石飞船
    E_AirShipType_Money02,
    E_AirShipType_Money03,
    E_AirShipType_Money04,
    E_AirShipType_Limit,
};

public enum EBizItemType : int
{
    // 硬通货
    E_BizItem_Money = 1,
    E_BizItem_MonthCard = 2,
};

public enum EBodyDressComponentPos : int
{
    /// <summary>
    /// Helmet through Boots carry the same numbers, 1 to 5, as in EBodyEquipPos, where Max is 6.
    /// This enum adds Mod at 6 and moves Max to 7, so a cast between the two is exact only for 1 to
    /// 5.
    /// </summary>
    E_BodyDressComponentPos_Null = 0,
    E_BodyDressComponentPos_Helmet = 1,
    E_BodyDressComponentPos_Armor = 2,
    E_BodyDressComponentPos_Gloves = 3,
    E_BodyDressComponentPos_Trousers = 4,
    E_BodyDressComponentPos_Boots = 5,
    E_BodyDressComponentPos_Mod = 6,
    E_BodyDressComponentPos_Max = 7,
}

public enum EBodyDressPos : int
{
    E_BodyDressPos_Null = 0,
    E_BodyDressPos_Blue = 1,
    E_BodyDressPos_Red = 2,

    /// <summary>
    /// Max is 3, one past Red.
    /// </summary>
    E_BodyDressPos_Max = 3,
}

public enum EBodyEquipPos : int
{
    E_BodyEquipPos_Null = 0,
    E_BodyEquipPos_Helmet = 1,
    E_BodyEquipPos_Armor = 2,
    E_BodyEquipPos_Gloves = 3,
    E_BodyEquipPos_Trousers = 4,
    E_BodyEquipPos_Boots = 5,

    E_BodyEquipPos_Max = 6,
};

public enum EBodyWeaponPos : int
{
    /// <summary>
    /// Slots form three groups of six: 1-6, 11-16 and 21-26. Each group is the first one plus a
    /// multiple of 10, the value of Solt; for example Knife03 = 3 + 2 * 10 = 23. Values 7-9 and
    /// 17-20 have no name, and Max is 30, above every slot.
    /// </summary>
    E_BodyWeaponPos_Null = 0,
    E_BodyWeaponPos_Solt = 10,

    E_BodyWeaponPos_MainWeapon01 = 1,
    E_BodyWeaponPos_SubWeapon01 = 2,
    E_BodyWeaponPos_Knife01 = 3,
    E_BodyWeaponPos_Bomb01 = 4,
    E_BodyWeaponPos_Bomb02 = 5,
    E_BodyWeaponPos_Bomb03 = 6,

    E_BodyWeaponPos_MainWeapon02 = 11,
    E_BodyWeaponPos_SubWeapon02 = 12,
    E_BodyWeaponPos_Knife02 = 13,
    E_BodyWeaponPos_Bomb11 = 14,
    E_BodyWeaponPos_Bomb12 = 15,
    E_BodyWeaponPos_Bomb13 = 16,

    E_BodyWeaponPos_MainWeapon03 = 21,
    E_BodyWeaponPos_SubWeapon03 = 22,
    E_BodyWeaponPos_Knife03 = 23,
    E_BodyWeaponPos_Bomb21 = 24,
    E_BodyWeaponPos_Bomb22 = 25,
    E_BodyWeaponPos_Bomb23 = 26,

    E_BodyWeaponPos_Max = 30,
};

public enum EBoomFamily : int
{
    /// <summary>
    /// Grenade through RPG are 0-5; SMELEE, SPUNCH, SPURPOSE and SFITNESS continue at 6-9.
    /// </summary>
    E_BoomFamily_Grenade = 0,    // 普通手雷
    E_BoomFamily_Mine,           // 地雷
    E_BoomFamily_Cannon,         // 危险的炮弹
    E_BoomFamily_Mad,            // 无限炮
    E_BoomFamily_AddHp,          // AddHp
    E_BoomFamily_RPG,            // 爆炸弹
    SMELEE,
    SPUNCH,
    SPURPOSE,
    SFITNESS,
};

public enum EBounsFamily : int
{
    /// <summary>
    /// Bonus kinds run 0 to 11 in declaration order.
    /// </summary>
    E_BonusFamily_AddPlayerGunDmgFactor = 0,
    E_BonusFamily_AddPlayerPropDmgFactor,
    E_BonusFamily_AddPlayerArmorFactor,
    E_BonusFamily_AddPlayerCricalHitFactor,
    E_BonusFamily_AddMercenaryGunDmgFactor,
    E_BonusFamily_AddMercenaryArmorFactor,
    E_BonusFamily_AddMercenaryCricalHitFactor,
    E_BonusFamily_AddExpFactor,
    E_BonusFamily_AddGameCoinFactor,
    E_BonusFamily_AddScoreFactor,
    E_BonusFamily_Destroy,
    E_BonusFamily_Assist,
};

public enum EBoxFamily : int
{
    E_BoxFamily_CoinBox = 0,    // 金币宝箱
    E_BoxFamily_MoneyBox,       // 宝石宝箱
    E_BoxFamily_LogicBox,       // 逻辑宝箱
};

public enum EBuyType : int
{
    E_BuyType_Null = 0,
    E_BuyType_HallShop,
    E_BuyType_InGame,
    EBT_Single,
}

public enum ECampIndex : int
{
    /// <summary>
    /// The invalid value ECI_None is -1, so that ECI_Team1 becomes 0 and the sixteen camps can index
    /// a 16-entry array directly.
    /// </summary>
    ECI_None = -1,
    ECI_Team1,   // 红方
    /// <summary>
    /// Player is a second name for 0, not a new member. When several names share a value,
    /// Enum.ToString may print any of them, so code should compare values, not names.
    /// </summary>
    Player = ECI_Team1,
    NPC,   // 蓝方
    /// <summary>
    /// Monster shares 1 with NPC; Neutral continues at 2.
    /// </summary>
    Monster = NPC,
    Neutral,
    Wild,
    /// <summary>
    /// CampIndex_D is 4, so each E_CampIndex_NN from 05 onward equals its own suffix.
    /// </summary>
    CampIndex_D,
    E_CampIndex_05,
    E_CampIndex_06,
    E_CampIndex_07,
    E_CampIndex_08,
    E_CampIndex_09,
    E_CampIndex_10,
    E_CampIndex_11,
    E_CampIndex_12,
    E_CampIndex_13,
    E_CampIndex_14,
    E_CampIndex_15,
};

public enum EChannelRegion : int
{
    E_ChannelRegion_CN = 0,
    E_ChannelRegion_EN,
    E_ChannelRegion_KR,
};

public enum EChannelType : int
{
    /// <summary>
    /// Channel numbers are set by hand, not counted. Gaps are left at 6, 20-25, 33 and 42-98, and
    /// HaiMa (29) is declared before ALY (28); only the values matter.
    /// </summary>
    E_ChannelType_DevTest = 0,
    E_ChannelType_DevTestEN = 1,
    E_ChannelType_Kuaiyong = 2,              // 快用网
    E_ChannelType_WeiPhone = 3,           // 微手机
    E_ChannelType_PP = 4,                    // PP助手
    E_ChannelType_Baidu91IOS = 5,         // 百度91IOS
    E_ChannelType_MiPhone = 7,            // 小米手机
	E_ChannelType_UC = 8,                    // UC
    E_ChannelType_iTools = 9,                // iTools
    E_ChannelType_TongBuTui = 10,            // 同步推
    E_ChannelType_BaiduDuoKu = 11,           // 百度多酷
	E_ChannelType_Tencent = 12,           // 腾讯
    E_ChannelType_WanDouJia = 13,        // 豌豆荚
    E_ChannelType_AnZhi = 14,                // 安智
	E_ChannelType_Oppo = 15,                 // Oppo

    E_ChannelType_BuBuGao = 16,       // 步步高
    E_ChannelType_Lenovo = 17,        // 联想
    E_ChannelType_HuaWei = 18,     // 华为
    E_ChannelType_YouKu = 19,     // 优酷
    E_ChannelType_MZW = 26,   // 拇指玩
    E_ChannelType_360 = 27,   // 360
    E_ChannelType_HaiMa = 29,   // 海马玩
    E_ChannelType_ALY = 28,                  // 阿里游戏
    E_ChannelType_Momo_Android = 30,  // 论坛安卓webview
    E_ChannelType_Momo_JB = 31,  // 论坛安卓兼容
    E_ChannelType_Momo_Appstore = 32,  // 论坛IOS

    E_ChannelType_CoolPad = 34,  // coolpad
    E_ChannelType_4399 = 35,
	E_ChannelType_37Meizu = 36, //魅族
    E_ChannelType_JinLi = 37,   // 金立
    E_ChannelType_Naver = 38,   // 韩国NE
    E_ChannelType_GooglePlay = 39,

	E_ChannelType_BaoFeng = 40,   // 暴风

    E_ChannelType_ShineZone = 41,   // 形意日本

    E_ChannelType_Appstore_aly = 99,                  // 形意IOS
    E_ChannelType_XiaoCong = 100,

    E_ChannelType_AppStore = 101,
    E_ChannelType_AppStoreEn = 102,
};

enum ECharState : int
{
    E_CharState_Normal = 0,
    E_CharState_Block,  // 封停
}

public enum EChatType : int
{
    EChatType_World = 1,      //世界
    /// <summary>
    /// Because this alias is 1, the next member, CHAT_TYPE_TEAM, is 2, and the list ends with
    /// CHAT_TYPE_SPEAKER at 9.
    /// </summary>
    CHAT_TYPE_WORLD = EChatType_World,
    CHAT_TYPE_TEAM,            //战队
    E_ChatType_Person,          //个人
    EChatType_Game,       //综合
    EChatType_Group,	         //房间
    EChatType_Lead,
    EChatType_AirshipAssistance,
    CHAT_TYPE_GUILD,
    CHAT_TYPE_SPEAKER,
}

public enum EClient2AuthType : int
{
    E_Client2AuthType_Login = 0,
    E_Client2AuthType_CreateAccount,
    E_Client2AuthType_TestAccount,
    E_Client2AuthType_FormalAccount,
};

public enum EClientPlatform : int // 客户端平台
{
    /// <summary>
    /// Begin (-1) and End (9) bracket the real platforms 0 to 8. A loop from Begin + 1 up to but
    /// excluding End visits each platform once.
    /// </summary>
    E_ClientPlatform_Begin = -1,
    E_ClientPlatform_Win32 = 0,
    E_ClientPlatform_IOS,
    E_ClientPlatform_Android,
    E_ClientPlatform_Android_ATC,
    E_ClientPlatform_Android_DXT,
    E_ClientPlatform_Android_ETC,
    E_ClientPlatform_Android_ETC2,
    E_ClientPlatform_Android_PVRTC,
    E_ClientPlatform_WP8,
    E_ClientPlatform_End,
}

public enum EClientSystem : int
{
    E_ClientSystem_Android = 0,
    E_ClientSystem_IOS,
    E_ClientSystem_IOS_Jailbreak,
    E_ClientSystem_Limit,
};

public enum ECoinFamily : int
{
    E_CoinFamily_Real = 0,   // 钻石/宝石
    Diamond = E_CoinFamily_Real,
    E_CoinFamily_Money,      // 硬币/金币
    CashMoney = E_CoinFamily_Money,
    Gold = E_CoinFamily_Money,
    ECF_Gold = E_CoinFamily_Money,
    ECF_GoldCoin = E_CoinFamily_Money,
    /// <summary>
    /// Comes out as 2 because it follows ECF_GoldCoin, which is 1. After Exp at 3, Ticket is 4,
    /// Energy 5, PCard 6, QCard 7, RCard 8 and Power 9.
    /// </summary>
    E_CoinFamily_Coin,       // 币/游戏币
    GameMoney = E_CoinFamily_Coin,
    E_CoinFamily_Exp,        // 经验

    E_CoinFamily_Ticket,     // 代币券
    ActiveMoney = E_CoinFamily_Ticket,
    ECF_Ticket = E_CoinFamily_Ticket,
    E_CoinFamily_Energy,     // 能量
    E_CoinFamily_PCard,      // 猎人阵券
    PcardCoin = E_CoinFamily_PCard,

    E_CoinFamily_QCard,      // 竞技场代币卷
    ArenaCoin = E_CoinFamily_QCard,

    E_CoinFamily_RCard,      // 猎人点卷

	E_CoinFamily_Power,      // 战力

    /// <summary>
    /// Limit is 10, yet HonorCoin (11) and QIXIACOIN (12) come after it, so a loop that stops at
    /// Limit never reaches those two.
    /// </summary>
    E_CoinFamily_Limit,      // 限制
    HonorCoin,
    QIXIACOIN,
};

//DEVIDE EnlargeCoin动效枚举排序
public enum ECoinOrder : int
{
    E_CoinOrder_Real = 0,  // 真实数字
    E_CoinOrder_Percent,   // 百分比
    E_CoinOrder_Effect,    // 点控制
};

public enum EDataActType : int
{
    /// <summary>
    /// Action codes run 0 to 24 in declaration order, with Error last at 24.
    /// </summary>
    EDataActType_ActivateAndregister = 0,	//!< 激活和注册
    EDataActType_ActGuide,                  //!< 完成新手引导
    EDataActType_ActLogin,					//!< 登陆
    EDataActType_ActLogout,					//!< 登出
    EDataActType_ActLevelUp,				//!< 升级
    EDataActType_ActPower,					//!< 提升战力
    EDataActType_ActMoneyAndCoin,
    EDataActType_ActBuyVip,					//!< 玩家购买Vip
    EDataActType_ActVipLevelUp,				//!< Vip等级提升
    EDataActType_ActCostMoney,				//!< 玩家消费金额
    EDataActType_ActBuyShop,				//!< 活动打折商品
    EDataActType_ActSignCommon,				//!< 每日登陆签到领取常规奖励
    EDataActType_ActSignGift,				//!< 每日登陆签到领取额外奖励
    EDataActType_ActSignAll,				//!< 每日登陆签到领取全部奖励
    EDataActType_ActBuySign,				//!< 每日登陆签到补签
    EDataActType_OutlandOpen,				//!< 关卡开启
    EDataActType_OutlandExit,				//!< 关卡退出
    EDataActType_OutlandAward,				//!< 关卡退出奖励领取
    EDataActType_ActPK,				//!< 追击
    EDataActType_ActPKExit,				//!< 追击中退出
    EDataActType_ActPKSettle,				//!< 追击结算
    EDataActType_ActOutlandQuick,			//!< 快速结算
    EDataActType_ActHuntingAward,			//!< 猎人奖励
    EDataActType_ActHuntingExit,			//!< 猎人退出
    EDataActType_Error,						//!< 非法
}

public enum EDayShopType : int
{
    /// <summary>
    /// PCard, Ticket and Money are 0-2; EDS_BizDaily continues at 3.
    /// </summary>
    E_DayShopType_PCard = 0,      // 猎人阵券
    E_DayShopType_Ticket,         // 代币券
    E_DayShopType_Money,           // 宝石
    EDS_BizDaily,
};

public enum EENPCFamily : int
{
    E_ENPCFamily_01 = 0,	//  玩家频道刷新：随机刷新看守者

    E_ENPCFamily_02 = 1,	//	看守者刷新间隔：3分钟刷新一次
    E_ENPCFamily_03 = 2,	//	ENPC存在的时间：1分钟消失

	E_ENPCFamily_04 = 3,	//  玩家频道刷新：随机刷新雇佣兵
	E_ENPCFamily_05 = 4,	//	雇佣兵刷新间隔：3分钟刷新一次
};

//装备经验加成
public enum EEquipExpFamily : int
{
    /// <summary>
    /// Values run 0 to 5, with E_EquipExp_ExpLimit at 6. The item numbers in the comments equal
    /// 101301 plus the value, for example 2 + 101301 = 101303.
    /// </summary>
    ExpCard01 = 0,    // 小型的EXP石头为101301
    ExpCard02,    // 中型的EXP石头为101302
    E_EquipExp_Big,       // 大型的EXP石头为101303

	E_EquipExp_LittleMercenary,    // 小型雇佣兵EXP 101304
	E_EquipExp_MediumMercenary,    // 中型雇佣兵EXP 101305
	E_EquipExp_BigMercenary,       // 大型雇佣兵EXP 101306

    E_EquipExp_ExpLimit,
};

public enum EEquipHole : int
{
    /// <summary>
    /// Holes 01-06 are 0-5, and Limit is 6, the same as ConstData.MAX_COUNT_OF_EQUIPHOLE.
    /// </summary>
    E_EquipHole_01 = 0,
    E_EquipHole_02,
    E_EquipHole_03,
    E_EquipHole_04,
    E_EquipHole_05,
    E_EquipHole_06,    //武器上的插槽数量

    E_EquipHole_Limit,
}

//武器上的插槽加成性能
public enum EEquipHoleEffect : int
{
    /// <summary>
    /// Effects run 0 to 18, and None is 19, after the last effect. default(EEquipHoleEffect) is
    /// therefore Damage, not None.
    /// </summary>
    E_EquipHoleEffect_Damage = 0,        // 伤害
    E_EquipHoleEffect_ShotSpeed,         // 射速
    E_EquipHoleEffect_Accuracy,          // 准度
    E_EquipHoleEffect_Critical,          // 爆头/降低弱点伤害
    E_EquipHoleEffect_Penetration,       // 穿刺
    E_EquipHoleEffect_Clip,              // 弹匣
    E_EquipHoleEffect_ClipPackage,       // 备弹
    E_EquipHoleEffect_ClipRecovery,      // 弹药回收
    E_EquipHoleEffect_SlashingSpeed,     // 攻击速度（近战）
    E_EquipHoleEffect_SlashingDistance,  // 攻击距离（近战）
    E_EquipHoleEffect_SlashingRange,     // 攻击范围（近战）
    E_EquipHoleEffect_LoseCtrl,          // 击飞几率（近战）
    E_EquipHoleEffect_Life,              // 生命上限
    E_EquipHoleEffect_Armor,             // 生命护甲
    E_EquipHoleEffect_Exemption,         // 落地闪避（降低落地伤害，百分比）
    E_EquipHoleEffect_ChangeClipSpeed,   // 换弹速度（百分比）
    E_EquipHoleEffect_MoveSpeed,         // 移动速度（百分比）
    E_EquipHoleEffect_ItemEnhance,       // 道具强化（百分比）
    E_EquipHoleEffect_ItemColdDown,      // 道具冷却（百分比）
    None,
};

//装备替换顺序的枚举，根据此值来判断 
public enum EEquipOrder : int
{
    belongMelee = 0,
    E_EquipOrder_WMain02,
    E_EquipOrder_WMain03,
    belongFitness,
    E_EquipOrder_WDeputy02,
    E_EquipOrder_WDeputy03,
    E_EquipOrder_WCombat,
    EEquip_Armor,

    /// <summary>
    /// Head is 8. EEO_Head and EQUIP_ORDER_SPIRIT_HEAD are other names for 8, so Frame is 9 and Pet
    /// is 10.
    /// </summary>
    E_EquipOrder_Head,
    EEO_Head = E_EquipOrder_Head,
    EQUIP_ORDER_SPIRIT_HEAD = E_EquipOrder_Head,
    E_EquipOrder_Frame,
    EQUIP_ORDER_SPIRIT_BORDER = E_EquipOrder_Frame,
    E_EquipOrder_Pet,
    E_EquipOrder_ENPC,
    E_EquipOrder_Image,
    EQUIP_ORDER_XIANGQING = E_EquipOrder_Image,

    E_EquipOrder_HelmetAttack,      //进攻头盔
    E_EquipOrder_HelmetDef,         //防守头盔

    E_EquipOrder_CuirassAttack,     //进攻战甲
    E_EquipOrder_CuirassDef,        //防守战甲

    E_EquipOrder_WeaponGrenade, //火箭筒类道具

    EquipOrderSecondaryWeapon,
    /// <summary>
    /// Set to 18 + 2 = 20, which leaves 19 unnamed; the members after it count on to
    /// E_EquipOrder_Limit at 28.
    /// </summary>
    EEquip_Weapon = EquipOrderSecondaryWeapon + 2,
    EEquip_Belt,
    EEquip_Boastplate,
    EEquip_Shoe,
    EEquip_Helmet,
    EEquip_Ware,
    EEquip_Chest,
    EEquip_Ammo,
    E_EquipOrder_Limit,// 装备最大数目
}

//装备使用的pos，与服务器端interface的枚举值对应
public enum EEquipPos : int
{
    Equip_Unknow = 0,
    EEP_WEAPON = 1,
    EquipPosPrimaryWeapon = EEP_WEAPON,
    EQUIP_POS_WEAPON = EEP_WEAPON,
    Type_Weapon = EEP_WEAPON,
    EEquipMainWeapon1 = EEP_WEAPON,
    /// <summary>
    /// Comes out as 2 because it follows EEquipMainWeapon1, which is 1. The weapon position has
    /// five names for 1, and this one three names for 2.
    /// </summary>
    EEP_DEPUTY_WEAPON,
    EquipPosSecondaryWeapon = EEP_DEPUTY_WEAPON,
    EEquipSubWeapon1 = EEP_DEPUTY_WEAPON,
    EquipPosTertiaryWeapon,
    EquipPosArmour,
    E_EquipPos_Head,
    E_EquipPos_Frame,
    EEP_IMAGE,
    Avatar = EEP_IMAGE,
    EEquipPos_Cap,          //头盔
    EEquipPos_Shape,         //战甲
    ItemInfo1Id,         //角色使用的装备位置变量
    ItemInfo2Id,
    ItemInfo3Id,
    E_EquipPos_Bomb_01PVP,      //PVP使用的装备位置变量
    E_EquipPos_Bomb_02PVP,
    E_EquipPos_Bomb_03PVP,
    /// <summary>
    /// Each pet takes three values in a row: base, main weapon, then armor. PetPos1 covers 16-18,
    /// PetPos2 19-21 and PetPos3 22-24, and E_EquipPos_Limit lands at 25.
    /// </summary>
    PetPos1,
    E_EquipPos_Pet01WMain,
    E_EquipPos_Pet01Armor,
    PetPos2,
    E_EquipPos_Pet02WMain,
    E_EquipPos_Pet02Armor,
    PetPos3,
    E_EquipPos_Pet03WMain,
    E_EquipPos_Pet03Armor,
    E_EquipPos_Limit,

    /// <summary>
    /// Jumps to 50, past Limit (25), leaving 26-49 and 51-53 unnamed. E_EquipPos_End is 58, and the
    /// members after it keep counting up to mBadge02 at 73, so they lie above both End and Limit.
    /// </summary>
    E_EquipPos_Reborn = 50,//重生槽枚举
    E_EquipPos_Effect_01 = 54,
    E_EquipPos_Effect_02 = 55,
    E_EquipPos_Effect_03 = 56,
    E_EquipPos_MapType_Act = 57,
    E_EquipPos_End,
    EEP_RIGHTHAND,
    EEP_MECHA,
    EEquipPos_Ornament_1,
    EEquipMainWeapon2,
    EEquipSubWeapon2,
    EEquipSubWeapon3,
    mbackup01,
    mMainTool01,
    mMainArming01,
    mMainTool02,
    mMainArming02,
    mAssistant01,
    mBadge01,
    mAssistant02,
    mBadge02,
}

//装备星级的枚举
public enum EEquipStar : int
{
    E_EquipStar_Piece = 0,
    E_EquipStar_2p0,
    /// <summary>
    /// EES1 shares 1 with E_EquipStar_2p0, so 3p0 counts on to 2 and E_EquipStar_Limit ends at 9.
    /// </summary>
    EES1 = E_EquipStar_2p0,
    E_EquipStar_3p0,
    E_EquipStar_4p0,
    E_EquipStar_4p1,
    E_EquipStar_4p2,
    E_EquipStar_5p0,
    E_EquipStar_5p1,
    E_EquipStar_5p2,

    E_EquipStar_Limit,// 星级最大数目
}
