/*
 * Keeps one live instance of every registered window class and drives them as a group: per-frame
 * ticks, closing, transparency, screen layouts, the Escape key and background music.
 * StaticRegister pairs each window class with its behaviour class, and Init builds one window per
 * pair and closes it. InitBehaviorsByScene then finds UIBehavior components under the scene roots
 * and hands each one to the window its type is paired with. Init must run before
 * InitBehaviorsByScene, because InitBehavior indexes the window dictionary with the type taken
 * from the pair map. Every bulk operation below iterates the same window dictionary.
 */
using UnityEngine;
using System.Collections;
using Gameplay;
using System;
using System.Collections.Generic;
using UISystem;

namespace UISystem
{
    /// <summary>
    /// All state is static and nothing in this class removes entries from either dictionary, so
    /// registrations and window instances last for the life of the process.
    /// </summary>
    public class UIManager
    {
        /// <summary>
        /// Set to true by InitBehaviorsByScene even when both of its roots are null, and never set
        /// back to false anywhere in this class.
        /// </summary>
        public static bool BehaviorInitialized;

        /// <summary>
        /// Maps a UIBehavior subclass to the BgmController subclass that owns it. Its only writer
        /// is StaticAddWindow, and Add there throws if the same behaviour type is registered twice.
        /// Two behaviour types mapped to one window type are accepted here, but Init's
        /// mWindowDic.Add would then throw on the second one.
        /// </summary>
        static Dictionary<System.Type, System.Type> mTypeDic = new Dictionary<System.Type, System.Type>();
        /// <summary>
        /// Holds one window per window type, created in Init. Until Init runs it is empty, so every
        /// bulk operation below silently does nothing.
        /// </summary>
        static Dictionary<System.Type, BgmController> mWindowDic = new Dictionary<System.Type, BgmController>();

        /// <summary>
        /// Looks up the exact type argument and returns null before Init or for an unregistered
        /// type. Each value was created from its own key type, so once the key is found the cast to
        /// T succeeds.
        /// </summary>
        public static T FindWindow<T>() where T : BgmController
        {
            System.Type type = typeof(T);
            if (mWindowDic.ContainsKey(type))
            {
                return mWindowDic[type] as T;
            }
            return null;
        }

