/*
 * Maps a jump kind to the window that serves it and reports whether the jump happened. Most cases
 * first hide every window except the hall, then open the target. Locked modes (endless, boss, rob,
 * arena, PvP and locked main-map outlands) are checked first; when locked, only a notice is shown
 * and false is returned. The unlock checks use static UnlockCondition objects made once per
 * process. EJump_NOWhere and kinds without a case do nothing and return false.
 */
using UnityEngine;
using System.Collections.Generic;
using UISystem;
using CSVData;
using Gameplay;

/// <summary>
/// Every member is static; the only state is the unlock conditions.
/// </summary>
public class JumpWindowUtil
{
    //主线地图解锁
    private static OutlandPortalWindow.UnlockCondition MainMapUnlock = new OutlandPortalWindow.MainMapUnlock();
    //无尽挑战解锁
    private static OutlandPortalWindow.UnlockCondition NoEndUnlock = new OutlandPortalWindow.NoEndUnlock();
    //BOSS战解锁
    private static OutlandPortalWindow.UnlockCondition WeeklyActUnlock = new OutlandPortalWindow.WeeklyActUnlock();
    //竞技场解锁
    private static OutlandPortalWindow.UnlockCondition ArenaUnlock = new OutlandPortalWindow.ArenaUnlock();
    //抢夺解锁
    private static OutlandPortalWindow.UnlockCondition RobUnlock = new OutlandPortalWindow.RobUnlock();

