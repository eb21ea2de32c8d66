/*
 * Holds the daily ranking: world rows keyed by rank, the raw rank nodes, the player's own row and
 * today's flower count. The friend list is rebuilt on each request. The nodes of the player and
 * the player's friends are sorted with the nested comparer and numbered from 1. The static
 * constructor registers a handler that passes rank-page answers to the leave-message window.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gameplay
{
    /// <summary>
    /// <b>玩家资料</b>管理中心。
    /// </summary>
    public sealed partial class DayRankManager : ObClassBase
        , ICharRankData
    {
        /// <summary>
        /// 自身等级信息
        /// </summary>
        private DayRankData selfRankData;
        /// <summary>
        /// Keyed by rank number; GetTopX probes these keys directly.
        /// </summary>
        private Dictionary<int, DayRankData> worldRanks = new Dictionary<int, DayRankData>();
        /// <summary>
        /// Keyed by rank from 1; cleared and refilled on each BuildFriendRankList.
        /// </summary>
        private Dictionary<int, DayRankData> friendRanks = new Dictionary<int, DayRankData>();
        private List<SPlayerInfoRankValueNode> rankNodes = new List<SPlayerInfoRankValueNode>();
        private List<DayRankData> rankList = new List<DayRankData>();
        /// <summary>
        /// 今日获得份数
        /// </summary>
        private uint todayFlowers;
        private DateTime lastFlowerTime;

        /// <summary>
        /// The answer to a message left on the rank row goes to the leave-message window, once for
        /// the whole process.
        /// </summary>
        static DayRankManager()
        {
            // A static constructor runs once per process, so the handler is registered only once.
            global::NetworkDispatcher.GetInstance().Register<PlayerRankPagePacket>(p => BehaviourLocator<LevelRankLeaveWindow, LevelRankLeaveMsgBhvr>.GetInstance().OnLeft(p));
        }

        /// <summary>
        /// 取得自身等级信息
        /// </summary>
        /// <returns></returns>
        public DayRankData GetSelfInfo()
        {
            return selfRankData;
        }
        /// <summary>
        /// A constant-table daily limit minus the flowers already counted today.
        /// </summary>
        public uint FlowersLeft() { return (uint)ConstantTable.GetInt(11376) - todayFlowers; }
        /// <summary>
        /// 取得好友总排行列表
        /// </summary>
        public List<DayRankData> GetTotalRankListForFriend()
        {
            List<DayRankData> l_levelRankDataList = new List<DayRankData>();
            // Calls BuildFriendRankList each time, so the result reflects the current friend list
            // and nodes.
            l_levelRankDataList = BuildFriendRankList();
            return l_levelRankDataList;
        }

        /// <summary>
        /// 取得总排行列表
        /// </summary>
        public List<DayRankData> GetTotalRankListForWorld()
        {
            List<DayRankData> l_levelRankDataList = new List<DayRankData>();
        
            // Follows the dictionary's enumeration order, not rank order.
            foreach (int var_Index in worldRanks.Keys)
            {
                l_levelRankDataList.Add(worldRanks[var_Index]);
            }

            return l_levelRankDataList;
        }

        /// <summary>
        /// 获取指定玩家排名信息
        /// </summary>
        public DayRankData GetRankDataByCid(uint cid)
        {
            // World rows are searched first; friend rows exist only after a friend list has been
            // built.
            foreach (DayRankData data in worldRanks.Values)
            {
                if (data.mRankCid == cid) return data;
            }
            foreach (int key in friendRanks.Keys)
            {
                if (friendRanks[key].mRankCid == cid) return friendRanks[key];
            }
            return null;
            
        }

        /// <summary>
        /// 获取排名前TopX的玩家信息
        /// </summary>
        public List<DayRankData> GetTopX(int x)
        {
            // x is clamped to the row count before probing. With 3 rows and x=10, x becomes 3, so
            // a key above 3 is never checked even if present.
            if (x > worldRanks.Count)
                x = worldRanks.Count;
            List<DayRankData> l_cpTmpList = new List<DayRankData>();
            // Ranks missing between the constant-table start and x are skipped, so the list can be
            // shorter than x.
            for (int i = ConstantTable.GetInt(11408); i <= x; i += ConstantTable.GetInt(11412))
            {
                if (worldRanks.ContainsKey(i))
                {
                    l_cpTmpList.Add(worldRanks[i]);
                }
            }
            return l_cpTmpList;
        }

        /// <summary>
        /// 自身是否在新五名之内
        /// </summary>
        public bool IsSelfInTop6()
        {
            // Turns "mRank exceeds a constant-table value" into 0 or 1 and compares it with
            // another constant-table value; a null selfRankData throws NullReferenceException.
            return (selfRankData.mRank > ConstantTable.GetInt(11416) ? 1 : 0) == ConstantTable.GetInt(11420);

        }
        /// <summary>
        /// Ranks the character and its friends among themselves by value, from 1.
        /// </summary>
        private List<DayRankData> BuildFriendRankList()
        {
            CharacterDataHub hub = GameContext.GetInstance();
            // With no CharacterDataHub the filter keeps nothing; otherwise it keeps the player's
            // own node and friends' nodes.
            List<SPlayerInfoRankValueNode> nodes = rankNodes.FindAll(n => hub != null && (n.mCid == hub.Cid || hub.IsFriend(n.mCid)));
            nodes.Sort(new CmpareSocre());
            friendRanks.Clear();
            List<DayRankData> list = new List<DayRankData>();
            for (int i = 0; i < nodes.Count; i++)
            {
                // Ranks follow the sorted order from 1, so three nodes get ranks 1, 2 and 3.
                DayRankData data = new DayRankData(nodes[i], i + 1);
                friendRanks[data.mRank] = data;
                list.Add(data);
            }
            return list;
        }

        /// <summary>
        /// 分数比较类
        /// </summary> 
        private class CmpareSocre : IComparer<SPlayerInfoRankValueNode>
        {
            /// <summary>
            /// Same rule as the top-level CmpareSocre (value, then cid) but with its own
            /// constant-table return values.
            /// </summary>
            public int Compare(SPlayerInfoRankValueNode a, SPlayerInfoRankValueNode b)
            {
                if (a.mRankValue > b.mRankValue)
                {
                    return ConstantTable.GetInt(11424);
                }
                else if (a.mRankValue < b.mRankValue)
                {
                    return ConstantTable.GetInt(11428);
                }
                else//根据抓取到的cid确定排名顺序
                {
                    if (a.mCid > b.mCid)
                    {
                        return ConstantTable.GetInt(11432);
                    }
                    else if (a.mCid < b.mCid)
                    {
                        return ConstantTable.GetInt(11436);
                    }
                    return 0;
                }

            }


        }
    } 
}
