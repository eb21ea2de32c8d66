/*
 * Keeps the character's achievements, keyed by achievement id, and derives stars, score and what
 * can be claimed from them. Server nodes arrive through the UpdateData overloads. Counter nodes
 * link an achievement to its counter, and achievement nodes raise its state. The reward reply
 * handled by OnSubmitAchieve raises the state again and stores the server's score. States only
 * move forward, because UpdateState ignores lower values. The claim checks walk the AchieveCsv
 * groups and the ActivityRewardCsv list, reading state through the current character's hub in
 * GameContext.
 */
using System.Collections.Generic;
using UnityEngine;
using Gameplay;

public class CharacterAchieveData : ObNPMemberBase
{
    /// <summary>
    /// 某个成就
    /// </summary>
    public class Achieve
    {
        public uint AchieveId;

        /// <summary>
        /// Stays 0 until a counter node sets it, and the CounterId getter treats 0 as unset.
        /// </summary>
        private uint mCounterId;

        //成就状态
        public ETaskState State;

        /// <summary>
        /// 所属成就的数据
        /// </summary>
        public AchieveCsv.AchieveData AchieveData;

        //=================================================
        public Achieve( uint achieveId)
        {
            AchieveId = achieveId;
            AchieveData = AchieveCsv.Instance.GetDataByAchieveId(achieveId);
            // The state stays WAITING until an achievement node or a reward reply raises it.
            State = ETaskState.WAITING;
        }

        /// <summary>
        /// 计数器Id
        /// </summary>
        public uint CounterId
        {
            get
            {
                // This logs when no counter id was stored.
                if (mCounterId <= 0)
                {
                    Debug.LogError("成就ID:"+mCounterId);
                }
                
                return mCounterId;
            }
            set
            {
                mCounterId = value;
            }
        }
        
        /// <summary>
        /// 计数器的计数值
        /// </summary>
        public uint Count
        {
            get
            {
                // Reads the counter through the current character's hub on every call, so the
                // value is live. A missing counter logs and yields 0, and reading CounterId also
                // logs when the id is 0.
                CharacterCounterData.Counter counter = GameContext.GetInstance().GetCounterData(CounterId);
                if (counter == null)
                {
                    Debug.LogError("counter is null:" + CounterId);
                    return 0;
                }

                return counter.Count;
            }
        }

        public CharacterCounterData.Counter CounterData
        {
            get
            {
                return GameContext.GetInstance().GetCounterData(CounterId);
            }
        }

        public void UpdateState(ETaskState state)
        {
            // Relies on the numeric order of ETaskState. A stored COUNT_FINISHED is kept when a
            // late WAITING or COUNTING arrives, and is replaced by FINISHED.
            if (state > State)
                State = state;
        }

        /// <summary>
        /// 成就描述
        /// </summary>
        /// <value>The achieve desc.</value>
        public string AchieveDesc
        {
            get
            {
                // The text comes from TaskTemplate, not AchieveCsv, and a missing entry gives an
                // empty string.
                TaskTemplate.TaskTemplateData task = TaskTemplate.Instance.GetAchieveDataById(AchieveId);
                return task == null ? string.Empty : task.Description;
            }
        }

        /// <summary>
        /// 成就名字
        /// </summary>
        /// <value>The name of the achieve.</value>
        public string AchieveName
        {
            get
            {
                TaskTemplate.TaskTemplateData task = TaskTemplate.Instance.GetAchieveDataById(AchieveId);
                return task == null ? string.Empty : task.Name;
            }
        }
    }

    /// <summary>
    /// Static, so the reply handler is registered once per process, however many characters'
    /// achievement data are created.
    /// </summary>
    private static bool sRepliesRegistered;

    /// <summary>
    /// Registers, once for all characters, the reply to an achievement's reward taken.
    /// </summary>
    public CharacterAchieveData()
    {
        if (!sRepliesRegistered)
        {
            sRepliesRegistered = true;
            NetworkDispatcher.GetInstance().Register<PlayerCounterPacket>(OnSubmitAchieve);
        }
    }

