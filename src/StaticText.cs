using System;
using Gameplay;

/// <summary>
/// Static lookups for interface text: each TextType value is the row index into the "Static_Text"
/// table, and LoadString turns that row's key into the localized string.
/// </summary>
public static class StaticText
{
	/// <summary>
	/// The numeric values are row indices in "Static_Text", so renumbering or reusing a value
	/// changes which text is shown. There is no member for 291, so nothing in code resolves that
	/// row through this enum.
	/// </summary>
	public enum TextType
	{
		ST_Text_Confirm = 1,
		ST_Text_Cancel = 2,
		ST_Text_Pay = 3,
		ST_Text_Buy = 4,
		ST_NewResourceNeed = 5,
		ST_WaitInfoByPreCount = 6,
		ST_AuthWaitInfoByCount = 7,
		ST_NetworkConnectError = 8,
		ST_LinkingServer = 9,
		ST_LinkServers = 10,
		ST_NetEngine_ServerLogicNotResponse = 11,
		ST_PleaseInputUserNameAndPWD = 12,
		ST_RegisterAccount = 13,
		ST_UserLogin = 14,
		ST_AccountIncludeIllegal = 15,
		ST_AccountAndPwdCannotBeSame = 16,
		ST_PwdLengthNotEnough = 17,
		ST_SecondPwdNotEqual = 18,
		ST_AccountAlreadyExist = 19,
		ST_PleaseInputEnoughChar = 20,
		ST_CharNameDuplicated = 21,
		ST_UserNameCannotBeNull = 22,
		ST_UserNameLengthRestrict = 23,
		ST_FirstCharLimit = 24,
		ST_UserNameNotValid = 25,
		ST_RenameText = 26,
		ST_MoneyTransSuccess = 27,
		ST_BuySuccess = 28,
		ST_MoneyShortWithCount = 29,
		ST_GameCoinShort = 30,
		ST_MoneyShort = 31,
		ST_RandomAddOneProperty = 32,
		ST_HasItem = 33,
		ST_AmmoFull = 34,
		ST_RepairDone = 35,
		ST_PickAmmoWeaponFull = 36,
		ST_RountCount = 37,
		ST_RoundCountClear = 38,
		ST_GamePlayTarget_Find_FindFirstObject = 39,
		ST_GamePlayTarget_Find_FindNextObject = 40,
		ST_GamePlayTarget_Find_FindLastObject = 41,
		ST_GamePlayTarget_Escort_FindNpc = 42,
		ST_GamePlayTarget_Escort_EscortNpc = 43,
		ST_GamePlayTarget_Escort_TooFarToEscort = 44,
		ST_GamePlayTarget_Carriage_FindFuel = 45,
		ST_GamePlayTarget_Carriage_FillFuel = 46,
		ST_GamePlayTarget_Carriage_FindBox = 47,
		ST_GamePlayTarget_Carriage_PutBox = 48,
		ST_GamePlayTarget_BattleTarget_Next = 49,
		ST_GamePlayTarget_BattleTarget_Starting = 50,
		ST_GamePlayTarget_BattleTarget_Finish = 51,
		ST_GamePlayTarget_Goto_TotoDestination = 52,
		ST_GamePlayTarget_KillBossTarget = 53,
		ST_GamePlayTarget_Carriage_PickupBox = 54,
		ST_GamePlayTarget_Carriage_PutdownBox = 55,
		ST_GamePlayTarget_Carriage_PickupFuel = 56,
		ST_GamePlayTarget_Carriage_PutdownFuel = 57,
		ST_GamePlayTarget_Carriage_FindBox_Training = 58,
		ST_GamePlayTarget_Carriage_PutBox_Training = 59,
		ST_GamePlayTarget_Carriage_PickupBox_Training = 60,
		ST_GamePlayTarget_Carriage_PutdownBox_Training = 61,
		ST_DieType_Attack = 62,
		ST_DieType_TimeOver = 63,
		ST_PayInterfaceNotOpen = 64,
		ST_PayFailed = 65,
		ST_PayCancelled = 66,
		ST_DayWithCount = 67,
		ST_SecondWithCount = 68,
		ST_AgreeFriendSuccess = 69,
		ST_RefuseFriend = 70,
		ST_RoleNameNotExist = 71,
		ST_AddFriendSuccess = 72,
		ST_DelFriendSuccess = 73,
		ST_CidFormatErr = 74,
		ST_GiveEnergyFriendName = 75,
		ST_DayGetEnergyNumMax = 76,
		ST_GetEnergyByFriend = 77,
		ST_DayGiveEnergyMax = 78,
		ST_IsDeleteFriend = 79,
		ST_InputFriendNameOrCid = 80,
		ST_ItemIsAchieveMaxLevel = 81,
		ST_UnlockNoEndFbNeedLevel = 82,
		ST_DayEnterFBMaxCount = 83,
		ST_EnergyBuyMaxCount = 84,
		ST_EnergyBuySuccess = 85,
		ST_SureBuyEnergy = 86,
		ST_MaxEnergy = 87,
		ST_EnergyWillOverFull = 88,
		ST_CannotGetReward = 89,
		ST_GetEnergyFailed = 90,
		ST_AlreadyMaxGrade = 91,
		ST_AchieveSumbit = 92,
		ST_AchieveReward = 93,
		ST_QuestOutOfDate = 94,
		ST_QuestionSendSuccess = 95,
		ST_QuestionOverMaxLength = 96,
		ST_WaitingReply = 97,
		ST_QuestionLengthIsNull = 98,
		ST_NotValidMessage = 99,
		/// <summary>
		/// The weapon-type and weapon-short-name entries come in parallel runs of four and five;
		/// code that adds an offset to a base member relies on the order staying contiguous.
		/// </summary>
		ST_WeaponType_Main = 100,
		ST_WeaponType_Secondary = 101,
		ST_WeaponType_Armor = 102,
		ST_WeaponType_Knife = 103,
		ST_WeaponSimplify_Main = 104,
		ST_WeaponSimplify_Secondary = 105,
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
		ST_MemeryNotEnough = 121,
		ST_FirstCharge = 122,
		ST_VipPrivileage = 123,
		ST_ConfirmDeleteMail = 124,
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
		ST_FeatsShort = 163,
		ST_CoinShort = 164,
		ST_SureBuyShopItem = 165,
		ST_MoneyCount = 166,
		ST_CoinCount = 167,
		ST_TicketCount = 168,
		ST_DayBuyNotTimes = 169,
		ST_ISayTo = 170,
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
		ST_CompUpMatNotEnough = 187,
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
		ST_DayBefore = 218,
		ST_HourBefore = 219,
		ST_MinBefore = 220,
		ST_SecsBefore = 221,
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
		/// <summary>
		/// Chapter names and chapter labels run in two contiguous blocks of eight, so one can be
		/// reached from the other by a fixed offset of eight.
		/// </summary>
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
		ST_AccountBindSuccessed = 323,
		ST_TrialAccount = 324,
		ST_HuntAbort = 325,
		ST_WeaponPiece = 326,
		ST_EquipNotLvlUp = 327,
		ST_Day = 328,
		ST_Hour = 329,
		ST_Minute = 330,
		ST_Second = 331,
		ST_MercenaryIsAchieveMaxLevel = 332,
		ST_SureRefreshMoneyShop = 333,
		ST_Free = 334,
		ST_Private = 335,
		ST_Common = 336,
		ST_Room = 337,
		ST_Me = 338,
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
		ST_RefuceEnergy = 360,
		ST_NotEnoughMoney = 361,
		ST_PVPSearchInvalidInput = 362,
		ST_PCardCount = 363,
		ST_SentEnergyScuess = 364,
		ST_HaveSentEnergy = 365,
		ST_PcardShort = 366,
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
	/// Builds a count followed by a "times" suffix. Each check compares the count's remainder
	/// against one modulus while excluding a remainder under a second modulus, and picks a suffix
	/// text id. The first matching rule wins, so the order of the three checks decides the wording
	/// when more than one could apply. Any count that matches none falls through to the last
	/// suffix.
	/// </summary>
	public static string LoadHowManyTimes(int count)
	{
		// C# % keeps the sign of the dividend, so a negative count gives a negative or zero
		// remainder. The remainder checks therefore behave differently for negative input than for
		// the same positive value.
		if (count % ConstantTable.ayn(91224) == ConstantTable.ayn(91228) && count % ConstantTable.ayn(91232) != ConstantTable.ayn(91236))
		{
			// The suffix is appended directly to the digits with no separator, so any spacing must
			// come from the localized text itself.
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
		// This is the fallback suffix for every count that none of the rules above matched, zero
		// included unless a rule matches a remainder of zero.
		return count.ToString() + LoadString((TextType)ConstantTable.ayn(91284));
	}

	/// <summary>
	/// Returns the localized text for id. It never throws: on a missing row, a missing column or a
	/// localization failure it logs an error and returns the enum member's name, so a missing entry
	/// shows up in the interface as a readable identifier.
	/// </summary>
	public static string LoadString(TextType id)
	{
		string result = string.Empty;
		// The table is loaded outside the try block, so a failure inside CSVTableBundle.Load is
		// not caught here and reaches the caller.
		CSVTable cSVTable = CSVTableBundle.Load("Static_Text");
		try
		{
			// The row holds a localization key rather than display text, and Localization.Get maps
			// it into the current language.
			result = Localization.Get(cSVTable[(int)id][StringTable.ays(16696)]);
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.LogError("LoadString id:" + id.ToString() + "  exception:" + ex.ToString());
			result = id.ToString();
		}
		// "|" stands for a line break in the table text. It is also applied to the fallback name,
		// which contains no pipe, so it only affects real table text.
		result = result.Replace("|", "\n");
		return result;
	}

	/// <summary>
	/// Like LoadString, but returns the raw localization key without translating it and without
	/// replacing "|". On failure it returns the enum member's name, so callers cannot tell a
	/// fallback from a real key.
	/// </summary>
	public static string LoadKey(TextType id)
	{
		// This initial value is never returned; both paths return from inside the try or the
		// catch.
		string result = string.Empty;
		CSVTable cSVTable = CSVTableBundle.Load("Static_Text");
		try
		{
			return cSVTable[(int)id][StringTable.ays(16696)];
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.LogError("LoadKey id:" + id.ToString() + "  exception:" + ex.ToString());
			return id.ToString();
		}
	}
}
