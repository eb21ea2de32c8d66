using System.Collections.Generic;
using GameBase;
using System;
using Network;
using UnityEngine;
using System.Linq;
using Gameplay;

#region Data define

public partial class CharacterArenaData
{
    /// <summary> 竞技场战报 </summary>
    public partial class BattleRecord : IEndlessDataProvider
    {
        public bool BeAttack;
        public int RankChanged;
        public bool IWin;
        public uint EnemyCid;
        /// <summary>
        /// Unix time in seconds. GetTimeSecsSinceBattleBegin converts it to local time, and
        /// ComBattleRecord orders records by it.
        /// </summary>
        public uint battleTimeStamp;

        /// <summary>
        /// 初始化战报基础数据
        /// </summary>
        /// <param name="record">Record.</param>
        public BattleRecord(SArenaRecord record)
        {
            // This shares one fill path with HandleBattleRecords, which calls SetData again to
            // refresh a record that already exists.
            SetData(record);
        }

        /// <summary>
        /// Takes the server's record: the enemy, the match time, the ranks gained, and from mMode
        /// whether the player was the one attacked (bit 0) and whether the player won (bit 1).
        /// </summary>
        public void SetData(SArenaRecord record)
        {
            EnemyCid = record.mCid;
            battleTimeStamp = record.mMatchTime;
            RankChanged = record.mUpRank;
            BeAttack = (record.mMode & 1) != 0;
            IWin = (record.mMode & 2) != 0;
        }

        /// <summary>
        /// The list gets the record itself as its item.
        /// </summary>
        public object GetData()
        {
            return this;
        }

        /// <summary>
        /// 对手Information
        /// </summary>
        /// <value>The other info.</value>
        public BaseData.PlayerFullInfo OtherInfo
        {
            // This is looked up again on every access and never cached. The name, head, VIP and
            // level properties below fall back to empty or 0 while no info is held.
            get { return GameContext.GetInstance().GetPlayerFullInfo(EnemyCid); }
        }

        /// <summary>
        /// 对手名字
        /// </summary>
        /// <value>The name of the player.</value>
        public string PlayerName
        {
            get { return OtherInfo != null ? OtherInfo.mCName : string.Empty; }
        }

        /// <summary>
        /// 对手头像
        /// </summary>
        /// <value>The head photo URI.</value>
        public string HeadPhotoUri
        {
            // The result is empty both when the info is missing and when the info has no head.
            get { return OtherInfo != null ? (OtherInfo.mHead == null ? string.Empty : OtherInfo.mHead.FullPathUri) : string.Empty; }
        }

        /// <summary>
        /// 对手Vip等级
        /// </summary>
        /// <value>The vip level.</value>
        public int VipLevel
        {
            get { return OtherInfo != null ? OtherInfo.mVLevel : 0; }
        }

        /// <summary>
        /// 对手等级
        /// </summary>
        /// <value>The level.</value>
        public int Level
        {
            get { return OtherInfo != null ? OtherInfo.mLevel : 0; }
        }

        /// <summary>
        /// 获得战报发生时间和客服端当前发生的间隔时间
        /// </summary>
        /// <returns>The time secs since battle begin.</returns>
        public double GetTimeSecsSinceBattleBegin()
        {
            DateTime serverTime = DateTimeUtil.GetServerLocalTimeNow();
            DateTime battleTime = DateTimeUtil.UnixTime2LocalTime(battleTimeStamp);
            // This is negative if the battle stamp is later than the server clock.
            return (serverTime - battleTime).TotalSeconds;
        }

        public string GetPassedTimeStr()
        {
            // Each unit truncates, and the largest nonzero unit wins. For example, 3700 s gives 61
            // min and 1 h, so it reads "1" plus the hour text. 90000 s gives 25 h, so it reads 1
            // day.
            int passedSeconds = (int)GetTimeSecsSinceBattleBegin();
            int passedMinutes = passedSeconds / 60;
            int passedHours = passedMinutes / 60;
            int passedDays = passedHours / 24;

            if (passedDays > 0)
            {
                return string.Format("{0}{1}",passedDays,StaticText.LoadString(StaticText.TextType.ArenaData_DayAgo));
            }

            if (passedHours > 0)
            {
                return string.Format("{0}{1}", passedHours, StaticText.LoadString(StaticText.TextType.ArenaData_HourAgo));
            }

            if (passedMinutes > 0)
            {
                return string.Format("{0}{1}", passedMinutes, StaticText.LoadString(StaticText.TextType.ArenaData_MinuteAgo));
            }

            // Anything under a minute, including a negative gap, is shown in seconds.
            return string.Format("{0}{1}",passedSeconds,StaticText.LoadString(StaticText.TextType.ArenaData_SecondAgo));
        }
    }