        public static void Init()
        {
            // StaticRegister must fill mTypeDic before the loop reads it. A second call to Init
            // throws, because a Dictionary Add rejects keys that are already present.
            StaticRegister();

            foreach (var vp in mTypeDic)
            {
                var vValue = vp.Value;
                // Activator.CreateInstance needs a public parameterless constructor on every
                // window type. The BgmController constraint on StaticAddWindow's T1 keeps the cast
                // from yielding null.
                BgmController obj = Activator.CreateInstance(vValue) as BgmController;
                obj.Init();
                // The key is the window type, not the behaviour type, and this is the key
                // FindWindow and InitBehavior look up.
                mWindowDic.Add(vValue, obj);

                // Each close is wrapped in the SetCloseAtOnce(true) / SetCloseAtOnce() pair, the same
                // bracket HideAllWindow uses. Every window therefore starts out closed.
                BgmController.SetCloseAtOnce(true);
                obj.CloseWindow();
                BgmController.SetCloseAtOnce();
            }
        }
        static void StaticRegister()
        {
            // Each line pairs a window class with its behaviour class. Init creates windows only
            // from what these calls leave in mTypeDic, so a window that is not listed here is
            // never instantiated.
            BehaviourLocator<LoginWindow, LoginBhvr>.Register();
            BehaviourLocator<MySelfInfo, MySelfInfoBhvr>.Register();
            BehaviourLocator<HeadIconWindow, HeadIconBhvr>.Register();
            BehaviourLocator<HeadBackWindow, HeadBackBhvr>.Register();
            BehaviourLocator<HeadIconComboWindow, HeadIconZuHeBhvr>.Register();
            BehaviourLocator<HeadPropertyWindow, HeadPropertyBhvr>.Register();
            BehaviourLocator<EquipEnhanceWindow, EquipEnhanceBhvr>.Register();
            BehaviourLocator<EquipCompUpPanel, EquipCompUpBhvr>.Register();
            BehaviourLocator<ChooseEquipPanel, ChooseEquipBhvr>.Register();
            BehaviourLocator<ChatPanel, ChatBhvr>.Register();
            BehaviourLocator<AdvWindow, AdvBhvr>.Register();
            BehaviourLocator<HelpWindow, HelpBhvr>.Register();
            BehaviourLocator<RagePanel, RageBhvr>.Register();
            BehaviourLocator<BloodChangePanel, BloodChangeBhvr>.Register();
            BehaviourLocator<AddBulletPanel, AddBulletBhvr>.Register();
            BehaviourLocator<BossHpPanel, BossHpBhvr>.Register();
            BehaviourLocator<SystemShowPanel, SystemShowBhvr>.Register();
            BehaviourLocator<TalkPanel, TalkBhvr>.Register();
            BehaviourLocator<TargetShowPanel, TargetShowBhvr>.Register();
            BehaviourLocator<TaskCounterView, TaskCounterBhvr>.Register();
            BehaviourLocator<TaskFinishView, TaskFinishBhvr>.Register();
            BehaviourLocator<TaskGoalTextView, TaskGoalTextBhvr>.Register();
            BehaviourLocator<PauseView, PauseBhvr>.Register();
            BehaviourLocator<SelectPropsPanel, SelectPropsBhvr>.Register();
            BehaviourLocator<GameHallWindow, GameHallBhvr>.Register();
            BehaviourLocator<CGPanel, CGBhvr>.Register();
            BehaviourLocator<BuffPanel, BuffBhvr>.Register();
            BehaviourLocator<CreateCharPanel, CreateCharBhvr>.Register();
            BehaviourLocator<DownloadPanel, DownloadBhvr>.Register();
            BehaviourLocator<SocialSharePanel, SocialShareBhvr>.Register();
            BehaviourLocator<FireBtnWindow, FireBtnBhvr>.Register();
            BehaviourLocator<SearchFriendPanel, SearchFriendBhvr>.Register();
            BehaviourLocator<AchieveTipWindow, GetAchieveTipBhvr>.Register();
            BehaviourLocator<TaskOverMainMapView, TaskOverMainMapBhvr>.Register();
            BehaviourLocator<TaskOverFailView, TaskOverFailBhvr>.Register();
            BehaviourLocator<UnlimitGameCntView, UnlimitGameCntBhvr>.Register();
            BehaviourLocator<MessageBox, MessageBoxBhvr>.Register();
            BehaviourLocator<ConfirmQuitPanel, ConfirmQuitBhvr>.Register();
            BehaviourLocator<CoinShortPanel, CoinShortBhvr>.Register();
            BehaviourLocator<NetReconnMessage, NetReconnMessageBhvr>.Register();
            BehaviourLocator<GiftMessageBoxWindow, GiftMessageBoxBhvr>.Register();
            BehaviourLocator<NaviIndicator, NaviIndicatorBhvr>.Register();
            BehaviourLocator<NaviArrow, NaviArrowBhvr>.Register();
            BehaviourLocator<RevivePanel, ReviveBhvr>.Register();
            BehaviourLocator<WeaponBtnWindow, WeaponBtnBhvr>.Register();
            BehaviourLocator<TrainingWalkView, TrainingWalkBhvr>.Register();
            BehaviourLocator<TaskProgressbarView, TaskProgressbarBhvr>.Register();
            BehaviourLocator<TaskTimerView, TaskTimerBhvr>.Register();
            BehaviourLocator<TrainingFuncView, TrainingFuncBhvr>.Register();
            BehaviourLocator<StarsPanel, StarsBhvr>.Register();
            BehaviourLocator<TaskTargetShowView, TaskTargetShowBhvr>.Register();
            BehaviourLocator<ScorePanel, ScoreBhvr>.Register();
            BehaviourLocator<MonsterRadar, MonsterRadarBhvr>.Register();
            BehaviourLocator<HPWindow, HPBhvr>.Register();
            BehaviourLocator<ImportantShowWindow, ImportantShowBhvr>.Register();
            BehaviourLocator<LoadingWindow, LoadingBhvr>.Register();
            BehaviourLocator<QuickFinishPanel, QuickFinishBhvr>.Register();
            BehaviourLocator<OutlandFinishUi, OutlandFinishBhvr>.Register();
            BehaviourLocator<WeaponSelect, WeaponBhvr>.Register();
            BehaviourLocator<MainProgressBar, MainProgressBarBhvr>.Register();
            BehaviourLocator<ScreenAlphaPanel, ScreenAlphaBhvr>.Register();
            BehaviourLocator<TelescopeView, TelescopeBhvr>.Register();
            BehaviourLocator<WaitingDataView, WaitingDataBhvr>.Register();
            BehaviourLocator<MovieMode, MovieModeBhvr>.Register();
            BehaviourLocator<ScenePlayerNamePanel, ScenePlayerNameBhvr>.Register();
            BehaviourLocator<ScreenBloodPanel, ScreenBloodBhvr>.Register();
            BehaviourLocator<MessageWindow, MessageBhvr>.Register();
            BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.Register();
            BehaviourLocator<CrosshairPanel, CrosshairBhvr>.Register();
            BehaviourLocator<UISystemView, UISystemBhvr>.Register();
            BehaviourLocator<FriendsWindow, FriendsBhvr>.Register();
            BehaviourLocator<NetLinkingState, NetLinkingStateBhvr>.Register();
            BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.Register();
            BehaviourLocator<TrainingRotateView, TrainingRotateBhvr>.Register();
            BehaviourLocator<TaskNewTimerView, TaskNewTimerBhvr>.Register();
            BehaviourLocator<BagPanel, BagBhvr>.Register();
            BehaviourLocator<ItemInfoTipsWindow, ItemInfoTipsBhvr>.Register();
            BehaviourLocator<TaskOverActView, TaskOverActBhvr>.Register();
            BehaviourLocator<MoneyChangeCoin, MoneyChangeCoinBhvr>.Register();
            BehaviourLocator<DefrayPanel, DefrayBhvr>.Register();
            BehaviourLocator<TaskView, TaskBhvr>.Register();
            BehaviourLocator<MailboxWindow, Mailbhvr>.Register();
            BehaviourLocator<ActivateTaskWindow, ActivateTaskBhvr>.Register();
            BehaviourLocator<ShopPanel, ShopBhvr>.Register();
            BehaviourLocator<OutlandPortalWindow, OutlandPortalBhvr>.Register();
            BehaviourLocator<NoEnd, NoEndBhvr>.Register();
            BehaviourLocator<ShowBoxRewardsPanel, ShowBoxRewardsBhvr>.Register();
            BehaviourLocator<NoEndRewardWindow, NoEndRewardBhvr>.Register();
            BehaviourLocator<SignInPanel, SignInBhvr>.Register();
            BehaviourLocator<DayShopPanel, DayShopBhvr>.Register();
            BehaviourLocator<SignInGetPanel, SignInGetBhvr>.Register();
            BehaviourLocator<NoticeWindow, GonggaoBhvr>.Register();
            BehaviourLocator<LevelRankLeaveWindow, LevelRankLeaveMsgBhvr>.Register();
            BehaviourLocator<RobPanel, RobBhvr>.Register();
            BehaviourLocator<MineTypeWindow, MineTypeBhvr>.Register();
            BehaviourLocator<MinePropView, MinePropBhvr>.Register();
            BehaviourLocator<RobRecordPanel, RobRecordBhvr>.Register();
            BehaviourLocator<RobAttackPanel, RobAttackBhvr>.Register();
            BehaviourLocator<RobHelpPanel, RobHelpBhvr>.Register();
            BehaviourLocator<MercenaryInfo2, MercenaryInfoBhvr>.Register();
            BehaviourLocator<MercenaryStarUp, MercenaryStarUpBhvr>.Register();
            BehaviourLocator<MercenaryChoose, MercenaryChooseBhvr>.Register();
            BehaviourLocator<Mercenary, MercenaryBhvr>.Register();
            BehaviourLocator<RobMessagePanel, RobMessageBhvr>.Register();
            BehaviourLocator<ArenaRecordsPanel, ArenaRecordsBhvr>.Register();
            BehaviourLocator<ArenaPanel, ArenaBhvr>.Register();
            BehaviourLocator<TaskOverArenaView, TaskOverArenaBhvr>.Register();
            BehaviourLocator<OtherInfo, OtherInfoBhvr>.Register();
            BehaviourLocator<MainMapWindow, MainMapBhvr>.Register();
            BehaviourLocator<Menu, MenuBhvr>.Register();
            BehaviourLocator<NpcShopTips, NpcShopTipsBhvr>.Register();
            BehaviourLocator<MaintenanceBoard, MaintenanceBoardBhvr>.Register();
            BehaviourLocator<MaintenanceMsg, MaintenanceMsgBhvr>.Register();
            BehaviourLocator<CDKeyPanel, CDKeyBhvr>.Register();
            BehaviourLocator<VipFeatView, VipFeatBhvr>.Register();
            BehaviourLocator<PropView, PropBhvr>.Register();
            BehaviourLocator<WelcomeWindow, WelcomeBhvr>.Register();
            BehaviourLocator<AirShipAttackMessagePanel, AirShipAttackMessageBhvr>.Register();
            BehaviourLocator<CustomerServiceWindow, CustomerServiceBhvr>.Register();
            BehaviourLocator<FirstChargeWindow, FirstChargeNewBhvr>.Register();
            BehaviourLocator<TaskOverNoEndView, TaskOverNoEndBhvr>.Register();
            BehaviourLocator<LevelUpWindow, LevelUpBhvr>.Register();
            BehaviourLocator<SnipingRiflePanel, SnipingRifleBtnBhvr>.Register();
            BehaviourLocator<WeeklyActData, WeeklyActFBBhvr>.Register();
            BehaviourLocator<GuideMaskWindow, GuideMaskBhvr>.Register();
            BehaviourLocator<GuideShowWindow, GuideBhvr>.Register();
            BehaviourLocator<ComboKillPanel, ComboKillBhvr>.Register();
            BehaviourLocator<TrainingHoldView, TrainingHoldBhvr>.Register();
            BehaviourLocator<EquipChangeWindow, EquipChangeBhvr>.Register();
            BehaviourLocator<CharacterAttributesPanel, CharacterAttributesBhvr>.Register();
            BehaviourLocator<EquipCompareWindow, EquipCompareBhvr>.Register();
            BehaviourLocator<MercenaryStrength, MercenaryStrengthBhvr>.Register();
            BehaviourLocator<EquipLevelUpWindow, EquipLevelUpBhvr>.Register();
            BehaviourLocator<GiftBagWindow, GiftBagBhvr>.Register();
            BehaviourLocator<HuntingWindow, HuntingBhvr>.Register();
            BehaviourLocator<AreaSelectPanel, AreaSelectBhvr>.Register();
            BehaviourLocator<PkView, PKBhvr>.Register();
            BehaviourLocator<FireGuideWindow, FireGuidBhvr>.Register();
            BehaviourLocator<SwitchAutoManualPanel, SwitchAutoManualBhvr>.Register();
            BehaviourLocator<FpsExperienceWindow, FpsExperienceBhvr>.Register();
            BehaviourLocator<NewWeapon, NewWeaponBhvr>.Register();
            BehaviourLocator<HuntResultWindow, HuntResultBhvr>.Register();
            BehaviourLocator<MainCharImageView, MainCharImageBhvr>.Register();
            BehaviourLocator<ChallengeRankPanel, ChallengeRankBhvr>.Register();
            BehaviourLocator<PvpEntryView, PvpEntryBhvr>.Register();
            BehaviourLocator<TrialBindView, TrialBindBhvr>.Register();
            BehaviourLocator<TipView, TipBhvr>.Register();
            BehaviourLocator<NoEndTotalReward, NoEndTotalRewardBhvr>.Register();
            BehaviourLocator<PvpPrepareRoomView, PvpPrepareRoomBhvr>.Register();
            BehaviourLocator<PKRankKey, PKRankBhvr>.Register();
            BehaviourLocator<QuickMatchWaitingPanel, QuickMatchWaitingBhvr>.Register();
            BehaviourLocator<SpecialArmorPanel, SpecialArmorBhvr>.Register();
            BehaviourLocator<SpecialArmorBuyPanel, SpecialArmorBuyBhvr>.Register();
            BehaviourLocator<PvpInviteView, PvpInviteBhvr>.Register();
            BehaviourLocator<PvpPlayerInfoView, PvpPlayerInfoBhvr>.Register();
            BehaviourLocator<WeaponLevelUpWindow, WeaponLevelUpBhvr>.Register();
            BehaviourLocator<MercenaryLevelUp, MercenaryLevelUpBhvr>.Register();
            BehaviourLocator<PvpBeInvitedView, PvpBeInvitedBhvr>.Register();
            BehaviourLocator<PKRuleWindow, PKRuleBhvr>.Register();
            BehaviourLocator<PvpHpView, PVPHPBhvr>.Register();
            BehaviourLocator<PvpWeaponView, PVPWeaponBhvr>.Register();
            BehaviourLocator<PvpComboKillView, PVPComboKillBhvr>.Register();
            BehaviourLocator<PvpStateView, PVPStateBhvr>.Register();
            BehaviourLocator<PvpRadarView, PVPRadarBhvr>.Register();
            BehaviourLocator<PvpCountView, PVPCountBhvr>.Register();
            BehaviourLocator<PvpPromptView, PVPPromptBhvr>.Register();
            BehaviourLocator<BuyTrumpePanel, BuyTrumpeBhvr>.Register();
            BehaviourLocator<PvpPropView, PVPPropBhvr>.Register();
            BehaviourLocator<PvpScrollView, PVPScrollBhvr>.Register();
            BehaviourLocator<PvpSettleView, PVPSettleBhvr>.Register();
            BehaviourLocator<PvpPauseView, PVPPauseBhvr>.Register();
            BehaviourLocator<PvpSceneNameView, PVPSceneNameBhvr>.Register();
            BehaviourLocator<PvpResultNotifyView, PVPResultNotifyBhvr>.Register();
            BehaviourLocator<PvpCombatView, PVPCombatBhvr>.Register();
            BehaviourLocator<PvpMiniMapView, PVPMiniMapBhvr>.Register();
            BehaviourLocator<BuyGiftBagPanel, BuyGiftBagBhvr>.Register();
            BehaviourLocator<NpcIntroduce, NpcIntroduceBhvr>.Register();
            BehaviourLocator<PickupWeaponView, PickupWeaponBhvr>.Register();
            BehaviourLocator<PvpSearchView, PVPSearchBhvr>.Register();
            BehaviourLocator<ImageChangeWindow, ImageChangeBhvr>.Register();
            BehaviourLocator<ImageShowWindow, ImageShowBhvr>.Register();
        }