    /// <summary>
    /// 跳转统一接口
    /// </summary>
    /// <param name="jumpEnum">跳转界面类型</param>
    /// <param name="param">参数，用于地图跳转时显示当前选中位置</param>
    public static bool JumpToWindow(EJumpWindow jumpEnum, uint param)
    {
        // Stays false unless a case opens a window, so locked, unknown and no-op jumps return
        // false.
        bool jumpResult = false;
        
        switch (jumpEnum)
        {
            // Here param is an outland id. An unlocked outland opens the main map on that outland,
            // 0 opens the map with its default view, and any other id is a locked outland and gets
            // the lock notice.
            case EJumpWindow.EJump_MainMap:
                //根据关卡ID找关卡类型
                OutlandData outland = Outland.Instance.GetOutlandDataById((int)param);
                // Defaults to EOutland_Easy when param names no outland.
                EOutlandType outlandType = EOutlandType.EOutland_Easy;
                if (outland != null)
                {
                    outlandType = outland.MapType;
                }
                GameContext.GetInstance().GetUnlockOutlandIdByMapType(outlandType);
                //地图是否开启
                if(Outland.Instance.IsMainMapOutlandUnlocked((int)param))
                {
                    jumpResult = true;
                    // Only this path hides the other windows; the param 0 path opens the map over
                    // whatever is already shown.
                    UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
                    //显示地图
                    BehaviourLocator<MainMapWindow, UISystem.MainMapBhvr>.GetInstance().OpenOutland(param);
                    
                }
                else if(param == 0)
                {
                    BehaviourLocator<MainMapWindow, UISystem.MainMapBhvr>.GetInstance().OpenWindow();
                    jumpResult = true;
                }
                else
                {
                    //提示地图未开启
                    BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.WL_PELRITIA_JUMP_TIPS_MAP_LOCK));
                    jumpResult = false;
                }
                break;
            case EJumpWindow.EJump_EndlessFB:
                //副本是否开启
                if (NoEndUnlock.IsConditionFill())
                {
                    UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
                    //显示无尽挑战界面
                    BehaviourLocator<NoEnd, UISystem.NoEndBhvr>.GetInstance().OpenWindow();
                    jumpResult = true;
                }
                else
                {
                    BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.WL_PELRITIA_JUMP_TIPS_NOEND_LOCK));
                    jumpResult = false;
                }
                break;
            // There is no unlock check here: the equipment jump always opens the bag and returns
            // true.
            case EJumpWindow.EJump_EquipEnhance:
                UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
                //装备界面
                BehaviourLocator<BagPanel, UISystem.BagBhvr>.GetInstance().OpenWindow();
                jumpResult = true;
                break;
            // The boss jump opens the hunting window and is gated by WeeklyActUnlock.
            case EJumpWindow.EJump_BossFB:
                //副本是否开启
                if (WeeklyActUnlock.IsConditionFill())
                {
                    UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
                    //猎杀界面
                    BehaviourLocator<HuntingWindow, UISystem.HuntingBhvr>.GetInstance().OpenWindow();
                    jumpResult = true;
                }
                else
                {
                    BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.WL_PELRITIA_JUMP_TIPS_WEEKLYACT_LOCK));
                    jumpResult = false;
                }
                break;
            // Rob uses the same island-lock notice as the PvP arena case below.
            case EJumpWindow.EJump_Rob:
                //抢夺界面
                if (RobUnlock.IsConditionFill())
                {
                    UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
                    BehaviourLocator<RobPanel, UISystem.RobBhvr>.GetInstance().OpenWindow();
                    jumpResult = true;
                }
                else
                {
                    BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.WL_PELRITIA_JUMP_TIPS_ISLAND_LOCK));
                    jumpResult = false;
                }
                break;
            // param is passed to the hall as a mercenary id; the hall opens itself and then the
            // mercenary strengthen window over it.
            case EJumpWindow.EJump_MercenaryEnhance:
                UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
                //佣兵强化
                BehaviourLocator<GameHallWindow, UISystem.GameHallBhvr>.GetInstance().OpenMercenaryStrength((int)param);
                jumpResult = true;
                break;
            // The hall opens first, then the buy-energy confirmation box over it.
            case EJumpWindow.EJump_BuyEnergy:
                UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
                //购买体力
                BehaviourLocator<GameHallWindow, UISystem.GameHallBhvr>.GetInstance().OpenBuyEnergy();
                jumpResult = true;
                break;
            // param is cast straight to a ShopPanel.CheckType, so it must hold one of that enum's
            // values.
            case EJumpWindow.EJump_ChouJiang:
                UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
                //抽奖
                BehaviourLocator<ShopPanel, ShopBhvr>.GetInstance().OpenTab((ShopPanel.CheckType)(int)param);
                jumpResult = true;
                break;
            // Does nothing and returns false.
            case EJumpWindow.EJump_NOWhere:
                break;
            // A locked arena shows the general mode-locked text, not a jump-specific one.
            case EJumpWindow.EJump_PK:
                if (ArenaUnlock.IsConditionFill())
                {
                    UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
                    //竞技场
                    BehaviourLocator<ArenaPanel, ArenaBhvr>.GetInstance().OpenWindow();
                    jumpResult = true;
                }
                else
                {
                    BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_ModeLocked));
                    jumpResult = false;
                }
                break;
            // Recharge, friends and coin exchange open without any unlock check.
            case EJumpWindow.EJump_Charge:
                UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
                //充值
                BehaviourLocator<DefrayPanel, UISystem.DefrayBhvr>.GetInstance().OpenWindow();
                jumpResult = true;
                break;
            case EJumpWindow.EJump_Friend:
                UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
                //好友
                BehaviourLocator<FriendsWindow, UISystem.FriendsBhvr>.GetInstance().OpenWindow();
                jumpResult = true;
                break;
            // Opens the rankings on the arena list with the player's-own-place button selected;
            // param is ignored.
            case EJumpWindow.EJump_Rank:
                UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
                //排行榜
                PKRankKey rankWindow = BehaviourLocator<PKRankKey, PKRankBhvr>.GetInstance();
                rankWindow.CurrentRank = PKRankKey.RankType.ERankArena;
                rankWindow.CurrentButton = PKRankKey.BtnType.EBtnRankMe;
                // SelectRank gets the two values just set, so the window both stores and shows
                // them.
                rankWindow.SelectRank(rankWindow.CurrentRank, rankWindow.CurrentButton);
                jumpResult = true;
                break;
            case EJumpWindow.EJump_CoinExchange:
                UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
                BehaviourLocator<MoneyChangeCoin, UISystem.MoneyChangeCoinBhvr>.GetInstance().OpenWindow();
                jumpResult = true;
                break;
            // param names a shop tab. The four EJumpWindow shop kinds map to their EJumpShop tabs
            // (EJump_ShopECoin becomes EJump_ShopMercenary, for example), and any other value
            // passes through unchanged. The tab then opens under the enhance check type.
            case EJumpWindow.EJump_Shop:
                UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
                switch (param)
                {
                    case (uint)EJumpWindow.EJump_ShopEElite://精英
                        param = (uint)EJumpShop.EJump_ShopFirearmes;
                        break;
                    case (uint)EJumpWindow.EJump_ShopECoin://金币
                        param = (uint)EJumpShop.EJump_ShopMercenary;
                        break;
                    case (uint)EJumpWindow.EJump_ShopECrystal://水晶
                        param = (uint)EJumpShop.EJump_ShopImage;
                        break;
                    case (uint)EJumpWindow.EJump_ShopECash://特惠钻
                        param = (uint)EJumpShop.EJump_ShopConsumables;
                        break;
                }
                BehaviourLocator<ShopPanel, ShopBhvr>.GetInstance().OpenTab(ShopPanel.CheckType.ECheckEnhance, (int)param);          

                jumpResult = true;
                break;
            // Opens the shop's gift-bag check type, with param passed on unchanged as the tab
            // value.
            case EJumpWindow.EJump_ShopEGiftBag:
                UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
                //礼包
                BehaviourLocator<ShopPanel, ShopBhvr>.GetInstance().OpenTab(ShopPanel.CheckType.ECheckLibao, (int)param);
                jumpResult = true;
                break;
            // The PvP arena opens once the last outland in the easy main-map list is unlocked.
            case EJumpWindow.EJump_PvpArena:
                {
                    List<OutlandData> outlandDatalist = Outland.Instance.GetOutlandDataList(EOutlandType.EOutland_Easy);
                    // This reads the last entry, so the easy list needs at least one outland.
                    int pvpOutlandId = outlandDatalist[outlandDatalist.Count - 1].OutlandId;
                    
                    if (Outland.Instance.IsMainMapOutlandUnlocked(pvpOutlandId))
                    {
                        UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
                        BehaviourLocator<PvpEntryView, PvpEntryBhvr>.GetInstance().OpenWindow();
                        jumpResult = true;
                    }
                    else
                    {
                        BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.WL_PELRITIA_JUMP_TIPS_ISLAND_LOCK));
                        jumpResult = false;
                    }
                }
                break;
            default:
                break;
        }

        return jumpResult;
    }
}
