/*
 * Turns TextType ids into display text through the Static_Text CSV table. LoadString reads one
 * column of the row whose index is the enum's integer value, localizes it, and turns each '|' into
 * a newline. On any exception it falls back to id.ToString(). LoadKey returns that same cell
 * unlocalized and unchanged. LoadHowManyTimes appends one of four suffix lookups to a count,
 * chosen by remainder tests on ConstantTable values. The other members are fixed localization
 * keys, a sprite pattern and a currency enum tied to ECoinFamily.
 */
using System;
using Gameplay;

/// <summary>
/// All members are static; each text lookup loads Static_Text through CSVTableBundle on every call,
/// and this class caches nothing.
/// </summary>
public static class StaticText
{
	/// <summary>
	/// Each value is the row index that LoadString and LoadKey use in Static_Text, so changing a
	/// number changes which row a member reads; the member name is also the text returned when a
	/// lookup throws.
	/// </summary>
	public enum TextType
	{
		/// <summary>
		/// Numbering starts at 1, so default(TextType) is 0, which names no member; its ToString,
		/// and so its fallback text, is "0".
		/// </summary>
		ETT_VERIFY = 1,
		ETT_CANCEL = 2,
		PurchaseAction_Purchase = 3,
		BUY_ITEM = 4,
		AIRSHIPPORT = 5,
		ALREADYFRIEND = 6,
		ATTACKTIP = 7,
		ErrorCommFail = 8,
		RECONNECT_INFO_MSG = 9,
		AccoutGuestLastLogOn = 10,
		AccoutNoneLastLogOn = 11,
		AirshipHelpRequest = 12,
		BEATTACKTIP = 13,
		DEATTACKTIP = 14,
		DEBEATTACKTIP = 15,
		ENERGY_CANNOT = 16,
		ENERGY_SUCCESS = 17,
		EPercentSign = 18,
		EQUIP_ENHANCE_DIDNOT_SELECT = 19,
		EQUIP_ENHANCE_LACK_LEVEL = 20,
		EQUIP_ENHANCE_LOKING = 21,
		EQUIP_ENHANCE_MANLEVEL = 22,
		ESCORT_FOLLOW = 23,
		ESCORT_START_MOVE = 24,
		EndlessUi = 25,
		FOOD = 26,
		GIFT_BAG_NO_BUY_COUNT = 27,
		HintMessage = 28,
		LackGoldComfirm = 29,
		LOAD_SHIELD_WARNING = 30,
		LOAD_SHIELD_WARNING_LOST = 31,
		MM_DD_HH_MM = 32,
		MessageMSG_DeleteMessage = 33,
		OILPOT = 34,
		PartType_Equip_Belt = 35,
		PartType_Equip_Clothes = 36,
		PartType_Equip_Glove = 37,
		PartType_Equip_Helm = 38,
		FIND_OBJECTS_START = 39,
		FIND_OBJECTS_REMAIN = 40,
		FIND_OBJECTS_LAST = 41,
		ESCORT_MEET_NPC = 42,
		ESCORT_PROTECT_NPC = 43,
		ESCORT_TOO_FAR = 44,
		PartType_Equip_Weapon = 45,
		STOCK_FUEL = 46,
		PartType_Gem_Blue = 47,
		DELIVERY_TARGET = 48,
		FIND_NEXT_TARGET = 49,
		Start = 50,
		COMPLETE_TASK = 51,
		GOTO_AREA = 52,
		PartType_Gem_Green = 53,
		RETURN_CARRIAGE = 54,
		PartType_Gem_Purple = 55,
		PICK_UP_FUEL = 56,
		PartType_Gem_Red = 57,
		PartType_Gem_Yellow = 58,
		DELIVERY_TRAINNING_TARGET = 59,
		PICK_UP_CARRIAGE_TRAINNING = 60,
		PurchaseAction_Unavailable = 61,
		RAREEARTH = 62,
		REFUEL_WARNING = 63,
		REFUEL_WARNING_LOST = 64,
		REPORTTIP = 65,
		RMBShopTypeWord = 66,
		TRAINING_REFUEL = 67,
		TRAINING_REFUEL_LOST = 68,
		TextType_EndlessTargetBegin = 69,
		TextType_EndlessTargetComplete = 70,
		/// <summary>
		/// TextType_invalid is an ordinary row id here; neither lookup method treats it specially.
		/// </summary>
		TextType_invalid = 71,
		USEOTHERCOIN1 = 72,
		USEOTHERCOIN2 = 73,
		USEOTHERCOIN3 = 74,
		V1520_CHAT_SYSTEM_INFO = 75,
		V1552_CHAT_CENTER = 76,
		V1553_CHAT_WORLD_NAME = 77,
		GiveEnergyLimit = 78,
		V1569_CHAT_UNION_NAME = 79,
		V1585_CHAT_TEAM_BTNNAME = 80,
		V1616_CHAT_TO_PLAYER = 81,
		V4554_TEXT_EXPEDITION_HELP_BUTTON_LABEL = 82,
		V781_LAU_MZ_WQ = 83,
		V786_LAU_M_KJ = 84,
		V791_LAU_MZ_JJ = 85,
		V796_LAU_MZ_HS = 86,
		ENERGY_FULL = 87,
		V806_LAU_MRSD = 88,
		V811_LAU_MRSD = 89,
		V816_LAU_MRSD = 90,
		V821_LAU_MR_SHOP_SURE = 91,
		WAIT_A_MINUTE = 92,
		WL_PELRITIA_JUMP_TIPS_ISLAND_LOCK = 93,
		WL_PELRITIA_JUMP_TIPS_MAP_LOCK = 94,
		WL_PELRITIA_JUMP_TIPS_NOEND_LOCK = 95,
		WL_PELRITIA_JUMP_TIPS_WEEKLYACT_LOCK = 96,
		coinIsOverMax = 97,
		get_helpCoin_limt = 98,
		mail_ask_for_help = 99,
		mail_help_others = 100,
		mail_send_energy = 101,
		notification_of_accepting_another_person_sent_mine = 102,
		passRoundNum = 103,
		send_energy_success = 104,
		thisFriendHave50Energy = 105,
		ST_WeaponSimplify_Armor = 106,
		ST_WeaponSimplify_Knife = 107,
		ST_WeaponSimplify_Pet = 108,
		ST_ConfirmQuit = 109,
		ST_TryMuchTimes = 110,
		ST_CDKeyIsInvalid = 111,
		ST_CDKeyIsExpired = 112,
		ST_CDKeyIsUsed = 113,
		ST_CDKeyCannotUse = 114,
		ST_PleaseInputCdk = 115,
		ST_CDKExchangeSuccess = 116,
		ST_ZoneFull = 117,
		ST_ZoneMainTain = 118,
		ST_ZoneIsNew = 119,
		ST_ZoneIsOffline = 120,
		ErrorMemoryNotEnough = 121,
		ST_FirstCharge = 122,
		ST_VipPrivileage = 123,
		DeleteMailConfirm = 124,
		ST_Leave24HourTitle = 125,
		ST_Leave24HourContent = 126,
		ST_CharBlocked = 127,
		ST_MonthCardNotUseup = 128,
		ST_LoadingWin_DataTransfer = 129,
		ST_Downloading = 130,
		ST_Installing = 131,
		ST_DownloadComplete = 132,
		ST_DownloadNotify = 133,
		ST_DownloadFail = 134,
		ST_SDCardSpaceNotEnough = 135,
		ST_EquippedSuccess = 136,
		ST_AirShipOpening = 137,
		ST_GiveMsgToFriend = 138,
		ST_GiveEnergyMsg = 139,
		ST_DefenseFail = 140,
		ST_DefenseSuccess = 141,
		ST_AttackSuccess = 142,
		ST_AttackFail = 143,
		ST_BuyAttackTimes = 144,
		ST_AttackSuccessText = 145,
		ST_AttackMessageNotValid = 146,
		ST_AttackMessageSuccess = 147,
		ST_AttackMaxTimes = 148,
		ST_MessageMaxLength = 149,
		ST_QQNotInstall = 150,
		ST_WXNotInstall = 151,
		ST_EnergyTipTitle = 152,
		ST_EnergyTipContent = 153,
		ST_FreeExpTipTitle = 154,
		ST_FreeExpTipContent = 155,
		ST_RobTipTitle = 156,
		ST_RobTipContent = 157,
		ST_RobNotTimesSearch = 158,
		ST_HelpBackCoinNoend = 159,
		ST_HelpBackCoinBoss = 160,
		ST_GetHelpBackCoinSuccess = 161,
		ST_GetHelpBackCoinFailed = 162,
		LackFeatsComfirm = 163,
		ST_CoinShort = 164,
		BUY_ITEM_MESSAGEBOX = 165,
		ST_MoneyCount = 166,
		ST_CoinCount = 167,
		ST_TicketCount = 168,
		ST_DayBuyNotTimes = 169,
		ChatSayTo = 170,
		ST_SaidToMe = 171,
		ST_MsgCantBeNull = 172,
		ST_ReceiverNameCantBeNull = 173,
		ST_NotFindNeedWeapon = 174,
		ST_DayCurMapEnterNumEnd = 175,
		ST_EnergyShort = 176,
		ST_SignInNoChanceToFixSign = 177,
		ST_SignInCantOverToday = 178,
		ST_OutlandResetSuccess = 179,
		ST_OutlandUnlockGroup = 180,
		ST_SureRefreshPcardShop = 181,
		ST_SureRefreshTicketShop = 182,
		ST_RefreshDayShopSuccess = 183,
		ST_LvlUpExpIsEnough = 184,
		ST_DoNotHaveExpCard = 185,
		ST_StarUpPiecesNotEnough = 186,
		EQUIP_ENHANCE_LACK_MAT = 187,
		ST_WeaponLevelCantHigherThanPlayer = 188,
		ST_PleaseSelectEXPCard = 189,
		ST_ChangeMoodMsgSuccess = 190,
		ST_InputChangeMood = 191,
		ST_DoNotHaveSupportChance = 192,
		ST_AirshipRequestHelpSuccess = 193,
		ST_AirshipHelAgreeSuccess = 194,
		ST_CantGetSignInBonus = 195,
		ST_MercenarySetSuccess = 196,
		ST_CantGetGift = 197,
		ST_MoodMaxCount = 198,
		ST_WPText_WMain01 = 199,
		ST_WPText_WMain02 = 200,
		ST_WPText_WMain03 = 201,
		ST_WPText_WDeputy01 = 202,
		ST_WPText_WDeputy02 = 203,
		ST_WPText_WDeputy03 = 204,
		ST_WPText_WCombat = 205,
		ST_WPText_Armor = 206,
		ST_NeedWeaponNotMatch = 207,
		ST_ConfirmResetArenaChallengeChance = 208,
		ST_MapStarShort = 209,
		ST_InviteheHelpDefence = 210,
		ST_PlayerNameNoExist = 211,
		ST_DefenceInviteSuccess = 212,
		ST_DefenceInviteTimeOut = 213,
		ST_DefenceInviteOtherDone = 214,
		ST_ChatSendCount = 215,
		ST_ChatSend = 216,
		ST_MessageSuccessfully = 217,
		ArenaData_DayAgo = 218,
		ArenaData_HourAgo = 219,
		ArenaData_MinuteAgo = 220,
		ArenaData_SecondAgo = 221,
		ST_HeadIconProperty1 = 222,
		ST_HeadIconProperty2 = 223,
		ST_HeadIconProperty3 = 224,
		ST_HeadIconProperty4 = 225,
		ST_HeadIconProperty5 = 226,
		ST_HeadIconProperty6 = 227,
		ST_HeadIconProperty7 = 228,
		ST_HeadIconProperty8 = 229,
		ST_GetAllMailReward = 230,
		ST_NoChatToSelf = 231,
		ST_NotOnZheList = 232,
		ST_RobCoin = 233,
		ST_RobExp = 234,
		ST_RobUniversalFragments = 235,
		ST_RobFeatValue = 236,
		ST_EndlessOutlandToContinue = 237,
		ST_SelectMapAttack = 238,
		ST_SelectMapQuickFinish = 239,
		ST_ChaperName01 = 240,
		ST_ChaperName02 = 241,
		ST_ChaperName03 = 242,
		ST_ChaperName04 = 243,
		ST_ChaperName05 = 244,
		ST_ChaperName06 = 245,
		ST_ChaperName07 = 246,
		ST_ChaperName08 = 247,
		ST_Chaper01 = 248,
		ST_Chaper02 = 249,
		ST_Chaper03 = 250,
		ST_Chaper04 = 251,
		ST_Chaper05 = 252,
		ST_Chaper06 = 253,
		ST_Chaper07 = 254,
		ST_Chaper08 = 255,
		ST_Difficulty01 = 256,
		ST_Difficulty02 = 257,
		ST_HeadIconBuy = 258,
		ST_ChaperNotUnlock = 259,
		ST_ChaperNotUnlock_Level = 260,
		ST_ChaperNotUnlock_Star = 261,
		ST_HeadIconSuccess = 262,
		ST_EquipedHeadIcon = 263,
		ST_VipCanSweepManyTimes = 264,
		ST_SweepTimesMoreLimit = 265,
		ST_ItemSeatsNotEnough = 266,
		ST_SeniorMineVIPDemand = 267,
		ST_HeadBackSuccess = 268,
		ST_EquipedHeadBack = 269,
		ST_StarBoxCannotOpen = 270,
		ST_GoToHelpDefence = 271,
		ST_ResetOutland_ConfirmReset = 272,
		ST_ResetOutland_MoneyNotEnough = 273,
		ST_ResetOutland_BuyVIP = 274,
		ST_ResetOutland_CountLimit = 275,
		ST_RobAttackNeedVipLevel = 276,
		ST_OutlandEnterLimit_BuyVIP = 277,
		ST_OutlandEnterLimit_CountLimit = 278,
		ST_DayShopItemSureBuy = 279,
		ST_ShopFeatValue = 280,
		ST_ShopUniversalFragments = 281,
		ST_VIPLeveLNotEnoughDayShopRefresh = 282,
		ST_GetEquipSucced = 283,
		ST_NotarizeChaiJie = 284,
		ST_SucceedChaiJie = 285,
		ST_ActivityClear = 286,
		ST_DefaultMood = 287,
		ST_DontChaiJie = 288,
		ST_ModeLocked = 289,
		ST_VipAddExploit = 290,
		/// <summary>
		/// No member has 291; the values jump from 290 to 292, and a cast of 291 would still be
		/// looked up as row 291.
		/// </summary>
		ST_QuickFinshTimes = 292,
		ST_GetEnergyFullFailed = 293,
		ST_LevelLocked = 294,
		ST_SignInGetEnergy = 295,
		ST_AlreadyMaxMercenary = 296,
		ST_StarUpNeedLevelUpTo = 297,
		ST_StarUpAddLevelIsMax = 298,
		ST_DotPlay = 299,
		ST_CantQuickLevelUp = 300,
		ST_NoHaveTrumpet = 301,
		ST_PCCardNotEnough = 302,
		ST_IsOutlandFinish = 303,
		ST_ConfirmChangeEquip = 304,
		ST_PIECEFAIL = 305,
		ST_MercenaryLock = 306,
		ST_EquipTimeOver = 307,
		ST_WPText_Head = 308,
		ST_WPText_Frame = 309,
		ST_WPText_ENPC = 310,
		ST_WPText_Image = 311,
		ST_CantChangeWeapon = 312,
		ST_SelfSearch = 313,
		ST_PetStateIsNull = 314,
		ST_NoWarBand = 315,
		ST_FriendLimit = 316,
		ST_MStarUpNeedLevelUpTo = 317,
		ST_ExploitValueShort = 318,
		ST_ApplyFriends = 319,
		ST_NoApplyFriends = 320,
		ST_ApplyFriendsScuess = 321,
		ST_DelApplyFriendScuess = 322,
		BindSuccess = 323,
		ST_TrialAccount = 324,
		ST_HuntAbort = 325,
		ST_WeaponPiece = 326,
		ST_EquipNotLvlUp = 327,
		/// <summary>
		/// Day to Second are Static_Text row ids, separate from the PlayerUI_Day-style constants
		/// below, which are passed around as raw keys.
		/// </summary>
		Day = 328,
		Hour = 329,
		Minute = 330,
		Second = 331,
		ST_MercenaryIsAchieveMaxLevel = 332,
		ST_SureRefreshMoneyShop = 333,
		ST_Free = 334,
		ST_Private = 335,
		ST_Common = 336,
		ST_Room = 337,
		ChatMe = 338,
		ST_SweepTicketNotEnough = 339,
		ST_MapUnLock = 340,
		ST_LevelClear = 341,
		ST_WeaponLevelStarLimit = 342,
		ST_SureRefreshFree = 343,
		ST_PVP_RoomNotEnough = 344,
		ST_PartsIsMaxLevel = 345,
		ST_SureResetFree = 346,
		ST_MercenaryPartsIsMaxLevel = 347,
		ST_HeroPartsIsMaxLevel = 348,
		ST_PVPAccusePlayer = 349,
		ST_PVPRoomIsFull = 350,
		ST_PVPMatchTimeout = 351,
		ST_PVPReMatch = 352,
		ST_PVPGiveUpMatch = 353,
		ST_ItemIsAchieveMaxLevel2 = 354,
		ST_IDNotExist = 355,
		ST_PVPRandomMap = 356,
		ST_PleaseChangePistol = 357,
		ST_PleaseChangeSnipe = 358,
		ST_PleaseChangeKnife = 359,
		CannotReceiveEnergy = 360,
		ST_NotEnoughMoney = 361,
		ST_PVPSearchInvalidInput = 362,
		ST_PCardCount = 363,
		GiveEnergySuccess = 364,
		ST_HaveSentEnergy = 365,
		LackPcardComfirm = 366,
		ST_NoClickFlowerForSelf = 367,
		ST_Continue = 368,
		ST_SignPakage = 369,
		ST_Challenge = 370,
		ST_ChallengeStage = 371,
		ST_HuntCount = 372,
		ST_HuntCountToday = 373,
		ST_ChangetoPiece1 = 374,
		ST_ChangetoPiece2 = 375,
		ST_qiandao_SignCount = 376,
		ST_qiandao_SignRest = 377,
		ST_ValueToCeil = 378,
		ST_NeedClearLastPoint = 379,
		ST_HeadBuySuccess = 380,
		ST_RestFreeCount = 381,
		ST_InRequestList = 382,
		ST_Dropliststage = 383,
		ST_1st = 384,
		ST_2nd = 385,
		ST_3rd = 386,
		ST_4th = 387,
		ST_TrialAccountDisclaimer = 388,
		ST_PVPSearchInputTip = 389,
		ST_SDKLoginName = 390,
		ST_SDKAccountName = 391
	}