    /// <summary>
    /// An achievement's reward was taken: Id is the achievement, Kind its state now and Value the
    /// achievement score.
    /// </summary>
    public static void OnSubmitAchieve(PlayerCounterPacket packet)
    {
        // Targets whichever CharacterAchieveData GameContext holds now, not the instance that
        // registered the handler. With none, the packet is dropped.
        CharacterAchieveData data = GameContext<CharacterAchieveData>.instance;
        if (data == null)
        {
            return;
        }
        // Sets the state first, then the server's score, then refreshes the task view so it sees
        // both. AchieveScoreFromServer is kept apart from GetAchieveScore, which sums locally.
        data.UpdateData(packet.Id, (ETaskState)packet.Kind);
        data.AchieveScoreFromServer = (uint)packet.Value;
        TaskView.GetInstance().Refresh();
    }

    #region Data define

    /// <summary>
    /// Holds one bit per reward id, read by IsRewardGot.
    /// </summary>
    public uint RewardBitFlag;
    public uint AchieveScoreFromServer;

    //成就数据存储的地方
    private Dictionary<uint, Achieve> achieves = new Dictionary<uint, Achieve>();

    public bool IsRewardGot(uint rewardId)
    {
        // Reward ids start at 1, so id 3 tests bit 2 and a flag of 0b100 reads as got. The shift
        // is masked to 0–31, so id 0 maps to bit 31 and id 33 wraps back to bit 0.
        int index = (int)rewardId - 1;
        return ((int)(RewardBitFlag >> (index & 0x1f)) & 0x00000001) == 0x00000001;
    }

    public void UpdateData(uint mTaskid, ETaskState state)
    {
        // Ids not yet known are ignored here; only the node overloads create entries.
        if (achieves.ContainsKey(mTaskid))
        {
            achieves[mTaskid].UpdateState(state);
        }
    }

    public void UpdateData(SPlayerInfoCounterNode node)
    {
        // The counter node's type id is used as the achievement id. An unseen one creates the
        // achievement, which starts at WAITING.
        if (achieves.ContainsKey(node.mCounterTypeId))
        {
            achieves[node.mCounterTypeId].CounterId = node.mCounterId;
        }
        else
        {
            Achieve achieve = new Achieve( node.mCounterTypeId);
            achieve.CounterId = node.mCounterId;
            achieves.Add(achieve.AchieveId, achieve);
        }
    }

    public void UpdateData(SPlayerInfoAchieveNode node)
    {
        if (achieves.ContainsKey(node.mAid))
        {
            ETaskState before = achieves[node.mAid].State;
            achieves[node.mAid].UpdateState((ETaskState)node.mAchieveState);
            // An achievement that reaches its count in a later update raises the tip.
            if (before < ETaskState.COUNT_FINISHED && achieves[node.mAid].State == ETaskState.COUNT_FINISHED)
            {
                BehaviourLocator<AchieveTipWindow, UISystem.GetAchieveTipBhvr>.GetInstance().ShowTip(true);
            }
        }
        else
        {
            // A first-seen achievement takes its state without the tip, so the initial load raises
            // no tip.
            Achieve achieve = new Achieve( node.mAid);
            achieve.UpdateState((ETaskState)node.mAchieveState);
            achieves.Add(achieve.AchieveId, achieve);
        }
    }

    /// <summary>
    /// 通过Id获取成就
    /// </summary>
    /// <param name="achieveId">Achieve identifier.</param>
    public Achieve GetAchieveData(uint achieveId)
    {
        // Returns null for ids the server never sent.
        if (achieves.ContainsKey(achieveId))
        {
            return achieves[achieveId];
        }

        return null;
    }

    /// <summary>
    /// 当前 已经获得的星星数量（成就状态已完成的数量）
    /// </summary>
    /// <returns>The star number.</returns>
    public uint GetStarNumber()
    {
        uint starNumber = 0;
        foreach (uint id in achieves.Keys)
        {
            // Each achievement at FINISHED or above counts as one star.
            if (achieves[id].State >= ETaskState.FINISHED)
                starNumber += 1;
        }
        
        return starNumber;
    }

    /// <summary> 获取成就积分 转字符串 </summary>
    public string GetAchieveScoreLabelText()
    {
        // Shows the locally summed score, not AchieveScoreFromServer.
        return GetAchieveScore().ToString();
    }