    /// <summary>
    /// 竞技场排行榜敌人数据解析
    /// </summary>
    public class ArenaEnemy
    {
        /// <summary>
        /// 敌人的Cid
        /// </summary>
        public uint EnemyCid;

        /// <summary>
        /// 敌人的排名
        /// </summary>
        public uint RankNumber;

        /// <summary>
        /// 初始化敌人的前两个首要参数
        /// </summary>
        /// <param name="node">Node.</param>
        public ArenaEnemy(SArenaPlayerInfoNode node)
        {
            EnemyCid = node.mCid;
            RankNumber = node.mRankNum;
        }

        /// <summary>
        /// 敌人的数据链接
        /// </summary>
        /// <value>The other info.</value>
        public BaseData.PlayerFullInfo OtherInfo
        {
            get { return GameContext.GetInstance().GetPlayerFullInfo(EnemyCid); }
        }

        /// <summary>
        /// 敌人的姓名
        /// </summary>
        /// <value>The name of the player.</value>
        public string PlayerName
        {
            get { return OtherInfo != null ? OtherInfo.mCName : string.Empty; }
        }

        /// <summary>
        /// 敌人头像Uri访问地址
        /// </summary>
        /// <value>The head photo URI.</value>
        public string HeadPhotoUri
        {
            get { return OtherInfo != null ? (OtherInfo.mHead == null ? string.Empty : OtherInfo.mHead.FullPathUri) : string.Empty; }
        }

        /// <summary>
        /// 敌人的战力
        /// </summary>
        /// <value>The power.</value>
        public uint AllAttackPower
        {
            get { return OtherInfo != null ? OtherInfo.mAttack : 0; }
        }

        /// <summary>
        /// 敌人的防御力
        /// </summary>
        /// <value>The protect.</value>
        public uint DefencePower
        {
            get { return OtherInfo != null ? OtherInfo.mDefen : 0; }
        }
    }

    /// <summary>
    /// 对战记录排序
    /// </summary>
    public class ComBattleRecord : IComparer<BattleRecord>
    {
        public int Compare(BattleRecord a, BattleRecord b)
        {
            // This sorts newest first, so a larger timestamp comes before a smaller one.
            return a.battleTimeStamp > b.battleTimeStamp ? -1 : 1;
        }
    }

    /// <summary> 当前最近的战斗记录 </summary>
    private BaseData.PlayerFullInfo mRecentlyEnemy = null;
    public BaseData.PlayerFullInfo RecentlyEnemy
    {
        get
        {
            return this.mRecentlyEnemy;
        }
    }
    public ArenaJoinPacket mRecentlyResult;
    /// <summary> 获取最近的战斗结果 </summary>
    public bool FightResult
    {
        get
        {
            // A join result with Level above 0 counts as a win. mRecentlyResult must be assigned
            // before this is read.
            return mRecentlyResult.Level > 0;
        }
    }
    /// <summary>
    /// 一个其它玩家的Information被lod加载完毕后的回调
    /// </summary>
    /// <param name="enemyCid">Enemy cid.</param>
    public void OnOtherFullInfoCallBack(uint enemyCid)
    {
        mRecentlyEnemy = GameContext.GetInstance().GetPlayerFullInfo(enemyCid);
        // A FullCid of 0 means the enemy's full info is not loaded yet. The method requests it and
        // returns, so no fight starts on this call.
        if (mRecentlyEnemy.FullCid == 0)
        {
            GameContext.GetInstance().RequestOtherPlayerFullInfo(enemyCid, GameContext.GetInstance().OnOtherFullInfoCallBack);
            return;
        }
        
        // do a fight
        GamePlayInitParam param = new GamePlayInitParam();
        // The outland comes from the last join result, so mRecentlyResult must be set before this
        // callback runs.
        param.OutlandId = mRecentlyResult.outlandId;
        param.MainCid = GameContext.GetInstance().CharacterCid;
        GameFlow.GoToNextBattle(param);
    }

    /// <summary>
    /// 处理对战记录列表。
    /// 每次重新获取新的对战纪录，都会同时获得所有纪录的时间戳最大值，因此筛选的方式是：
    ///     判断是否已加载所有对战记录列表，根据记录的时间戳最大值是否大于原本已获得的最大值来判断重置。
    /// </summary>
    /// <param name="records">Records.</param>
    public void HandleBattleRecords(SArenaRecordSet records)
    {
        //已读过战报记录时间戳
        lastRecordTimeStamp = records.mLastReqTime;
        // Records are keyed by match time, so two records with the same time end up as one entry.
        // newestRecordTimeStamp only ever grows here.
        for (int i = 0, iCount = records.mCount; i < iCount; ++i)
        {
            if (mRecords.ContainsKey(records.mList[i].mMatchTime))
            {
                //已经有，则更新
                mRecords[records.mList[i].mMatchTime].SetData(records.mList[i]);
            }
            else
            {
                //没有，则添加
                mRecords.Add(records.mList[i].mMatchTime, new BattleRecord(records.mList[i]));
            }
            //更新最近战报时间戳
            if (records.mList[i].mMatchTime > newestRecordTimeStamp)
            {
                newestRecordTimeStamp = records.mList[i].mMatchTime;
            }
        }
    }