	/// <summary>
	/// Award and cost currencies, by their coin family.
	/// </summary>
	public enum CommonAward
	{
		/// <summary>
		/// Each member's value equals its ECoinFamily member, so casting between the two enums
		/// keeps the currency: Gold is Money, Coin is Coin and Feats is Ticket.
		/// </summary>
		AwardType_Gold = ECoinFamily.E_CoinFamily_Money,
		AwardType_Coin = ECoinFamily.E_CoinFamily_Coin,
		AwardType_Feats = ECoinFamily.E_CoinFamily_Ticket
	}

	/// <summary>
	/// Localization keys of the time units; each key is the constant's own name.
	/// </summary>
	public const string PlayerUI_Day = "PlayerUI_Day";
	public const string PlayerUI_Hour = "PlayerUI_Hour";
	public const string PlayerUI_Minute = "PlayerUI_Minute";

	/// <summary>
	/// Sprite name of a star level; {0} is the level.
	/// </summary>
	public const string IconEquipStar = "PowerUp/star_{0}";

	/// <summary>
	/// Localized count texts of the equipment box; each key is the member's own name.
	/// </summary>
	public static string Equip_EquipTen { get { return Localization.Get("Equip_EquipTen"); } }
	/// <summary>
	/// Like Equip_EquipTen, this getter calls Localization.Get on each read; no value is stored.
	/// </summary>
	public static string Equip_EquipFif { get { return Localization.Get("Equip_EquipFif"); } }

