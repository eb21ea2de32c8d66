/// <summary>
/// Server-side player state tag numbers. The gaps between tags keep room for neighbouring slots, so
/// existing values must not be renumbered.
/// </summary>
public enum EPlayerStateTag : int
{
	//// 属性 default 1-----------------------------
	E_PlayerStateTag_NewbieGuide = 1 ,     // 新手指导  --数组索引--
	E_PlayerStateTag_AWPGuide = 2 ,     // AWP指导
    E_PlayerStateTag_Prop_Pos01 = 3,    // 道具栏1
    E_PlayerStateTag_Prop_Pos02 = 4,    // 道具栏2
    E_PlayerStateTag_Prop_Pos03 = 5,    // 道具栏3
    E_PlayerStateTag_ModeUnlockGuide = 6,// 解锁指导

    /// <summary>
    /// Server tags start here at 1000, which equals E_PlayerStateTag_ServerMin.
    /// </summary>
    E_PlayerStateTag_Block	= 1000,			// 封禁	ZrBlockType 没到结束时间 --数组索引--
	E_PlayerStateTag_MonthCard = 1011,	    // 长期月卡 
	E_PlayerStateTag_CoinTime1 = 1013,		// 每日补给  Stop而非结束 --数组索引--
	E_PlayerStateTag_SigninLin = 1021,		// 连续签到 --数组索引--
	E_PlayerStateTag_SigninMth = 1023,		// 每月签到 --数组索引--
	E_PlayerStateTag_SigninSum = 1025,		// 累计签到 --数组索引--
	E_PlayerStateTag_OutSGiftMain = 1031,	// 大师普通无尽开奖状态  --数组索引--
	E_PlayerStateTag_OutSGiftELite = 1033,	// 大师精英无尽开奖状态  --数组索引--
	E_PlayerStateTag_EquipGroupBagPos = 1035,	// 装备组状态

	//// 属性 default 2001-----------------------
	E_PlayerStateTag_DayQPoint = 2001,          // 日常任务Q点已通知 Stop而非结束 --数组索引--
    E_PlayerStateTag_DayShopTicket = 2011,     // 每日商店 （摇奖券）柜台服务次数---计数器（减法）
    E_PlayerStateTag_DayShopPCard = 2013,     // 每日商店 （增幅卡）柜台服务次数---计数器（减法）
    E_PlayerStateTag_DayShopItem = 2015,     // 每日商店 （道具包）柜台服务次数---计数器（减法） --数组索引--
    E_PlayerStateTag_DayEnergyBuy = 2023,		// 每日购买体力次数-计数器（减法）
	E_PlayerStateTag_DayVipGift = 2025,         // 每日VIP礼包 --数组索引--
	E_PlayerStateTag_DayShopRep = 2027,		// 每日商店刷新次数---计数器（减法）
	E_PlayerStateTag_ArenaReset = 2029,		    // 每日重置 Stop而非结束   ConstVIP::Index_Arena_Reset --数组索引--
	E_PlayerStateTag_DayHunting = 2031,		// 每日开始宝藏探测的时间 Stop而非结束  -时间戳(起始时间)--
	E_PlayerStateTag_DayFlower = 2033,		// 每日赠送鲜花总数 CD
	E_PlayerStateTag_DayBizRep = 2035,		// 每日商店刷新次数---计数器（减法）

	//// 属性 无尽 8001-----------------------
	E_PlayerStateTag_NoEndMax = 8001,       // 无尽每日血量阀值 -数组索引--
	E_PlayerStateTag_OutMaxMain = 8002,     // 无尽最高玩家等级普通 --数组索引--
	E_PlayerStateTag_OutMaxElite = 8004,    // 无尽最高玩家等级精英 --数组索引--
	E_PlayerStateTag_NoEndWeek = 8009,		// 无尽周榜的重置时间 Stop而非结束-时间戳(起始时间)--
    E_PlayerStateTag_OutUnlockAll = 8010,	// 无尽全部解锁
	
	//// 属性 监控 10001-----------------------
	E_PlayerStateTag_RankFlower = 10001,		// 上次赠送排行榜鲜花的时间(当天没有赠送的清0)--数组索引--

	//// 属性 rats 11000-----------------------
	E_PlayerStateTag_DayEnergy = 11000,		// 当天使用与体力相关(加体力 消耗体力的cd) 主要用于扫荡 计数器（减法）len(ConstDirty::DayEnergy)
	E_PlayerStateTag_DayRankFlower = 11002,	// 排行中获得鲜花的数量（资源获得）
	E_PlayerStateTag_Config = 11010,	// 配置

	// 排行榜区间
	E_PlayerStateTag_DayRankGrade = 11020,
	E_PlayerStateTag_DayRankValue = 11022,	// 排行数值
	E_PlayerStateTag_DayPCard = 11024,	// 每日使用增幅卡的数量
	E_PlayerStateTag_DayWinNum = 11026,	// 每日胜利数量（荐友默认属性）
	/// <summary>
	/// Limit equals ServerMax and RatsMax (11027), so a new tag above DayWinNum has to move all
	/// three.
	/// </summary>
	E_PlayerStateTag_Limit = 11027,

	/// <summary>
	/// The range bounds overlap each other and share values with real tags, e.g. ServerMin equals
	/// Block (1000). C# allows duplicate enum values, but a switch or a reverse lookup by value can
	/// hit the wrong name.
	/// </summary>
	E_PlayerStateTag_ServerMin = 1000,
	E_PlayerStateTag_ServerMax = 11027,
	E_PlayerStateTag_DbeeMin = 0,
	E_PlayerStateTag_DbeeMax = 9999,
	E_PlayerStateTag_RatsMin = 8000,
	E_PlayerStateTag_RatsMax = 11027,
};

/// <summary>
/// Values 0..4 are implicit, and Limit (5) is the count, so new tags go before Limit.
/// </summary>
public enum EPlayerSyncTag {
	E_PlayerSyncTag_Level,
	E_PlayerSyncTag_Vip,
	E_PlayerSyncTag_NoEnd,
	E_PlayerSyncTag_Equip,
	E_PlayerSyncTag_TagState,
    E_PlayerSyncTag_Limit,
};

/// <summary>
/// Values 0..5 are implicit, and Limit is the count of update kinds.
/// </summary>
public enum EPlayerUpdateTag
{
	E_PlayerUpdateTag_ItemUse,
	E_PlayerUpdateTag_TagState,
	E_PlayerUpdateTag_AShipMsg,
	E_PlayerUpdateTag_MoodMsg,
	E_PlayerUpdateTag_RankMsg,
	E_PlayerUpdateTag_Config,
	E_PlayerUpdateTag_Limit,
};