    /// <summary>
    /// 当前已阅读战斗记录
    /// </summary>
    public void RecordHasReaded()
    {
        // All records count as read until a later batch brings a newer match time.
        lastRecordTimeStamp = newestRecordTimeStamp;
    }

    /// <summary>
    /// 是否有未阅读的新战报
    /// </summary>
    /// <returns><c>true</c>, if new battle record was hased, <c>false</c> otherwise.</returns>
    public bool HasNewBattleRecord()
    {
        // True only when some record is newer than the last one marked read.
        return lastRecordTimeStamp < newestRecordTimeStamp;
    }

    /// <summary>
    /// 第一次登陆游戏并读取竞技场数据时，获得冷却时间
    /// </summary>
    /// <param name="restTime">Rest time.</param>
    public void GetCDRestTime(int restTime)
    {
        CDRestTimes = restTime;
    }

    /// <summary>
    /// 挑战冷却时间
    /// </summary>
    public int CDRestTime
    {
        get
        {
            return CDRestTimes;
        }
    }

    /// <summary>
    /// 自身排名
    /// </summary>
    public uint SelfRank
    {
        get
        {
            return selfRankNumber;
        }
    }

    /// <summary>
    /// 重置挑战次数
    /// </summary>
    public uint ResetChallengeChance
    {
        get
        {
            return resetChallengeChance;
        }
    }

    /// <summary>
    /// 处理所有随机择出的Enemy
    /// </summary>
    /// <param name="param">Data.</param>
    public void HandleEnemyData(ArenaPlayerListPacket param)
    {
        // The list is replaced as a whole on each packet. Entries with Cid 0 are empty slots and
        // are skipped.
        enemis.Clear();
        for (int i = 0, iCount = param.PlayerInfos.Length; i < iCount; ++i)
        {
            if (param.PlayerInfos[i].mCid == 0)
                continue;
            
            enemis.Add(new ArenaEnemy(param.PlayerInfos[i]));
        }
    }

    /// <summary>
    /// 每日重置竞技场后的回调
    /// </summary>
    /// <param name="resetTimes">Reset times.</param>
    public void HandleResetChanceData(uint resetTimes)
    {
        resetChallengeChance = resetTimes;
    }

    /// <summary>
    /// 当次数变化后Get到新的Information
    /// </summary>
    /// <param name="challengeTimes">Challenge times.</param>
    /// <param name="lastChallengeTime">Last challenge time.</param>
    public void HandleDayArenaState(int challengeTimes, int lastChallengeTime)
    {
        challengeChance = challengeTimes;
        this.lastChallengeTime = lastChallengeTime;
    }

    /// <summary>
    /// 刷新个人竞技场排行榜信息
    /// </summary>
    /// <param name="info">Info.</param>
    public void HandleArenaRankInfo(SArenaPlayerInfo info)
    {
        selfRankNumber = info.mSelf.mRankNum;
    }

    /// <summary>
    /// 剩余挑战次数
    /// </summary>
    /// <value>The rest chllenge chance.</value>
    public int RestChallengeChance
    {
        get
        {
            // This is the VIP table limit for the current VIP level. When it is 0, the AppConst
            // daily limit is used instead. The result is not clamped, so it is negative if more
            // challenges were used than allowed.
            var maxTimes = CSVData.CharVip.Instance.GetEnterLimit((int)WelfareTab.WelfareTabType.ArenaChange,
                GameContext.GetInstance().VLevel);
            if (maxTimes == 0)
                return AppConst.ArenaMaxDailyChllengeTimes - challengeChance;
            return maxTimes - challengeChance;
        }
    }

    /// <summary>
    /// 当前是否处于冷却时间
    /// </summary>
    /// <returns><c>true</c>, if in cold down time was ised, <c>false</c> otherwise.</returns>
    public bool IsInColdDownTime()
    {
        // Cooldown is judged by the formatted string differing from what SecondToString prints
        // when no time is left.
        return NextChallengeTimeStr() != DateTimeUtil.SecondToString(0, DateTimeUtil.TimeLanguage.Class, DateTimeUtil.TimePrecision.Second);
    }