	/// <summary>
	/// Appends one of four suffix lookups to the count's digits. Three tests run in order, and the
	/// first that holds picks the text. Each test compares count modulo one ConstantTable value
	/// with another, and it also requires count modulo a second divisor not to equal a fourth
	/// value. If no test holds, the last lookup is used. The % operator keeps the sign of count, so
	/// a negative count gives negative or zero remainders.
	/// </summary>
	public static string LoadHowManyTimes(int count)
	{
		// The != half lets a second remainder veto a match found by the first half, sending such
		// counts on to later tests or the default.
		if (count % ConstantTable.ayn(91224) == ConstantTable.ayn(91228) && count % ConstantTable.ayn(91232) != ConstantTable.ayn(91236))
		{
			// The suffix row id is a cast ConstantTable value rather than a named member, so its
			// text is whatever Static_Text row that number indexes.
			return count.ToString() + LoadString((TextType)ConstantTable.ayn(91240));
		}
		if (count % ConstantTable.ayn(91244) == ConstantTable.ayn(91248) && count % ConstantTable.ayn(91252) != ConstantTable.ayn(91256))
		{
			return count.ToString() + LoadString((TextType)ConstantTable.ayn(91260));
		}
		if (count % ConstantTable.ayn(91264) == ConstantTable.ayn(91268) && count % ConstantTable.ayn(91272) != ConstantTable.ayn(91276))
		{
			return count.ToString() + LoadString((TextType)ConstantTable.ayn(91280));
		}
		// Reached when all three tests fail, including every count the != checks excluded.
		return count.ToString() + LoadString((TextType)ConstantTable.ayn(91284));
	}

