/*
 * Accumulates one outland session's statistics in a lazily created singleton and reports them to
 * the server. Each of the three object arrays holds one slot per value of its category enum:
 * action counters, gains (score and items) and costs (items). A slot stays null until something is
 * recorded. InjectKillingEvent and the AddStat methods fill the slots during play. The
 * SendToServer_* entry points record the exit kind and map type, then send counter events, item
 * costs and the score/star packet in that order, followed by player-info updates through
 * RequestPlayerMapInfo. The endless reward path sends and clears costs per round.
 * GameStatisticUtil turns slot objects into numbers, using 0 for null or mismatched types.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GamePlayAchieve;
using GameAnalytics;
using Gameplay;

namespace GameBase
{
    /// <summary>
    /// 地图挑战统计数据类，进入新地图时从单机地图开始到进入该地图时的数据全部统计到该类，
    /// 地图结束时发送给服务器，若为战斗地图则发送的结果为最终地图完成情况数据，而非每个关卡
    /// 都发送战斗结果
    /// </summary>
    public class GameStatistic
    {
        /// <summary>
        /// Created on first access to Instance and then kept for the rest of the program; Clear
        /// resets its contents instead of replacing it.
        /// </summary>
        private static GameStatistic mInstance = null;
        private EOutlandType mOutlandType;
        private int mOutlandId;
        private OutlandExitType mOutlandExitType;
        private DieType mDieType;
        //------------------------------------------
        private object[] mActionObj;
        private object[] mGainObj;
        private object[] mCostObj;

        private GameStatistic()
        {
            mOutlandType = EOutlandType.EOUTLAND_NORMAL;
            mOutlandExitType = OutlandExitType.OET_Success;
            mDieType = DieType.Other;
            mActionObj = new object[(int)StatActionType.LIMIT_NUM];
            mGainObj = new object[(int)StatGainType.LIMIT_NUM];
            mCostObj = new object[(int)StatCostType.LIMIT_NUM];
        }

        public static GameStatistic Instance
        {
            get
            {
                if ( mInstance == null )
                {
                    mInstance = new GameStatistic();
                }
                return mInstance;
            }
        }

        public EOutlandType OutlandType { get { return mOutlandType; } }
        public int OutlandId { get { return mOutlandId; } set { mOutlandId = value; } }
        public OutlandExitType OutlandExitType { get { return mOutlandExitType; } }
        public DieType DieType { get { return mDieType; } set { mDieType = value; } }

        /// <summary>
        /// Resets exit kind, death type and every slot. mOutlandId is not reset, and the outland
        /// type becomes EOUTLAND_ENDLESS rather than the constructor's EOUTLAND_NORMAL.
        /// </summary>
        public void Clear()
        {
            mOutlandType = EOutlandType.EOUTLAND_ENDLESS;
            mOutlandExitType = OutlandExitType.OET_Success;
            mDieType = DieType.Other;

            for ( int i = 0; i < mActionObj.Length; i++ )
            {
                mActionObj[i] = null;
            }
            for ( int i = 0; i < mGainObj.Length; i++ )
            {
                mGainObj[i] = null;
            }
            for ( int i = 0; i < mCostObj.Length; i++ )
            {
                mCostObj[i] = null;
            }
        }

        /// <summary>
        /// 清除掉本局游戏中的消耗道具
        /// </summary>
        public void ClearStatCost()
        {
            for ( int i = 0; i < mCostObj.Length; i++ )
            {
                mCostObj[i] = null;
            }
        }


        /// <summary>
        /// 添加游戏统计数据
        /// </summary>
        /// <param name="type">添加的统计类型</param>
        /// <param name="value">对于不同的统计类型，存储的具体数据值类型不同</param>
        public void AddStatGain( StatGainType type, object value )
        {
            object gainData = mGainObj[(int)type];
            switch ( type )
            {
                case StatGainType.EScore:
                    // A zero score is dropped before the UI refresh. Otherwise scores accumulate:
                    // adding 5 and then 3 leaves 8 in the slot.
                    if ( (int)value == 0 )
                        return;
                    if ( gainData == null )
                        gainData = value; //重新初始化
                    else
                        gainData = (int)gainData + (int)value; //增加

                    mGainObj[(int)type] = gainData;
                    // The score panel is refreshed after every non-zero change, so the panel's
                    // behaviour instance must be reachable at that point.
                    BehaviourLocator<ScorePanel, UISystem.ScoreBhvr>.GetInstance().RefreshScore();
                    break;
                case StatGainType.EItem:
                    if ( gainData == null )
                        gainData = new List<GameItem>();

                    List<GameItem> gainList = gainData as List<GameItem>;
                    GameItem newItem = value as GameItem;
                    //清单中发现新获取的道具ID与已有的道具相同则直接添加至已有的道具上
                    GameItem foundItem = gainList.Find( p => p.Id == newItem.Id );
                    if ( foundItem != null )
                    {
                        foundItem.Count += newItem.Count;
                    }
                    else
                    {
                        gainList.Add( newItem );
                    }
                    mGainObj[(int)type] = gainData;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The five kill and death counters are summed as boxed ints; any other action type is
        /// ignored without being recorded.
        /// </summary>
        public void AddStatAction( StatActionType type, object value )
        {
            object actionData = mActionObj[(int)type];
            switch ( type )
            {
                case StatActionType.EKillNum:
                case StatActionType.EHeadShot:
                case StatActionType.ENormalKill:
                case StatActionType.EKnifeKill:
                case StatActionType.EDie:
                    if ( actionData == null )
                        actionData = value;
                    else
                        actionData = (int)actionData + (int)value;
                    mActionObj[(int)type] = actionData;
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// Costs use the same merge-by-Id rule as gained items; the merged list is what
        /// SendStatCost reports.
        /// </summary>
        public void AddStatCost( StatCostType type, object value )
        {
            object costData = mCostObj[(int)type];
            switch ( type )
            {
                case StatCostType.EItem:
                    if ( costData == null )
                        costData = new List<GameItem>();
                    List<GameItem> costList = costData as List<GameItem>;
                    GameItem newItem = value as GameItem;
                    //清单中发现新获取的道具ID与已有的道具相同则直接添加至已有的道具上
                    GameItem foundItem = costList.Find( p => p.Id == newItem.Id );
                    if ( foundItem != null )
                    {
                        foundItem.Count += newItem.Count;
                    }
                    else
                    {
                        costList.Add( newItem );
                    }
                    mCostObj[(int)type] = costData;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// subType must be a boxed value whose numeric value is the slot index in the chosen
        /// category, normally that category's enum. An unknown StatType or an unrecorded slot
        /// returns null.
        /// </summary>
        public object GetStatData( StatType type, object subType )
        {
            object data = null;
            switch ( type )
            {
                case StatType.EGameCost:
                    data = mCostObj[(int)subType];
                    break;
                case StatType.EGameGain:
                    data = mGainObj[(int)subType];
                    break;
                case StatType.EGameAction:
                    data = mActionObj[(int)subType];
                    break;
                default:
                    break;
            }
            return data;
        }

        /// <summary>
        /// Returns 0 when the slot is null or does not hold a boxed int, for example an item list.
        /// </summary>
        public int GetStatData_Int( StatType type, object subType )
        {
            object val = GetStatData( type, subType );
            return GameStatisticUtil.ParseInt( val );
        }

        public uint GetStatData_Unit( StatType type, object subType )
        {
            object val = GetStatData( type, subType );
            return GameStatisticUtil.ParseUint( val );
        }

        //----------           数据发送到服务器端---------------
        /*************************************** 发送前统计 ***************************************/
        /// <param name="finished">战斗是否已经结束，中途退出则为false</param>
        private void SendStatGain(  bool finished )
        {
            int score = GetStatData_Int( StatType.EGameGain, StatGainType.EScore );
            int starsCount = 0;
            int achievFlags = 0;
            GamePlay gameInstance = GamePlay.Instance;
            if ( gameInstance != null )
            {
                // Counts achieved positions from POS_FIRST up to but not including POS_FINAL. For
                // example, positions 0 and 2 achieved give starsCount 2 and achievFlags 0b101.
                for ( AchievePos i = AchievePos.POS_FIRST; i < AchievePos.POS_FINAL; ++i )
                {
                    if ( gameInstance.AchieveCenter.IsAchieved( i ) )
                    {
                        starsCount += 1;
                        // Bit flags are built from i counted from POS_FIRST: star i is bit i.
                        achievFlags |= ( 1 << i - AchievePos.POS_FIRST);
                    }
                }
            }
            if ( gameInstance != null )
            {
                int oldStarsCount = GameContext.GetInstance().TrapFinishedStarsCount( gameInstance.OutlandInfo.MapId );
                // Only stars above the map's previous best are reported, so replaying a map with
                // fewer stars adds nothing.
                if ( starsCount > oldStarsCount )
                {
                    CounterTrigger.Instance.GetStarInFB( (uint)( starsCount - oldStarsCount ) );
                }
            }

            var s = new PlayerRecordAckPacket();
            s.Value = (uint)( finished ? score : 0 );
            if ( finished )
            {
                if ( GamePlay.Instance != null )
                {
                    //上报完成关卡事件
                    AnalyticsTools.TriggerOutlandStatus( gameInstance.OutlandInfo.MapId.ToString(), GameAnalytics.OutlandType.OTHER, OutlandStatus.Completed );
                }
                else
                {
                    s.Kind = 0;
                    AnalyticsTools.TriggerOutlandStatus( OutlandId.ToString(), GameAnalytics.OutlandType.OTHER, OutlandStatus.Completed );
                }
            }
            else
            {
                //上报追踪 玩家中途退出
                AnalyticsTools.TriggerOutlandStatus( ( gameInstance != null ? gameInstance.OutlandInfo.MapId : OutlandId ).ToString(), GameAnalytics.OutlandType.OTHER, OutlandStatus.Quit );
            }

            // No-end maps replace Value with a difficulty-adjusted score. With score 300 and
            // finished, GUIDE sends 300, BEGINNER sends 350 and any other difficulty sends 400;
            // unfinished always sends 0. Kind holds the round counter, or 0 without a GamePlay.
            if ( mOutlandType == EOutlandType.EOUTLAND_NOEND )
            {
                int mapId;
                if ( GamePlay.Instance != null )
                {
                    mapId = gameInstance.OutlandInfo.MapId;
                    s.Kind = (byte)SecureInt.CastToInt( GamePlay.Instance.RoundCounter );
                }
                else
                {
                    mapId = OutlandId;
                    s.Kind = 0;
                }
                ENoEndType noEndType = CSVData.Outland.Instance.GetOutlandDataById( mapId ).NoEndDiff;
                if ( noEndType == ENoEndType.GUIDE )
                {
                    s.Value = (uint)( finished ? score : 0 );
                }
                else if ( noEndType == ENoEndType.BEGINNER )
                {
                    s.Value = (uint)( finished ? score + 50 : 0 );
                }
                else
                {
                    s.Value = (uint)( finished ? score + 100 : 0 );
                }
            }
            else
            {
                // Other maps pack the finish flag into bit 0 and stars above it. Continuing the
                // example, 0b101 becomes 0b1010, then 0b1011 (11) when finished. Kind is a byte,
                // so only seven star bits fit.
                achievFlags = achievFlags << 1;
                achievFlags = achievFlags | ( finished ? 1 : 0 );
                s.Kind = (byte)achievFlags;
            }
            NetworkDispatcher.Send( s );
        }

        /// <summary>
        /// Reports each cost item with its count and item ULid, and records the same use in
        /// GameContext. With no cost list the packet still goes out with a count of 0.
        /// </summary>
        private void SendStatCost()
        {
            var s = new PlayerUpdatePacket();
            s.Count = (byte)EPlayerInfoTag.ePlayerInfo_UseItems;
            List<GameItem> gainItems = mCostObj[(int)StatCostType.EItem] as List<GameItem>;
            if ( gainItems == null )
            {
                s.ItemUseUpdate.mCount = 0;
            }
            else
            {
                s.ItemUseUpdate.mCount = (ushort)gainItems.Count;
                s.ItemUseUpdate.mList = new SPlayerUpdateItemUseNode[gainItems.Count];
                for ( int i = 0; i < gainItems.Count; i++ )
                {
                    // Item counts and the list length are cast to ushort for the packet.
                    s.ItemUseUpdate.mList[i].mCount = (ushort)gainItems[i].Count;
                    s.ItemUseUpdate.mList[i].mULid = ItemTypeUtil.ItemTypeToULId( (uint)gainItems[i].Id, 0, 0 );

                    GameContext.GetInstance().AddItemUse( (uint)gainItems[i].Id, (uint)gainItems[i].Count );
                }
            }
            NetworkDispatcher.Send( s );
        }

        /// <summary>
        /// Counter events go first, then costs, then the score packet; no-end maps also report the
        /// reached round before the counter events are flushed.
        /// </summary>
        private void SendStatAllData( bool finished )
        {
            GamePlay gameInstance = GamePlay.Instance;
            if ( gameInstance != null )
            {
                if ( gameInstance.OutlandInfo.MapType == EOutlandType.EOUTLAND_NOEND )
                {
                    CounterTrigger.Instance.NoEndRoundEvent( (uint)SecureInt.CastToInt( gameInstance.RoundCounter ) );
                }
            }
            CounterTrigger.Instance.SendEventToServer( finished );
            SendStatCost();
            SendStatGain( finished );
        }

        /// <summary>
        /// Reads the map id from the running GamePlay, or from mOutlandId when there is none, and
        /// sends the map-enter update. It then sends the server's code for mOutlandType, and for
        /// endless maps also the weapon-piece refresh flag.
        /// </summary>
        private void RequestPlayerMapInfo()
        {
            int outlandid = 10001;
            if ( GamePlay.Instance != null )
            {
                outlandid = GamePlay.Instance.OutlandInfo.MapId;
            }
            else
            {
                outlandid = mOutlandId;
            }
            ChatRequester.SendC2SPlayerInfoUpdate( EPlayerInfoTag.ePlayerInfo_EnterFuben, (ulong)outlandid );
            // mOutlandType must already be set by the calling SendToServer_* method, since the
            // server code is derived from it.
            int serverEnumOutlandType = GameContext.GetInstance().GetServerOutlandType( mOutlandType );
            ChatRequester.SendC2SPlayerInfoUpdate( EPlayerInfoTag.ePlayerInfo_EnterFuben_GameLogic, (ulong)serverEnumOutlandType );
            if ( mOutlandType == EOutlandType.EOUTLAND_ENDLESS )
            {
                ChatRequester.SendC2SPlayerInfoUpdate( EPlayerInfoTag.ePlayerInfo_EnterFuben_RefreshWeaponPiece, 1);
            }
        }

        /********************************** 外界数据发送到该类的进行数据统计地方 **********************************/
        public void InjectKillingEvent( AttackerType attackerType, PawnBase attacker, PawnBase sufferer, int weaponUniqueId, GamePlayTarget.GamePlayTargetType targetType, HitBoxPos hitPos )
        {
            // Only AI pawns whose AI type counts as a monster are recorded; every other kill is
            // ignored.
            if (sufferer is GameAI.AIPawn)
            {
                GameAI.AIPawn AIPawnSufferer = sufferer as GameAI.AIPawn;
                if (GameAI.AITypeTools.IsMonster(AIPawnSufferer.AIType))
                { //怪物 击杀事件
                    // Each monster kill adds one to the total, one to knife kills when the weapon
                    // parses as a melee item, and one to exactly one of headshot or normal kill.
                    AddStatAction(StatActionType.EKillNum, 1);
                    //--------------------------------------------------------------------------
                    ItemType weaponItemType = ItemTypeUtil.ParseItemType(weaponUniqueId);
                    if (weaponItemType == ItemType.EITEM_MELEE)
                    {
                        AddStatAction(StatActionType.EKnifeKill, 1);
                    }
                    //--------------------------------------------------------------------------
                    if (hitPos == HitBoxPos.EHead)
                    {
                        AddStatAction(StatActionType.EHeadShot, 1);
                    }
                    else
                    {
                        AddStatAction(StatActionType.ENormalKill, 1);
                    }
                    //--------------------------------------------------------------------------

                    int lifetime = 0;
                    // The score lookup gets the whole seconds of battle time since the NPC's
                    // BeginDecScoreTime, or 0 if that time was never set.
                    if (AIPawnSufferer.BeginDecScoreTime > 0f)
                    {
                        lifetime = (int)(TimeSource.GetCurrentBattleTime(false) - AIPawnSufferer.BeginDecScoreTime);
                    }
                    int score = CSVData.NPCTemplate.Instance.GetScore(AIPawnSufferer.NpcId, lifetime);
                    Instance.AddStatGain(StatGainType.EScore, score);

                    {//全场击杀无限数处理
                        if ( GamePlay.Instance!=null)
                            if ( GamePlay.Instance.OutlandInfo .MapType==EOutlandType.EOUTLAND_ENDLESS)
                                {
                                BehaviourLocator<UnlimitGameCntView, UISystem.UnlimitGameCntBhvr>.GetInstance().KillNormalMonsterOrRemainerBox ();
                                }
                    }
                    //----------         添加 怪物击杀动画反馈 -------------------------
                    {
                        // The early returns come after all statistics and score are recorded, so
                        // self kills still count; only the combo-kill feedback is skipped.
                        if (attacker == sufferer)
                            return;
                        //玩家 自杀
                        if (attackerType == AttackerType.ESelf)
                            return;
                        BehaviourLocator<ComboKillPanel, ComboKillBhvr>.GetInstance().AddComboKill((uint)weaponUniqueId, hitPos);
                    }
                }
            }
        }

        /// <summary>
        /// The three normal-outland exits need a running GamePlay.Instance to read the map type;
        /// success and failure send finished=true, a break sends false.
        /// </summary>
        public void SendToServer_NormalOutlandFinsihSucceed()
        {
            mOutlandType = GamePlay.Instance.OutlandInfo.MapType;
            mOutlandExitType = OutlandExitType.OET_Success;
            SendStatAllData( true );
            RequestPlayerMapInfo();
        }

        public void SendToServer_NormalOutlandFinishFail()
        {
            mOutlandType = GamePlay.Instance.OutlandInfo.MapType;
            mOutlandExitType = OutlandExitType.OET_Falied;
            SendStatAllData( true );
            RequestPlayerMapInfo();
        }

        public void SendToServer_NormalOutlandBreak()
        {
            mOutlandType = GamePlay.Instance.OutlandInfo.MapType;
            mOutlandExitType = OutlandExitType.OET_Break;
            SendStatAllData( false );
            RequestPlayerMapInfo();
        }

        /// <summary>
        /// Endless exits are always reported as a break, so score is sent as 0 and no completion
        /// analytics fire.
        /// </summary>
        public void SendToServer_EndlessOutlandExit()
        {
            mOutlandType = EOutlandType.EOUTLAND_ENDLESS;
            mOutlandExitType = OutlandExitType.OET_Break;
            SendStatAllData( false );
            RequestPlayerMapInfo();
        }

        /// <summary>
        /// 退出无限地图并发送统计数据至服务器
        /// </summary>
        /// <param name="outlandId">地图ID</param>
        public void SendToServer_EndlessOutlandNotContinue( int outlandId )
        {
            mOutlandId = outlandId;
            SendToServer_EndlessOutlandExit();
        }

        /// <summary>
        /// Ends one endless round. Pending costs are sent and cleared, surviving mercenaries and a
        /// living main character are healed with large amounts, and the round result is sent with
        /// the next round number (counter + 1), score and each mercenary's alive flag.
        /// </summary>
        public void SendToServer_EndlessOutlandReward()
        {
            GamePlay gamePlayInstance = GamePlay.Instance;
            GameAI.AIMercenary mercenary1 = Shortcut.GetPlayerMercenary01();
            GameAI.AIMercenary mercenary2 = Shortcut.GetPlayerMercenary02();
            GameAI.AIMercenary mercenary3 = Shortcut.GetPlayerMercenary03();
            bool mercenary1Alive = false;
            bool mercenary2Alive = false;
            bool mercenary3Alive = false;
            if ( gamePlayInstance != null )
            {
                SendStatCost();
                ClearStatCost();
                int score = GetStatData_Int( StatType.EGameGain, StatGainType.EScore );
                if ( mercenary1 != null )
                {
                    // A mercenary counts as alive when its HP coefficient is above 0; a missing
                    // mercenary reports false.
                    mercenary1Alive = mercenary1.HPHPCoef > 0f;
                    if ( mercenary1Alive )
                        mercenary1.AddHp( 100000000 );
                }
                else
                {
                    mercenary1Alive = false;
                }
                if ( mercenary2 != null )
                {
                    mercenary2Alive = mercenary2.HPHPCoef > 0f;
                    if ( mercenary2Alive )
                        mercenary2.AddHp( 100000000 );
                }
                else
                {
                    mercenary2Alive = false;
                }
                if ( mercenary3 != null )
                {
                    mercenary3Alive = mercenary3.HPHPCoef > 0f;
                    if ( mercenary3Alive )
                        mercenary3.AddHp( 100000000 );
                }
                else
                {
                    mercenary3Alive = false;
                }
                if ( Shortcut.GetMainChar().Health > 0f )
                    Shortcut.GetMainChar().AddHp( 10000000 );
                ChatRequester.SendC2SFubenResult( ( SecureInt.CastToInt( gamePlayInstance.RoundCounter ) + 1 ), score, mercenary1Alive, mercenary2Alive, mercenary3Alive );
            }
            // The map-info requests are sent even when no GamePlay is running, in which case
            // nothing else is sent.
            RequestPlayerMapInfo();
        }

        /// <summary>
        /// 发送奇货消耗至服务器
        /// </summary>
        /// <param name="isSucceed"></param>
        public void HuntingSendStatCost( bool isSucceed )
        {
            if ( isSucceed )
            {
                GamePlay gameInstance = GamePlay.Instance;
                AnalyticsTools.TriggerOutlandStatus( gameInstance.OutlandInfo.ToString(), GameAnalytics.OutlandType.HUNTING, OutlandStatus.Completed );
                ChatRequester.SendC2SPlayerInfoUpdate( GameContext.GetInstance().playerInfoTag, EHuntingExitRes.ReindeerBossKillSucceed );
            }
            else
            {
                GamePlay gameInstance = GamePlay.Instance;
                AnalyticsTools.TriggerOutlandStatus( gameInstance.OutlandInfo.ToString(), GameAnalytics.OutlandType.HUNTING, OutlandStatus.Quit );
                ChatRequester.SendC2SPlayerInfoUpdate( GameContext.GetInstance().playerInfoTag, EHuntingExitRes.UserExit );
            }
            SendStatCost();
            GameFlow.CollectPlayerProperty();
        }
    }

    public class GameStatisticUtil
    {
        /// <summary>
        /// Unboxes as int, then converts to uint. Null, or a boxed value of any other type, gives 0
        /// because the failed cast is caught.
        /// </summary>
        public static uint ParseUint( object obj )
        {
            uint val = 0;
            if ( obj == null )
                return val;
            try
            {
                val = (uint)(int)obj;
            }
            catch ( Exception )
            {
            }
            return val;
        }

        /// <summary>
        /// Returns the boxed int as is; null or any other boxed type gives 0.
        /// </summary>
        public static int ParseInt( object obj )
        {
            int val = 0;
            if ( obj == null )
                return val;
            try
            {
                val = (int)obj;
            }
            catch ( Exception )
            {
            }
            return val;
        }
    }
}
