/*
 * Holds the client's fixed numbers and event-name strings in one static class that callers read
 * directly. Every member is a const, so its value is copied into each caller at compile time, and
 * changing one needs those callers rebuilt.
 */
using UnityEngine;

public static class ClientConstData
{
    /// <summary>
    /// An int upper bound of 5; nothing in this class enforces it, so any check lives in the code
    /// that reads it.
    /// </summary>
    public const int MAX_QUICKFINISH_COUNT = 5;

    /// <summary>
    /// Three rising steps, 20, 50 and 100, kept as separate fields rather than an array, so a
    /// caller picks one by name and a fourth step means a new field.
    /// </summary>
    public const int RESET_OUTLAND_COSTMONEY1 = 20;
    public const int RESET_OUTLAND_COSTMONEY2 = 50;
    public const int RESET_OUTLAND_COSTMONEY3 = 100;

    public const int OUTLAND_GROUP_MAXSTAR = 24;
    public const int OUTLAND_ACT_MAXENTERNUM = 2;
    
    //每日更新时间
    public const int EveryDayUpdateTime = 3;
    /// <summary>
    /// Kept apart from EveryDayUpdateTime (3) as its own value of 1, so callers combine the two
    /// themselves.
    /// </summary>
    public const int EveryDayUpdateDelayMinute = 1;
    
    /// <summary>
    /// The four buy indices run 10010 to 10013 in the order one coin, ten coin, one money, ten
    /// money, and the box IDs below follow the same order, so keep both groups in step when adding
    /// a box.
    /// </summary>
    public const uint ONE_COIN_BOX_BUY_INDEX = 10010;
    public const uint TEN_COIN_BOX_BUY_INDEX = 10011;
    public const uint ONE_MONEY_BOX_BUY_INDEX = 10012;
    public const uint TEN_MONEY_BOX_BUY_INDEX = 10013;

    public const uint ONE_COIN_BOXID = 548865;
    public const uint TEN_COIN_BOXID = 548866;
    public const uint ONE_MONEY_BOXID = 548929;
    public const uint TEN_MONEY_BOXID = 548930;

    /// <summary>
    /// Caps kept as uint like the box IDs: 5 on the coin side, 1 on the money side.
    /// </summary>
    public const uint MAX_COIN_BOX_FREE_TIMES = 5;
    public const uint MAX_MONEY_BOX_FREE_TIMES = 1;
    
	/// <summary>
	/// Also uint, so comparing one with an int promotes both sides to long in C#.
	/// </summary>
	public const uint Max_Equip_Star = 8;
    public const uint Max_CurrentCharacter_Level = 60;
    
    //1000+modeid
    public const int OUTLANDTYPE_MODEID_BASE = 1000;
    
    public const int OUTLAND_USERPROP_MAXCOUNT = 3;
    public const int BUYENERGY_MAX_COUNT = 100;
    public const int DAYRANK_MAX_COUNT = 50;
    public const int DEFAULT_WEAPON_MAIN = 262145;//默认主枪加一级
    public const int DEFAULT_WEAPON_DEPUTY = 278529;//默认副枪
    public const int DEFAULT_WEAPON_COMBAT = 266241;//默认战术装备
    public const int DEFAULT_ARMOR = 290821;//默认护甲
    public const int DEFAULT_PET = 303169;//默认宠物
    public const int DEFAULT_EQUIPPOS_IMAGE = 311297;//装备界面装备占位图片
    
    //AirShip多长时间变化索取情况
    public const int AIRSHIPHELP_UPDATETIME = 60;
    /// <summary>
    /// Nine-digit IDs such as 270337100 still fit below int.MaxValue, 2147483647, so they stay int;
    /// a larger ID would need long.
    /// </summary>
    public const int AWP_WEAPON_ID = 270337100;
    public const int AWP_REWARDTASK_ID = 3007;
    public const int NEWBIEGUIDE_WEAPON_ID = 303169100;
    public const int MOOD_MAXCOUNT = 20;
    /// <summary>
    /// If it shares a unit with AIRSHIPHELP_UPDATETIME, 1800 is thirty times that 60.
    /// </summary>
    public const int CHATCLEARAIRSHIPHELPCID_UPDATETIME = 1800;

    // 钱币兑换代币比例
    public const int BizTransMonryToCoin = 6000;

    //新手关卡
    public const int NEWBIE_GUIDE_OUTLAND_ID = 1011;
    public const int NEWBIE_GUIDE_BASE_OUTLAND_ID = 7011;
    public const int NEWBIE_GUIDE_ADVANCE_OUTLAND_ID = 7012;
    public const int NewBie_Guide_TreasureBox_Ulid = 544770100;
    /// <summary>
    /// A second money-to-coin factor beside BizTransMonryToCoin (6000); it is uint where that one
    /// is int, and 3 times it gives 300.
    /// </summary>
    public const uint COIN_COUNT_PER_MONEY = 100;

    /// <summary>
    /// A float set from the whole number 340, which C# converts implicitly.
    /// </summary>
    public const float GameHallChatFrameWidth = 340;
    
