/*
 * Keeps the client's copy of a character's quests, server-defined activity templates, double-exp
 * and double-coin event flags and liveness reward flags, filled from server info nodes through the
 * UpdateData overloads. Quests share one dictionary: normal quests are keyed by quest id, counter
 * nodes by counter type id, and activity nodes by activity id. Activity nodes for double-exp or
 * double-coin counters become event flags instead of quests. Init must run before Tick does
 * anything: it starts a once-a-day cycle that clears activity quests and asks the server for them
 * again. Finished activity quests that cannot be handed in at once are held in a queue until the
 * send methods run.
 */
using System;
using System.Collections.Generic;
using Gameplay;
using Network;
using UISystem;
using UnityEngine;

public partial class CharacterQuestData : ObNPMemberBase
{
    //奖励领取状态
    public uint RewardBitFlag;

    //来自服务器的 活跃数据
    public uint ActivityScoreFromServer = 0;

    /// <summary>
    /// Time.time when the current refresh cycle started; Tick measures the elapsed seconds from
    /// here.
    /// </summary>
    private float checkTime;

    /// <summary>
    /// Seconds between refresh cycles, set by Init to ClientConst.SECOND_OF_DAY.
    /// </summary>
    private float delayTime;

    /// <summary>
    /// False until Init runs, so Tick returns at once before that.
    /// </summary>
    private bool isCheckSystem;

    /// <summary>
    /// Set by ReAskActivityQuest and cleared by ReAskActivityQuestFinish, so a second list request
    /// is not sent while one is still outstanding.
    /// </summary>
    private bool reAskActivityQuestSecond;

    /// <summary>
    /// The key is the quest id for quest nodes, the counter type id for counter nodes and the
    /// activity id for activity nodes. These ids share one key space, so an equal id from two
    /// sources updates the same entry.
    /// </summary>
    private Dictionary<uint, Quest> mTaskDic = new Dictionary<uint, Quest>();

    /// <summary>
    /// Only the presence of a key matters. Entries are added by UpdateData(SPlayerInfoActivityNode)
    /// and removed only by ClearActivityQuests; Dictionary.Add throws if the same event arrives
    /// again before that clear.
    /// </summary>
    private Dictionary<EEventId, bool> mEventDic = new Dictionary<EEventId, bool>();

    //活动任务模板
    private Dictionary<uint, ActivityTempNode> mActTempNodeDic = new Dictionary<uint, ActivityTempNode>();

    // 活动任务首次领完请求
    private List<Quest> activityQuestSubmitQueue = new List<Quest>();

    /// <summary>
    /// Replaces the whole mask, so any bit not set in the new value reads as not taken.
    /// </summary>
    public void SetRewardBitFlag(uint bits)
    {
        RewardBitFlag = bits;
    }

    /// <summary>
    /// rewardId is 1-based and maps to bit rewardId-1, masked to 0..31. For example, rewardId 3
    /// reads bit 2. rewardId 33 wraps to bit 0, the same bit as reward 1. rewardId 0 underflows to
    /// -1, which masks to bit 31.
    /// </summary>
    public bool IsRewardGot(uint rewardId)
    {
        var bit = (int) (rewardId - 1);
        return ((RewardBitFlag >> (bit & 0x1f)) & 1) == 1;
    }

    /// <summary>
    /// Does not read RewardBitFlag; the result comes from the score and the reward state held by
    /// GameContext.
    /// </summary>
    public bool IsRewardTip()
    {
        return HasRewardCanGet();
    }