        /// <summary>
        /// Records T2 → T1. This must happen before Init, which reads mTypeDic once. An entry added
        /// after Init has no window, so InitBehavior would throw KeyNotFoundException for that
        /// behaviour type.
        /// </summary>
        public static void StaticAddWindow<T1, T2>()
            where T1 : BgmController
            where T2 : UIBehavior
        {
            mTypeDic.Add(typeof(T2), typeof(T1));
        }

        /// <summary>
        /// Either root may be null. If Init has not run while mTypeDic already holds entries, the
        /// first matching behaviour makes InitBehavior throw.
        /// </summary>
        public static void InitBehaviorsByScene(GameObject obj, GameObject obj3d)
        {
            if (obj != null)
            {
                // 移到new场景时， oldScene被Destroy，此时场景下的UI自动销毁，但是UIWindow和UIBehavior
                // 的mThisGameObject成员变量指向已销毁的Object
                // 如果在Update中访问这些对象，Unity在销毁这个Object使用的UObject指针分配问题
                // 可能指成其它对象或者不存在，Unity检测到这个问题会直接退出，导致Crash上传
                // 解决方法就是DontDestroyOnLoad(这个方法主要是用在VIP界面的时间锁对象)
                UnityEngine.Object.DontDestroyOnLoad(obj);

                UIBehavior bhvr;
                // The true argument also returns components on inactive objects, so panels that
                // start hidden still get attached to their windows.
                foreach (var vBhvr in obj.GetComponentsInChildren<UIBehavior>(true))
                {
                    bhvr = vBhvr;
                    InitBehavior(bhvr);
                }
            }

            if (obj3d != null)
            {
                // 处理和上面同样的问题DontDestroyOnLoad
                UnityEngine.Object.DontDestroyOnLoad(obj3d);

                UIBehavior bhvr;
                foreach (var vBhvr in obj3d.GetComponentsInChildren<UIBehavior>(true))
                {
                    bhvr = vBhvr;
                    InitBehavior(bhvr);
                }      
            }
            // Set after both roots are processed, including when neither root was given.
            BehaviorInitialized = true;

        }