    /// <summary>
    /// 可领取的次数
    /// </summary>
    /// <returns>The rewardable achieve number.</returns>
    public int CountRewardableAchieveNum()
    {
        // Counts at most one per group. Groups whose final achievement is FINISHED are skipped.
        // Inside a group, achievements are walked in table order, and the first COUNT_FINISHED
        // adds 1 and ends that group. Example: states FINISHED, COUNT_FINISHED, COUNT_FINISHED
        // count as 1.
        int rst = 0;
        List<AchieveCsv.AchieveGroup> achieveGroups = AchieveCsv.Instance.GetAchieveGroups();
        for (int i = 0; i < achieveGroups.Count; i++)
        {
            //首先，对当前种类进行判断，如果种类已经结束，则直接跳过
            if (achieveGroups[i].GetFinalAchieveState() == ETaskState.FINISHED)
                continue;
            //遍历当前种类的数据项进行创建
            List<AchieveCsv.AchieveData> ags = achieveGroups[i].Achieves;
            for (int j = 0; j < ags.Count; j++)
            {
                CharacterAchieveData.Achieve achieve =
                    GameContext.GetInstance().GetAchieveData(ags[j].AchieveId);

                //正常情况下，这里是不存在null的情况的
                if (achieve == null)
                    break;

                // A missing achievement or one below COUNTING ends the group's walk. COUNTING and
                // FINISHED entries are passed over to the next one.
                if (achieve.State < ETaskState.COUNTING)
                    break;
                if (achieve.State == ETaskState.COUNT_FINISHED)
                {
                    rst += 1;
                    break;
                }
            }
        }

        return rst;
    }

    /// <summary>
    /// 是否有至少一个成就任务领取
    /// </summary>
    /// <returns><c>true</c> if this instance has achieve finished; otherwise, <c>false</c>.</returns>
    public bool HasAchieveFinished()
    {
        // Does the same walk as CountRewardableAchieveNum but returns true at the first claimable
        // achievement.
        List<AchieveCsv.AchieveGroup> achieveGroups = AchieveCsv.Instance.GetAchieveGroups();
        for (int i = 0; i < achieveGroups.Count; i++)
        {
            //首先，对当前种类进行判断，如果种类已经结束，则直接跳过
            if (achieveGroups[i].GetFinalAchieveState() == ETaskState.FINISHED)
                continue;
            //遍历当前种类的数据项进行创建
            List<AchieveCsv.AchieveData> ags = achieveGroups[i].Achieves;
            for (int j = 0; j < ags.Count; j++)
            {
                CharacterAchieveData.Achieve achieve =
                    GameContext.GetInstance().GetAchieveData(ags[j].AchieveId);

                //正常情况下，这里是不存在null的情况的
                if (achieve == null)
                    break;

                if (achieve.State < ETaskState.COUNTING)
                    break;
                if (achieve.State == ETaskState.COUNT_FINISHED)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 是否有成就等级礼包可以领取
    /// </summary>
    /// <returns><c>true</c> if this instance has reward can get; otherwise, <c>false</c>.</returns>
    public bool HasRewardCanGet()
    {
        List<ActivityRewardCsv.RewardData> list = ActivityRewardCsv.Instance.GetRewardList();
        for (int i = 0; i < list.Count; i++)
        {
            // A reward can be taken when the summed score reaches its NeedScore and its bit is
            // clear; both come from the current character's hub. Example: score 120 with NeedScore
            // 100 and the bit clear gives true.
            if (GameContext.GetInstance().GetAchieveScore() >= list[i].NeedScore)
            {
                if (!GameContext.GetInstance().IsRewardGot(list[i].Id))
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 计算当前的积分
    /// </summary>
    /// <returns>The achieve score.</returns>
    public uint GetAchieveScore()
    {
        uint score = 0;
        foreach (Achieve achieve in achieves.Values)
        {
            // Only achievements exactly at FINISHED add their AchieveScore; COUNT_FINISHED ones
            // add nothing.
            if (achieve.State == ETaskState.FINISHED)
                score += achieve.AchieveData.AchieveScore;
        }

        return score;
    }
    #endregion
}