    /// <summary>
    /// For a known quest, the new state goes through Quest.UpdateState, which can hand in or queue
    /// a finished activity quest. A quest created here never raises the tip, even when it arrives
    /// already finished.
    /// </summary>
    public void UpdateData(SPlayerInfoQuestNode node)
    {
        if (mTaskDic.ContainsKey(node.mQid))
        {
            // The state is read before the update so that only a change into EFinish is noticed,
            // not a quest that was already finished.
            ETaskState before = mTaskDic[node.mQid].State;
            mTaskDic[node.mQid].UpdateState((ETaskState) node.mState);
            // A quest that reaches its count in a later update raises the tip.
            if (before < ETaskState.EFinish && mTaskDic[node.mQid].State == ETaskState.EFinish)
            {
                BehaviourLocator<AchieveTipWindow, GetAchieveTipBhvr>.GetInstance().ShowTip(false);
            }
            // Deadline and counter are overwritten on every update, not only when the quest is
            // created.
            mTaskDic[node.mQid].mDeadEnd = node.mDeadEnd;
            mTaskDic[node.mQid].CounterId = node.mCounterId;
        }
        else
        {
            var quest = new Quest(node.mQid);
            quest.UpdateState((ETaskState) node.mState);
            quest.CounterId = node.mCounterId;
            quest.mDeadEnd = node.mDeadEnd;
            mTaskDic.Add(quest.TaskId, quest);
        }
    }

    /// <summary>
    /// mDeadEnd values 0 and -1 mean the quest never expires. Any other value is compared, in Unix
    /// seconds, with the server's UTC now; for example, a deadline of 1000 is removed once now
    /// reaches 1001.
    /// </summary>
    public void ClearExpiredQuest()
    {
        var currentServerTime = DateTimeUtil.GetServerUTCTimeNow();
        var serverTimeStamp = DateTimeUtil.Time2UnixTime_DefaultUTC(currentServerTime);
        var nowTime = (uint) serverTimeStamp;

        // Keys are collected first because removing from the dictionary while enumerating its Keys
        // would break the enumeration.
        var removetList = new List<uint>();
        foreach (var questId in mTaskDic.Keys)
        {
            if (mTaskDic[questId].mDeadEnd != 0)
            {
                if (mTaskDic[questId].mDeadEnd != -1)
                {
                    if (nowTime > mTaskDic[questId].mDeadEnd)
                    {
                        removetList.Add(questId);
                    }
                }
            }
        }

        for (var i = 0; i < removetList.Count; i++)
        {
            var result = mTaskDic.Remove(removetList[i]);
        }
    }

    /// <summary>
    /// Only ActivityQuest counts hand-ins; for a plain Quest the call does nothing. Unknown ids are
    /// ignored.
    /// </summary>
    public void UpdateSubmitTimes(uint mTaskid)
    {
        if (mTaskDic.ContainsKey(mTaskid))
        {
            mTaskDic[mTaskid].UpdateSubmitTimes();
        }
    }

    /// <summary>
    /// Unknown ids are ignored; no quest is created here.
    /// </summary>
    public void UpdateData(uint mTaskid, ETaskState state)
    {
        if (mTaskDic.ContainsKey(mTaskid))
        {
            mTaskDic[mTaskid].UpdateState(state);
        }
    }

    /// <summary>
    /// A new entry is a Quest whose TaskId is the counter type id; it starts in EGoing, with its
    /// table row looked up by that id.
    /// </summary>
    public void UpdateData(SPlayerInfoCounterNode node)
    {
        if (mTaskDic.ContainsKey(node.mCounterTypeId))
        {
            mTaskDic[node.mCounterTypeId].CounterId = node.mCounterId;
        }
        else
        {
            var quest = new Quest(node.mCounterTypeId);
            quest.CounterId = node.mCounterId;
            mTaskDic.Add(quest.TaskId, quest);
        }
    }

    /// <summary>
    /// The counter's table row decides the path. Double-exp and double-coin counters only set event
    /// flags, and every other node creates or refreshes an ActivityQuest under its activity id.
    /// </summary>
    public void UpdateData(SPlayerInfoActivityNode aQuest)
    {
        var counterData = TaskCounterCsv.Instance.GetCounterById(aQuest.mCounterId);
        if ((EEventId)counterData.EventId == EEventId.EDoubleExp || (EEventId)counterData.EventId == EEventId.EDoubleCoin)
        {
            if ((EEventId)counterData.EventId == EEventId.EDoubleExp)
            {
                mEventDic.Add(EEventId.EDoubleExp, true);
            }
            else
            {
                mEventDic.Add(EEventId.EDoubleCoin, true);
            }
        }
        else
        {
            if (mTaskDic.ContainsKey(aQuest.mAid))
            {
                (mTaskDic[aQuest.mAid] as ActivityQuest).Update(aQuest);
            }
            else
            {
                var question = new ActivityQuest(aQuest);
                mTaskDic.Add(question.TaskId, question);
            }
        }
    }