    //通知事件
    public const string NoInterestingMsg ="NoInterestingMsg";
    /// <summary>
    /// Each event string's text equals its field name and all are distinct, so content comparisons
    /// never collide; renaming a field leaves its text unchanged unless edited too.
    /// </summary>
    public const string ReceiveMonthSignIn ="ReceiveMonthSignIn";
    public const string ReceiveAchieveSubmit ="ReceiveAchieveSubmit";
    public const string ReceiveActivitySubmit ="ReceiveActivitySubmit";
    public const string ReceiveQuestSubmit ="ReceiveQuestSubmit";
    public const string ReceiveEquipLevelUp ="ReceiveEquipLevelUp";
    public const string ReceiveEquipStarUp ="ReceiveEquipStarUp";
    public const string ReceiveCompUp ="ReceiveCompUp";
    //UI事件
    public const string GamePlaySettler_SettleLogic = "GamePlaySettler_SettleLogic";

    public const string PressAdd = "PressAdd";
    public const string OnTabClick = "OnTabClick";

    public const string EquipEnhanceWin_OnShow = "EquipEnhanceWin_OnShow";
    public const string EquipEnhanceWin_OnPostHide = "EquipEnhanceWin_OnPostHide";
    public const string EquipCompUpWin_OnShow = "EquipCompUpWin_OnShow";
    public const string EquipCompUpWin_OnPostHide = "EquipCompUpWin_OnPostHide";
    public const string OnClickEquipTypeBtn = "OnClickEquipTypeBtn";

    public const string MainMapWin_OnShow = "MainMapWin_OnShow";

    public const string MercenaryChooseWin_OnShow = "MercenaryChooseWin_OnShow";
    public const string MercenaryChooseWin_OnPostHide = "MercenaryChooseWin_OnPostHide";
    public const string MercenaryChooseWin_OnItemClick = "MercenaryChooseWin_OnItemClick";
    public const string MercenaryInfoWin_OnShow = "MercenaryInfoWin_OnShow";
    public const string MercenaryInfoWin_OnPostHide = "MercenaryInfoWin_OnPostHide";

    public const string OutlandPortalWin_OnShow = "OutlandPortalWin_OnShow";
    public const string OutlandPortalWin_OnPostHide = "OutlandPortalWin_OnPostHide";

    public const string SelectPropsWin_UpdateSelectItem = "SelectPropsWin_UpdateSelectItem";
    public const string SelectPropsWin_OnShow = "SelectPropsWin_OnShow";

    public const string ShopWin_OnClickMoneyBuyOneBox = "ShopWin_OnClickMoneyBuyOneBox";
    public const string ShopWin_OnShow = "ShopWin_OnShow";
    public const string ShopWin_OnPostHide = "ShopWin_OnPostHide";

    public const string ShowBoxRewardsWin_OnPostHide = "ShowBoxRewardsWin_OnPostHide";

    public const string SignInWin_OnShow = "SignInWin_OnShow";
    public const string SignInWin_OnPostHide = "SignInWin_OnPostHide";

    public const string TaskWin_OnShow = "TaskWin_OnShow";
    public const string TaskWin_OnPostHide = "TaskWin_OnPostHide";

    public const string GuideWin_OnClickGoOn = "GuideWin_OnClickGoOn";

    public const string ChooseEquipWin_OnShow = "ChooseEquipWin_OnShow";
    public const string ChooseEquipWin_OnPostHide = "ChooseEquipWin_OnPostHide";

    //OutLand
    public const string GameHallWin_OnPostShow = "GameHallWin_OnPostShow";
    public const string GameHallWin_OnPostHide = "GameHallWin_OnPostHide";

    //SignInGet
    public const string SignInGetWin_OnPostHide = "SignInGetWin_OnPostHide";

    //Bag
    public const string BagWin_OnPostShow = "BagWin_OnPostShow";
    public const string BagWin_OnPostHide = "BagWin_OnPostHide";

    //EquipLevelUp
    public const string EquipLevelUpWin_OnPostShow = "EquipLevelUpWin_OnPostShow";
    public const string EquipLevelUpWin_OnPostHide = "EquipLevelUpWin_OnPostHide";

    //CharacterAttributes
    public const string CharacterAttributesWin_OnPostShow = "CharacterAttributesWin_OnPostShow";
    public const string CharacterAttributesWin_OnPostHide = "CharacterAttributesWin_OnPostHide";

    //MercenaryInfo
    public const string MercenaryInfoWin_OnMercenaryViewChange = "MercenaryInfoWin_OnMercenaryViewChange";
    public const string WeaponLevelUpWin_OnHide = "WeaponLevelUpWin_OnHide";
    public const string SelectPropsWin_OnBeginGameBtnMsg = "SelectPropsWin_OnBeginGameBtnMsg";
    public const string ShowBoxRewardsWin_OnConfirm = "ShowBoxRewardsWin_OnConfirm";
    public const string NewWeaponWin_OnHide = "NewWeaponWin_OnHide";
    public const string MercenaryStrengthWin_OnShow = "MercenaryStrengthWin_OnShow";
    public const string MercenaryStrengthWin_OnHide = "MercenaryStrengthWin_OnHide";

    /// <summary>
    /// A plain key with no window prefix, unlike most strings above.
    /// </summary>
    public const string BlockStep = "BlockStep";
}