    /// <summary>
    /// 下一次挑战剩余时间字符串化
    /// </summary>
    /// <returns>The challenge time string.</returns>
    public string NextChallengeTimeStr()
    {
        // Cooldown ends ArenaChallengeColdDownTime seconds after lastChallengeTime. For example,
        // with a 600 s cooldown and the server 450 s past the last challenge, 150 s remain.
        double secs = (DateTimeUtil.UnixTime2LocalTime((uint)(lastChallengeTime + AppConst.ArenaChallengeColdDownTime)) -DateTimeUtil.GetServerLocalTimeNow()).TotalSeconds;
        
        return DateTimeUtil.SecondToString((uint) Math.Max(0, secs), DateTimeUtil.TimeLanguage.Class, DateTimeUtil.TimePrecision.Second);
    }

    /// <summary>
    /// 获取竞技场的幸存者数据
    /// </summary>
    /// <returns>The arena enemis.</returns>
    public List<ArenaEnemy> GetArenaEnemis()
    {
        // Callers get a new list, so changing it leaves enemis intact. The ArenaEnemy objects
        // themselves are shared.
        List<ArenaEnemy> result = enemis.GetRange(0, enemis.Count);
        return result;
    }

    /// <summary>
    /// 获得竞技场战报
    /// </summary>
    /// <returns>The battle records.</returns>
    public List<BattleRecord> GetBattleRecords()
    {
        // The same list instance is returned every time and is cleared by the next call. Copy it
        // if it must outlive that call.
        result.Clear();
        foreach (BattleRecord record in mRecords.Values)
        {
            result.Add(record);
        }
        result.Sort(new ComBattleRecord());
        return result;
    }

    /// <summary>
    /// 在游戏开启之后就是永恒
    /// </summary>
    public void Tick()
    {
    }

    #endregion
    //=============================================================================================
    #region Member

    private int challengeChance;
    private int lastChallengeTime;
    private uint selfRankNumber;
    private uint resetChallengeChance;
    private uint newestRecordTimeStamp;
    private uint lastRecordTimeStamp;

    //冷却时间
    private int CDRestTimes;

    //竞技场挑战列表
    private List<ArenaEnemy> enemis = new List<ArenaEnemy>();
    private List<BattleRecord> result = new List<BattleRecord>();
    private Dictionary<uint, BattleRecord> mRecords = new Dictionary<uint, BattleRecord>();
    private bool hasNewBattleRecord;
    private float time;

    private float requestInterval = 1f;

    #endregion
    //=============================================================================================T
    #region function

    /// <summary>
    /// The arena's answers: new opponents, a challenge accepted (its outland) and the day's
    /// challenge and reset counts. Registered once for the process; they go to the arena data of
    /// the character now playing.
    /// </summary>
    static CharacterArenaData()
    {
        NetworkDispatcher.GetInstance().Register<ArenaPlayerListPacket>(p => Current().HandleEnemyData(p));
        NetworkDispatcher.GetInstance().Register<ArenaJoinPacket>(p => Current().OnChallengeAccepted(p));
        NetworkDispatcher.GetInstance().Register<ArenaVotePacket>(p =>
        {
            Current().HandleDayArenaState((int)p.Target, Current().lastChallengeTime);
            Current().HandleResetChanceData(p.VoteType);
        });
    }

    private static CharacterArenaData Current()
    {
        return GameContext<CharacterArenaData>.instance;
    }

    /// <summary>
    /// Asks the server for new opponents (ArenaStartPacket); it answers with ArenaPlayerListPacket.
    /// </summary>
    public void RequestChangeEnemy()
    {
        SessionManager.GetInstance().Send(new ArenaStartPacket());
    }

    /// <summary>
    /// Challenges an opponent (ArenaCountPacket: Cid the opponent); a character with no chance
    /// left is refused here, one still cooling down by the server. The server answers with
    /// ArenaJoinPacket.
    /// </summary>
    public bool RequestChallenge(ArenaEnemy enemy)
    {
        if (RestChallengeChance <= 0)
        {
            return false;
        }
        ArenaCountPacket packet = new ArenaCountPacket();
        packet.Cid = enemy.EnemyCid;
        SessionManager.GetInstance().Send(packet);
        return true;
    }

    /// <summary>
    /// Buys the day's challenges back (ArenaBanPacket); the server answers with ArenaVotePacket
    /// (Target the challenges used, VoteType the resets used).
    /// </summary>
    public void RequestResetChallengeChance()
    {
        SessionManager.GetInstance().Send(new ArenaBanPacket());
    }

    /// <summary>
    /// The server took the challenge: one chance is used now, and the fight begins once the
    /// opponent's info is known.
    /// </summary>
    private void OnChallengeAccepted(ArenaJoinPacket packet)
    {
        mRecentlyResult = packet;
        HandleDayArenaState(challengeChance + 1, (int)DateTimeUtil.Time2ServerUnixTime_DefaultUTC(DateTime.UtcNow));
        OnOtherFullInfoCallBack(packet.Cid);
    }

    #endregion

}