        public static void InitBehaviorsByPrefab(GameObject obj)
        {

        }

        static void InitBehavior(UIBehavior bhvr)
        {
            // GetType is the runtime type and the match is exact. A subclass of a registered
            // behaviour is not attached, and unregistered behaviours are skipped without error.
            System.Type type = bhvr.GetType();
            if (mTypeDic.ContainsKey(type))
            {
                mWindowDic[mTypeDic[type]].AddBehaviour(bhvr);
            }
        }

        public static void Tick()
        {
            // Every window is ticked before Escape is checked. Input.GetKeyDown is true only
            // during the frame the key goes down, so Escape is handled only if Tick runs in that
            // frame.
            foreach (var w in mWindowDic.Values)
            {
                w.Tick();
            }

            if (Input.GetKeyDown( KeyCode.Escape ))
            {
                HandleEscapeEvent();
            }
        }

        static void HandleEscapeEvent()
        {
            // Escape handling exists only in the Windows standalone player; every other platform
            // returns at once.
            if (Application.platform!= RuntimePlatform.WindowsPlayer)
            {
                return;
            }
            else
            {
                // Outside the lobby Escape toggles a quit prompt. The first press shows a
                // MessageBox with the Quit and Cancel callbacks and disables a running newbie
                // guide. The next press closes the box and shows the guide again, which is the
                // same result as Cancel.
                if (!GameFlow.IsLobby())
                {
                    //登陆过程中屏蔽ESC事件
                    if (BehaviourLocator<LoadingWindow, LoadingBhvr>.GetInstance().isActive)
                        return;

                    // This tests the shared MessageBox instance, so Escape closes any message box
                    // that is up, not only the quit prompt.
                    if (BehaviourLocator<MessageBox, MessageBoxBhvr>.GetInstance().isActive)
                    {
                        BehaviourLocator<MessageBox, MessageBoxBhvr>.GetInstance().CloseWindow();
                        if (NewbieGuide.Instance.IsGuideStart && !NewbieGuide.Instance.IsFinish)
                            NewbieGuide.Instance.ShowGuide();
                    }
                    else
                    {
                        MessageBox.Show(new MessageBox.Event(StaticText.LoadString(StaticText.TextType.HintMessage),
                            new MessageBox.MessageBoxCallBack(Quit), new MessageBox.MessageBoxCallBack(Cancel), null, null, string.Empty, string.Empty));
                        if (NewbieGuide.Instance.IsGuideStart && !NewbieGuide.Instance.IsFinish)
                            NewbieGuide.Instance.DisableGuide();
                    }
                }
                else if (GameFlow.IsLobby())
                {
                    // In the lobby Escape is ignored while the loading window is visible.
                    if (!BehaviourLocator<LoadingWindow, LoadingBhvr>.GetInstance().isActive)
                    {
                        // While the reconnect prompt or the announcement board is up, Escape does nothing in the lobby.
                        if (!TimeSource.IsReconnectOpened() && !TimeSource.IsAnnouncementOpened())
                        {
                            // With the system view open, Escape only closes it; otherwise it opens
                            // the pause screen.
                            if (BehaviourLocator<UISystemView, UISystemBhvr>.GetInstance().isActive)
                            {
                                BehaviourLocator<UISystemView, UISystemBhvr>.GetInstance().CloseWindow();
                            }
                            else
                            {
                                // Only the VostokBigMap level type gets the PvP pause variant;
                                // every other level type gets the normal pause window.
                                if (GameBase.LevelLoader.Instance.LevelLoaded.Type != GameBase.LevelType.VostokBigMap)
                                {
                                    BehaviourLocator<PauseView, PauseBhvr>.GetInstance().OpenWindow();
                                }
                                else
                                {
                                    BehaviourLocator<PauseView, PauseBhvr>.GetInstance().OpenPvpPause();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Confirm callback of the quit prompt; the parameter is ignored.
        /// </summary>
        static void Quit(object param)
        {
            Application.Quit();
        }
        /// <summary>
        /// Undoes the DisableGuide call made when the quit prompt was shown, so a guide that is
        /// still running reappears after Cancel.
        /// </summary>
        static void Cancel(object param)
        {
            if (NewbieGuide.Instance.IsGuideStart && !NewbieGuide.Instance.IsFinish)
                NewbieGuide.Instance.ShowGuide();
        }

        /// <summary>
        /// Forwards to each window. The open or closed state of the windows is not changed here.
        /// </summary>
        public static void ClearDataForLogin()
        {
            foreach (var w in mWindowDic.Values)
            {
                w.ClearDataForLogin();
            }
        }

        /// <summary>
        /// Closes every window with no exceptions. Unlike HideAllExcept it also sets the
        /// BgmController flags, frees unused assets and resets transform counters, so use this one
        /// for a full teardown.
        /// </summary>
        public static void HideAllWindow()
        {
            BgmController.SetCloseAtOnce(true);
            // SetWindowOpened(false) is called both before and after the close loop, and the closes are
            // bracketed by SetCloseAtOnce(true) / SetCloseAtOnce() just as in Init.
            BgmController.SetWindowOpened(false);

            foreach (var w in mWindowDic.Values)
            {
                w.CloseWindow();
            }
            BgmController.SetWindowOpened(false);
            BgmController.SetCloseAtOnce();
            BgmController.FreeUnusedAssets();

            // Every window's transform counter is reset last, after all windows are closed and
            // their unused assets freed.
            ResetTranCnt();
        }

        public static void HideSameGroupWindow(UIBehavior bhvr)
        {
            // A null behaviour closes nothing.
            if (bhvr == null)
            {
                return;
            }
            foreach (var window in mWindowDic.Values)
            {
                // Windows that never received a behaviour from InitBehavior are skipped, so they
                // are never closed by a group.
                if (window == null || window.GetBehaviour() == null)
                    continue;

                // This test depends only on bhvr. For a SceneElement behaviour every window is
                // skipped and nothing closes, so scene elements never displace each other.
                if (bhvr.WindowGroup == UI.WindowGroup.SceneElement)
                    continue;

                if (window.GetBehaviour().WindowGroup == bhvr.WindowGroup)
                {
                    // Reference comparison keeps the caller's own window open. Example: three open
                    // windows share bhvr's group; the two that do not own bhvr are closed and the
                    // third stays.
                    if (window.GetBehaviour() != bhvr)
                        window.CloseWindow();
                }
            }
        }

        /// <summary>
        /// Matching uses the exact runtime type, so a subclass listed in wins does not protect its
        /// base class. A null or empty array closes every window. The close-at-once and
        /// window-opened flags are not touched here.
        /// </summary>
        public static void HideAllExcept(System.Type[] wins)
        {
            foreach (var window in mWindowDic.Values)
            {
                bool bIsIn = false;
                if (wins != null)
                {
                    foreach (System.Type type in wins)
                    {
                        if (window.GetType().Equals(type))
                        {
                            bIsIn = true;
                            break;
                        }
                    }
                }
                if (!bIsIn)
                {
                    window.CloseWindow();
                }
            }

        }

        //如果屏幕上除了指定界面全部隐藏，返回true
        public static bool isTransOrHidedAllExcept(System.Type[] wins)
        {
            // With null wins every window must be hidden or transparent. With no windows
            // registered the method returns true.
            foreach (var w in mWindowDic.Values)
            {
                if (IsIn(w, wins))
                    continue;

                // A window counts as hidden when it is inactive, or when it is active but
                // see-through.
                if (w.isActive && !w.IsTransparent)
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Forwards to every window, whether it is open or not.
        /// </summary>
        public static void ResetTranCnt()
        {
            foreach (var w in mWindowDic.Values)
            {
                w.ResetTranCnt();
            }
        }
        /// <summary>
        /// Returns the UICamera flag unchanged.
        /// </summary>
        public static bool MouseInInput()
        {
            return UICamera.mouseOverGui;
        }

        /// <summary>
        /// Trans and TransAllExcept are complements over IsIn. For wins {A}, Trans affects only A
        /// and TransAllExcept affects every other window. With null wins Trans does nothing and
        /// TransAllExcept affects all windows.
        /// </summary>
        public static void Trans(System.Type[] wins)
        {
            foreach (var w in mWindowDic.Values)
            {
                if (IsIn(w, wins))
                {
                    w.MakeTransparent();
                }
            }
        }

        public static void TransAllExcept(System.Type[] wins)
        {
            foreach (var w in mWindowDic.Values)
            {
                if (!IsIn(w, wins))
                {
                    w.MakeTransparent();
                }
            }
        }

        /// <summary>
        /// Opaque and OpaqueAllExcept split the windows the same way Trans and TransAllExcept do,
        /// including the null case.
        /// </summary>
        public static void Opaque(System.Type[] wins)
        {
            foreach (var w in mWindowDic.Values)
            {
                if (IsIn(w, wins))
                {
                    w.Opaque();
                }
            }
        }

        public static void OpaqueAllExcept(System.Type[] wins)
        {
            foreach (var w in mWindowDic.Values)
            {
                if (!IsIn(w, wins))
                {
                    w.Opaque();
                }
            }
        }

        /// <summary>
        /// Compares exact runtime types and returns false for null, so callers that pass null treat
        /// no window as listed.
        /// </summary>
        private static bool IsIn(BgmController w, System.Type[] wins)
        {
            if (wins == null)
                return false;

            foreach (var t in wins)
            {
                if (w.GetType() == t)
                    return true;
            }

            return false;
        }

        public static void SwitchPVEDesktop()
        {
            UICamera.selectedObject = null;
            // The hide must come before the opens. Reversed, HideAllExcept would close the HUD
            // windows just opened. LoadingWindow is exempt, so a visible loading screen stays up.
            UIManager.HideAllExcept(new System.Type[] { typeof(LoadingWindow) });
            BehaviourLocator<HPWindow, HPBhvr>.GetInstance().OpenWindow();
            BehaviourLocator<ScenePlayerNamePanel, ScenePlayerNameBhvr>.GetInstance().OpenWindow();
            BehaviourLocator<ScreenBloodPanel, ScreenBloodBhvr>.GetInstance().OpenWindow();
            BehaviourLocator<SwitchAutoManualPanel, SwitchAutoManualBhvr>.GetInstance().OpenWindow();
        }

        public static void SwitchPVPDesktop()
        {
            UICamera.selectedObject = null;
            // Same order rule as the PVE layout: hide everything but loading first, then open the
            // PvP HUD windows.
            UIManager.HideAllExcept(new System.Type[] { typeof(LoadingWindow) });
            BehaviourLocator<PvpHpView, PVPHPBhvr>.GetInstance().OpenWindow();
            BehaviourLocator<ScreenBloodPanel, ScreenBloodBhvr>.GetInstance().OpenWindow();
            BehaviourLocator<PvpPromptView, PVPPromptBhvr>.GetInstance().OpenWindow();
            BehaviourLocator<PvpScrollView, PVPScrollBhvr>.GetInstance().OpenWindow();
            BehaviourLocator<PvpSceneNameView, PVPSceneNameBhvr>.GetInstance().OpenWindow();
        }

        public static void SwitchLogin()
        {
            // LoginWindow is exempt from the hide that follows, so the switch made here is not
            // undone. The window itself is not opened by this method.
            BehaviourLocator<LoginWindow, LoginBhvr>.GetInstance().SwitchToPCLogin(true);
            UIManager.HideAllExcept(new System.Type[] { typeof(LoginWindow) });
        }

        public static void SwitchHall()
        {
            // The hall is opened after the hide, so it is the only window opened by this call,
            // next to a loading window that is already up.
            UIManager.HideAllExcept(new System.Type[] { typeof(LoadingWindow) });
            BehaviourLocator<GameHallWindow, GameHallBhvr>.GetInstance().OpenWindow();
        }

        public static void PlayMusic(string musicPath)
        {
            // Returns immediately. The clip starts no earlier than the end of the current frame.
            CoroutineUtil.StartCoroutine(DelayPlayMusic(musicPath));
        }

        static IEnumerator DelayPlayMusic(string musicPath)
        {
            yield return new WaitForEndOfFrame();

            if (!string.IsNullOrEmpty(musicPath))
            {
                // Resources.Load takes a path relative to a Resources folder, without the
                // extension. A missing asset or one that is not an AudioClip gives null, and
                // nothing plays. An empty path is skipped before any load.
                UnityEngine.AudioClip clip = Resources.Load(musicPath) as UnityEngine.AudioClip;
                if (clip != null)
                {
                    SoundDatabase.PlayMusic(BgmController.MusicSource, clip, true);
                }
            }
        }

        /// <summary>
        /// Whether an open, not see-through window blocks the mouse focus on the 3D scene (its Bhvr's
        /// BlockFocus).
        /// </summary>
        public static bool FocusInUI()
        {
            // Returns on the first blocking window. Windows without a behaviour never block, and
            // with no windows the result is false.
            foreach (var w in mWindowDic.Values)
            {
                UIBehavior bhvr = w.GetBehaviour();
                if (bhvr != null && bhvr.BlockFocus && w.isActive && !w.IsTransparent)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