    /// <summary>
    /// An existing template is updated in place rather than replaced. An ActivityQuest that has
    /// already cached this object therefore sees the new limits and texts.
    /// </summary>
    public void UpdateData(SPlayerInfoActTempNode actTempNode)
    {
        if (mActTempNodeDic.ContainsKey(actTempNode.mAid))
        {
            mActTempNodeDic[actTempNode.mAid].Update(actTempNode);
        }
        else
        {
            var atmNode = new ActivityTempNode(actTempNode);
            mActTempNodeDic.Add(actTempNode.mAid, atmNode);
        }
    }

    /// <summary>
    /// Logs an error and returns null when no template with this id has arrived yet.
    /// </summary>
    public ActivityTempNode GetActTempNode(uint questId)
    {
        if (mActTempNodeDic.ContainsKey(questId))
        {
            return mActTempNodeDic[questId];
        }
        else
        {
            Debug.LogError("Not exit this Quest:" + questId);
        }
        return null;
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public Quest GetTaskById(uint questId)
    {
        if (mTaskDic.ContainsKey(questId))
        {
            return mTaskDic[questId];
        }

        return null;
    }

    /// <summary>
    /// Hidden quests, as decided by IsHideQuest, are left out of the result.
    /// </summary>
    public List<Quest> GetTaskByCircleType(EQuestCycleType type)
    {
        var result = new List<Quest>();
        foreach (var task in mTaskDic.Values)
        {
            if (task.GetCircleType() == type)
            {
                if (!task.IsHideQuest)
                {
                    result.Add(task);
                }
            }
        }

        return result;
    }

    public List<Quest> GetTaskByQuestType(EQuestType questType)
    {
        var result = new List<Quest>();
        foreach (var task in mTaskDic.Values)
        {
            if (task.GetQuestType() == questType)
            {
                if (!task.IsHideQuest)
                {
                    result.Add(task);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// A child quest counts only when it is finished and its parent is EDoned. A child whose
    /// parent is not in the dictionary does not count.
    /// </summary>
    public int CountCanGetRewardQuestNumber(EQuestType questType)
    {
        // Example: parent 10 in EDoned with child 11 in EFinish gives 1. If parent 10 is only in
        // EFinish, the child is not counted.
        var num = 0;
        foreach (var task in mTaskDic.Values)
        {
            if (task.GetQuestType() == questType)
            {
                if (!task.IsHideQuest)
                {
                    if (task.QuestData.ParentId == 0)
                    {
                        if (task.State == ETaskState.EFinish)
                        {
                            num += 1;
                        }
                    }
                    else
                    {
                        if (mTaskDic.ContainsKey(task.QuestData.ParentId)
                            && mTaskDic[task.QuestData.ParentId].State == ETaskState.EDoned
                            && task.State == ETaskState.EFinish)
                        {
                            num += 1;
                        }
                    }
                }
            }
        }

        return num;
    }

    /// <summary>
    /// Same rule as the overload above, but quests of every type are counted.
    /// </summary>
    public int CountCanGetRewardQuestNumber()
    {
        var num = 0;
        foreach (var task in mTaskDic.Values)
        {
            if (task.IsHideQuest)
            {
                continue;
            }

            if (task.QuestData.ParentId == 0)
            {
                if (task.State == ETaskState.EFinish)
                {
                    num += 1;
                }
            }
            else
            {
                if (mTaskDic.ContainsKey(task.QuestData.ParentId)
                    && mTaskDic[task.QuestData.ParentId].State == ETaskState.EDoned
                    && task.State == ETaskState.EFinish)
                {
                    num += 1;
                }
            }
        }

        return num;
    }

    /// <summary>
    /// Entries are not de-duplicated; the same quest can be queued twice.
    /// </summary>
    public void AddToActivitySendQueue(Quest data)
    {
        activityQuestSubmitQueue.Add(data);
    }

    /// <summary>
    /// Hands in only queued quests that are activity quests still in EFinish at send time. It then
    /// empties the whole queue, main-line entries included.
    /// </summary>
    public void SendActivityQuestSubmit()
    {
        foreach (var temp in activityQuestSubmitQueue)
        {
            if (temp.GetQuestType() == EQuestType.EActivity)
            {
                if (temp.State == ETaskState.EFinish)
                {
                    ChatRequester.SubmitTask(temp.TaskId);
                }
            }
        }

        activityQuestSubmitQueue.Clear();
    }

    /// <summary>
    /// Shares the activity queue. Submits finished main-line quests, then removes only the
    /// main-line entries from the queue.
    /// </summary>
    public void SendAllMainQuestSubmit()
    {
        foreach (var temp in activityQuestSubmitQueue)
        {
            if (temp.GetQuestType() == EQuestType.EMainLine)
            {
                if (temp.State == ETaskState.EFinish)
                {
                    ChatRequester.SubmitTask(temp.TaskId);
                }
            }
        }

        activityQuestSubmitQueue.RemoveAll(q => q.GetQuestType() == EQuestType.EMainLine);
    }

    /// <summary>
    /// Checks every quest, hidden ones included, and stops at the first one in EFinish.
    /// </summary>
    public bool HasQuestFinished()
    {
        foreach (var quest in mTaskDic.Values)
        {
            if (quest.State == ETaskState.EFinish)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Resets the counter of each removed quest through GameContext. Activity quests and event
    /// flags stay.
    /// </summary>
    public void ClearNonActivityQuests()
    {
        var removeList = new List<uint>();
        foreach (var quest in mTaskDic.Values)
        {
            if (quest.GetQuestType() != EQuestType.EActivity)
            {
                GameContext.GetInstance().ResetCounter(quest.CounterId);
                removeList.Add(quest.TaskId);
            }
        }

        var i = 0;
        while (i < removeList.Count)
        {
            var result = mTaskDic.Remove(removeList[i]);
            i += 1;
        }
    }

    /// <summary>
    /// Also clears the event flags, so a double bonus stays off until the server sends its activity
    /// node again.
    /// </summary>
    public void ClearActivityQuests()
    {
        var removeList = new List<uint>();
        foreach (var quest in mTaskDic.Values)
        {
            if (quest.GetQuestType() == EQuestType.EActivity)
            {
                GameContext.GetInstance().ResetCounter(quest.CounterId);
                removeList.Add(quest.TaskId);
            }
        }

        var i = 0;
        while (i < removeList.Count)
        {
            var result = mTaskDic.Remove(removeList[i]);
            i += 1;
        }

        mEventDic.Clear();
    }

    //是否有奖励可以领取
    public bool HasRewardCanGet()
    {
        // Returns true at the first reward whose NeedScore the total score reaches and that is not
        // yet taken. For example, with score 60, needs of 30, 60 and 90, and the 30 reward taken,
        // the 60 reward gives true.
        var datas = ActivityRewardCsv.Instance.GetRewardList();
        for (var i = 0; i < datas.Count; i++)
        {
            if (GameContext.GetInstance().HadTotalScore >= datas[i].NeedScore)
            {
                if (!GameContext.GetInstance().IsRewardGot(datas[i].Id))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void Init()
    {
        // Starting the clock now puts the first refresh one full delayTime after Init.
        checkTime = Time.time;
        delayTime = ClientConst.SECOND_OF_DAY;
        isCheckSystem = true;
        // Registration is static and happens only on the first Init of any instance.
        RegisterReplies();
    }

    /// <summary>
    /// Static, so the flag is shared by all instances.
    /// </summary>
    private static bool sRepliesRegistered;

    /// <summary>
    /// Registers, once for all characters, the replies to a quest handed in and to a liveness box
    /// taken; they change the quests of the character now playing.
    /// </summary>
    private static void RegisterReplies()
    {
        if (sRepliesRegistered)
        {
            return;
        }
        sRepliesRegistered = true;
        NetworkDispatcher.GetInstance().Register<PlayerActTempPacket>(OnSubmitTask);
        NetworkDispatcher.GetInstance().Register<PlayerCounterListPacket>(OnActivityReward);
    }

    /// <summary>
    /// A quest was handed in: ActivityId is the quest, Step its state now; the open task windows
    /// show it.
    /// </summary>
    public static void OnSubmitTask(PlayerActTempPacket packet)
    {
        // Handlers act on GameContext.Quest, not on the instance that registered them; a null
        // value means there is no character, and the packet is ignored.
        CharacterQuestData quests = GameContext.Quest;
        if (quests == null)
        {
            return;
        }
        // The hand-in count rises before the state is applied, so the daily-limit check sees the
        // new count. For example, with DaySubmit 3 and today's count going from 2 to 3, a finished
        // state becomes EDoned.
        quests.UpdateSubmitTimes(packet.ActivityId);
        quests.UpdateData(packet.ActivityId, (ETaskState)packet.Step);
        TaskView.GetInstance().Refresh();
        ActivateTaskWindow.GetInstance().Refresh();
        GameHallWindow.GetInstance().RefreshLivenessTip();
    }

    /// <summary>
    /// A liveness box was taken: Count is the reward flags now, Flags the box taken.
    /// </summary>
    public static void OnActivityReward(PlayerCounterListPacket packet)
    {
        CharacterQuestData quests = GameContext.Quest;
        if (quests == null)
        {
            return;
        }
        quests.SetRewardBitFlag(packet.Count);
        ActivateTaskWindow.GetInstance().Refresh();
        GameHallWindow.GetInstance().RefreshLivenessTip();
    }

    public void Tick()
    {
        if (!isCheckSystem)
        {
            return;
        }

        // The clock is checked only while the game hall is active, so a refresh that falls due
        // elsewhere runs on the first tick back in the hall.
        if (!BehaviourLocator<GameHallWindow, GameHallBhvr>.GetInstance().isActive)
        {
            return;
        }

        if (Time.time - checkTime > delayTime)
        {
            // The clock restarts before clearing and re-asking, so the next cycle is a full
            // delayTime later.
            checkTime = Time.time;
            ClearActivityQuests();
            ReAskActivityQuest();
        }
    }

    //一天拉一次
    public void ReAskActivityQuest()
    {
        // Skips the request while an earlier one is still waiting for ReAskActivityQuestFinish.
        if (reAskActivityQuestSecond)
        {
            return;
        }

        reAskActivityQuestSecond = true;
        ChatRequester.AskPlayerStateInfo(EPlayerInfoTag.Activity, 0);
        ChatRequester.AskPlayerStateInfo(EPlayerInfoTag.Counter, 0);
    }

    /// <summary>
    /// Clears the guard, then asks for the details of each visible activity quest. requestIdCount
    /// is set to the number of requests sent and requestFailedCount to zero before they go out.
    /// </summary>
    public void ReAskActivityQuestFinish()
    {
        reAskActivityQuestSecond = false;
        var finishQuests = GetTaskByQuestType(EQuestType.EActivity);
        ChatRequester.requestIdCount = finishQuests.Count;
        ChatRequester.requestFailedCount = 0;
        for (var i = 0; i < finishQuests.Count; i++)
        {
            ChatRequester.AskPlayerStateInfo(EPlayerInfoTag.Activity, finishQuests[i].TaskId);
        }
    }

    /// <summary>
    /// Both flags give EDoubleBonus, one flag gives its own type, and no flag gives ENoneBonus.
    /// </summary>
    public DoubleBonusType GetActivityBonusType()
    {
        if (mEventDic.ContainsKey(EEventId.EDoubleExp))
        {
            if (mEventDic.ContainsKey(EEventId.EDoubleCoin))
            {
                return DoubleBonusType.EDoubleBonus;
            }
        }

        if (mEventDic.ContainsKey(EEventId.EDoubleExp))
        {
            return DoubleBonusType.EOnlyDoubleExp;
        }

        if (mEventDic.ContainsKey(EEventId.EDoubleCoin))
        {
            return DoubleBonusType.EOnltDoubleCoin;
        }
        return DoubleBonusType.ENoneBonus;
    }

    public enum DoubleBonusType
    {
        EOnlyDoubleExp, //只有多倍经验
        EOnltDoubleCoin, //只有多倍金币
        EDoubleBonus, //同时有多倍经验，和多倍金币
        ENoneBonus //没有
    }

    public partial class Quest : IComparable<Quest>, IEndlessDataProvider
    {
        /// <summary>
        /// The key under which the quest is kept in the owning dictionary.
        /// </summary>
        public uint TaskId;

        /// <summary>
        /// The counter that holds progress for a plain Quest; ActivityQuest looks up its counter by
        /// TaskId instead.
        /// </summary>
        public uint CounterId;

        /// <summary>
        /// Ordered state. Base UpdateState only ever raises it.
        /// </summary>
        public ETaskState State;

        /// <summary>
        /// Unix seconds of expiry; 0 and -1 mean no expiry.
        /// </summary>
        public int mDeadEnd;

        public ushort mSubmitCount;

        /// <summary>
        /// The table row; for an ActivityQuest it is a blank row with only QuestType set.
        /// </summary>
        public QuestCsv.QuestData QuestData;

        /// <summary>
        /// Used by ActivityQuest, which fills every field in Update.
        /// </summary>
        public Quest()
        {
        }

        /// <summary>
        /// New quests start in EGoing, with their row read from QuestCsv.
        /// </summary>
        public Quest(uint questId)
        {
            TaskId = questId;
            QuestData = QuestCsv.Instance.GetQuestData(questId);
            State = ETaskState.EGoing;
        }

        /// <summary>
        /// The base treats all quests as equal; ActivityQuest overrides this.
        /// </summary>
        public virtual int CompareTo(Quest quest)
        {
            return 0;
        }

        /// <summary>
        /// The quest is its own data item for the endless list.
        /// </summary>
        public object GetData()
        {
            return this;
        }

        /// <summary>
        /// Logs an error and gives 0 when no counter is found.
        /// </summary>
        public virtual uint Count
        {
            get
            {
                if (CounterData == null)
                {
                    Debug.LogError("not find CounterData:" + CounterId);
                    return 0;
                }

                return CounterData.Count;
            }
        }

        public EQuestCycleType GetCircleType()
        {
            return QuestData.CircleType;
        }

        public EQuestType GetQuestType()
        {
            return QuestData.QuestType;
        }

        /// <summary>
        /// A quest whose table row sets QuestSwitch is kept out of the lists and counts; quests
        /// without it (activity quests among them) show.
        /// </summary>
        public bool IsHideQuest
        {
            get { return !QuestData.IsQuestControlBySwitch; }
        }

        /// <summary>
        /// Looked up anew from GameContext on each read, not cached.
        /// </summary>
        public virtual CharacterCounterData.Counter CounterData
        {
            get { return GameContext.GetInstance().GetCounterData(CounterId); }
        }


        public virtual void UpdateSubmitTimes()
        {
        }

        /// <summary>
        /// Hand-in happens only on a change from below EFinish to EFinish, and never while the
        /// current state is EPreGoing. Activity quests are handed in at once outside a match when
        /// the requester allows it; otherwise they are queued through GameContext.
        /// </summary>
        public virtual void UpdateState(ETaskState state)
        {
            //doing状态下，服务器同步下来完成状态下，触发领奖并计数。
            if (State != ETaskState.EPreGoing)
            {
                if (State < ETaskState.EFinish && state == ETaskState.EFinish)
                {
                    if (QuestData != null)
                    {
                        if (QuestData.QuestType == EQuestType.EActivity)
                        {
                            //向服务器提交任务

                            if (!GameFlow.IsGaming() && ChatRequester.CanSubmitTask())
                            {
                                ChatRequester.SubmitTask(TaskId);
                            }
                            else
                            {
                                GameContext.GetInstance().AddToActivitySendQueue(this);
                            }
                        }
                    }
                }
            }

            // States only rise. For example, EGoing arriving after EFinish leaves EFinish.
            if (state > State)
            {
                State = state;
            }
        }

        public virtual QuestRewardCsv.RewardData GetRewardData()
        {
            return QuestData.GetRewardData();
        }

        /// <summary>
        /// Empty when TaskTemplate has no entry for this task and counter pair.
        /// </summary>
        public virtual string QuestDesc
        {
            get
            {
                var TaskData = TaskTemplate.Instance.GetQuestData(TaskId, CounterId);
                return TaskData != null ? TaskData.Description : string.Empty;
            }
        }

        public virtual string QuestName
        {
            get
            {
                var TaskData = TaskTemplate.Instance.GetQuestData(TaskId, CounterId);
                return TaskData != null ? TaskData.Name : string.Empty;
            }
        }
    }

    /// <summary>
    /// Activity quest built from server nodes. Its name, description, reward, sort weight and
    /// hand-in limits come from the matching ActivityTempNode.
    /// </summary>
    public class ActivityQuest : Quest
    {
        /// <summary>
        /// Cached on the first read of ActTempNode. Until then it stays null and UpdateState skips
        /// the limit checks.
        /// </summary>
        ActivityTempNode templateNode = null;

        /// <summary>
        /// Hand-in counts from the server node, raised locally by UpdateSubmitTimes until the next
        /// node overwrites them.
        /// </summary>
        private uint todaySubmit = 0;

        private uint sumSubmit = 0;

        public ActivityQuest(SPlayerInfoActivityNode node)
        {
            Update(node);
        }

        /// <summary>
        /// Looks the template up lazily; a null result is not cached, so the next read tries again.
        /// </summary>
        public ActivityTempNode ActTempNode
        {
            get
            {
                if (templateNode == null)
                {
                    templateNode = GameContext.GetInstance().GetActTempNode(TaskId);
                }

                return templateNode;
            }
        }

        /// <summary>
        /// Between a quest in EGoing and one in any other state, the EGoing quest sorts after.
        /// Otherwise the higher SortWeight sorts after. Two finished quests, or a tie in weight,
        /// give -1.
        /// </summary>
        public override int CompareTo(Quest quest)
        {
            var targetQuest = quest as ActivityQuest;
            if (State == ETaskState.EFinish)
            {
                if (targetQuest.State == ETaskState.EFinish)
                {
                    return -1;
                }
            }

            if (State == ETaskState.EGoing && targetQuest.State != ETaskState.EGoing)
            {
                return 1;
            }

            if (State != ETaskState.EGoing && targetQuest.State == ETaskState.EGoing)
            {
                return -1;
            }

            if (ActTempNode.SortWeight > targetQuest.ActTempNode.SortWeight)
            {
                return 1;
            }

            return -1;
        }

        /// <summary>
        /// Same as the base, but the counter is found by TaskId, and the error log names TaskId.
        /// </summary>
        public override uint Count
        {
            get
            {
                if (CounterData == null)
                {
                    Debug.LogError("not find CounterData:" + TaskId);
                    return 0;
                }

                return CounterData.Count;
            }
        }

        /// <summary>
        /// Both counts rise together after a hand-in reply.
        /// </summary>
        public override void UpdateSubmitTimes()
        {
            sumSubmit++;
            todaySubmit++;
        }

        /// <summary>
        /// Raises the state first. Then, if the template is cached and EFinish arrived, the daily
        /// and total limits decide what happens. Below both limits, the counter is cleared and the
        /// quest goes back to EGoing for another round. At the daily limit it becomes EDoned.
        /// Unlike the base, nothing is handed in or queued. For example, with limits of 3 per day
        /// and 10 in total, counts of 1 and 4 reset the quest, and a daily count of 3 ends it.
        /// </summary>
        public override void UpdateState(ETaskState state)
        {
            if (state > State)
            {
                State = state;
            }

            if (templateNode != null)
            {
                if (state == ETaskState.EFinish)
                {
                    if (sumSubmit < templateNode.SumSubmit && todaySubmit < templateNode.DaySubmit)
                    {
                        CounterData.ClearCount();
                        State = ETaskState.EGoing;
                    }

                    //如果当天交付达到了上限，则任务为已完成
                    if (todaySubmit >= templateNode.DaySubmit)
                    {
                        State = ETaskState.EDoned;
                    }
                }
            }
        }

        /// <summary>
        /// Counter looked up by TaskId, not CounterId.
        /// </summary>
        public override CharacterCounterData.Counter CounterData
        {
            get { return GameContext.GetInstance().GetCounterData(TaskId); }
        }

        /// <summary>
        /// QuestData becomes a blank row marked EActivity so that type filters work. The state is
        /// applied before the hand-in counts are overwritten, so any limit check uses the previous
        /// counts.
        /// </summary>
        public void Update(SPlayerInfoActivityNode node)
        {
            TaskId = node.mAid;
            QuestData = new QuestCsv.QuestData();
            QuestData.QuestType = EQuestType.EActivity;
            UpdateState((ETaskState) node.mState);
            CounterId = node.mCounterId;
            todaySubmit = node.mDaySubmit;
            sumSubmit = node.mSumSubmit;
        }

        public override QuestRewardCsv.RewardData GetRewardData()
        {
            return ActTempNode.mReward;
        }

        public override string QuestDesc
        {
            get { return ActTempNode.TaskDesc; }
        }

        public override string QuestName
        {
            get { return ActTempNode.TaskName; }
        }
    }

    /// <summary>
    /// Server-sent template for one activity quest: reward, limits, texts and sort weight.
    /// </summary>
    public class ActivityTempNode
    {
        public QuestRewardCsv.RewardData mReward;

        public uint MaxCount;

        public uint Aid;

        public uint CounterId;

        /// <summary>
        /// Per-day hand-in limit used by ActivityQuest.UpdateState.
        /// </summary>
        public uint DaySubmit;

        /// <summary>
        /// Total hand-in limit used by ActivityQuest.UpdateState.
        /// </summary>
        public uint SumSubmit;

        public string TaskName;
        public string TaskDesc;

        /// <summary>
        /// Used by ActivityQuest.CompareTo; a higher weight sorts later.
        /// </summary>
        public uint SortWeight;

        public ActivityTempNode(SPlayerInfoActTempNode node)
        {
            Update(node);
        }

        /// <summary>
        /// mMsg is split on '_'. For example, "A_B_C" gives name A and description B, and any
        /// further parts are ignored. With no '_', both name and description take the whole text
        /// and an error is logged.
        /// </summary>
        public void Update(SPlayerInfoActTempNode node)
        {
            mReward = new QuestRewardCsv.RewardData(node.mReward);
            MaxCount = node.mMaxCount;
            Aid = node.mAid;
            CounterId = node.mCounterId;
            DaySubmit = node.mDaySubmitLimit;
            SumSubmit = node.mSumSubmitLimit;
            SortWeight = node.mWeight;
            var splits = node.mMsg.Split('_');
            if (splits.Length < 2)
            {
                Debug.LogError("Quest config Error:" + node.mMsg);
                TaskDesc = splits[0];
            }
            else
            {
                TaskDesc = splits[1];
            }

            TaskName = splits[0];
        }
    }
}