	/// <summary>
	/// Resolves id in three steps: take row (int)id of Static_Text, read the column named by
	/// StringTable.ays(16696), then pass that cell to Localization.Get. Both the table path and the
	/// fallback path go through the newline replacement.
	/// </summary>
	public static string LoadString(TextType id)
	{
		string result = string.Empty;
		// Loaded outside the try, so a failure to load the table itself is not caught here and
		// reaches the caller.
		CSVTable cSVTable = CSVTableBundle.Load("Static_Text");
		try
		{
			// Any exception from the row index, the column lookup or Localization.Get lands in the
			// catch below.
			result = Localization.Get(cSVTable[(int)id][StringTable.ays(16696)]);
		}
		catch (Exception ex)
		{
			// Logs the id and the full exception to the Unity console, then shows id.ToString():
			// the member name, or the digits for a number that names no member.
			UnityEngine.Debug.LogError("LoadString id:" + id.ToString() + "  exception:" + ex.ToString());
			result = id.ToString();
		}
		// Runs on both paths: e.g. a cell text "Line one|Line two" becomes two lines; a fallback
		// enum name has no '|' and passes unchanged.
		result = result.Replace("|", "\n");
		return result;
	}

	/// <summary>
	/// Returns the raw cell from the same row and column as LoadString, without Localization.Get
	/// and without the '|' replacement; on an exception it returns id.ToString() instead.
	/// </summary>
	public static string LoadKey(TextType id)
	{
		string result = string.Empty;
		// As in LoadString, the table load sits outside the try, so its failure propagates.
		CSVTable cSVTable = CSVTableBundle.Load("Static_Text");
		try
		{
			return cSVTable[(int)id][StringTable.ays(16696)];
		}
		catch (Exception ex)
		{
			// Same logging as LoadString but tagged LoadKey, so the two sources can be told apart
			// in the log.
			UnityEngine.Debug.LogError("LoadKey id:" + id.ToString() + "  exception:" + ex.ToString());
			return id.ToString();
		}
	}
}
