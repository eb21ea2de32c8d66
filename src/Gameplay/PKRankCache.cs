using System.Collections.Generic;

namespace Gameplay
{
    /// <summary>
    /// PK系统排名
    /// </summary>
    public sealed partial class PKRankCache : ObClassBase
        , IPKRankData
    {

        private PKRankData selfRankData;
        private System.Collections.Generic.Dictionary<uint, PKRankData> worldRanks = new System.Collections.Generic.Dictionary<uint, PKRankData>();
        private System.Collections.Generic.Dictionary<uint, PKRankData> friendRanks = new System.Collections.Generic.Dictionary<uint, PKRankData>();
        private System.Collections.Generic.List<SPlayerInfoRankValueNode> rankNodes = new System.Collections.Generic.List<SPlayerInfoRankValueNode>();

        /// <summary>
        /// The ranking asked for last (power or PK) comes in the RankValueInfo section of the player
        /// info; it is taken once for the whole process, into the cache of the character now playing.
        /// </summary>
        static PKRankCache()
        {
            global::NetworkDispatcher.GetInstance().Register<PlayerFullInfoPacket>(p =>
            {
                PKRankCache cache = GameContext<PKRankCache>.instance;
                if (cache != null && p.RankValueInfo != null && p.RankValueInfo.mRankList != null)
                {
                    cache.UpdateData(p.RankValueInfo);
                }
            });
        }

        /// <summary>
        /// Takes the rows of a ranking, keyed by their rank as the world list reads them, and the
        /// character's own row.
        /// </summary>
        public void UpdateData(SPlayerInfoRankValue info)
        {
            rankNodes = new System.Collections.Generic.List<SPlayerInfoRankValueNode>(info.mRankList);
            worldRanks.Clear();
            selfRankData = null;
            foreach (SPlayerInfoRankValueNode node in rankNodes)
            {
                PKRankData data = new PKRankData(node);
                worldRanks[(ushort)data.mRank] = data;
                if (data.mWSelf != null)
                {
                    selfRankData = data;
                }
            }
            BhvrViewBase<PKRankKey, PKRankBhvr>.GetInstance().Refresh();
        }

        /// <summary>
        /// Keeps only entries whose rank, cast to ushort, is also a key in worldRanks, so entries
        /// whose rank has no matching key are left out. Output follows dictionary order, not rank
        /// order.
        /// </summary>
        public System.Collections.Generic.List<PKRankData> GetTotalRankListForWorld()
        {
            System.Collections.Generic.List<PKRankData> l_pkRankDataList = new System.Collections.Generic.List<PKRankData>();
            foreach (System.Collections.Generic.KeyValuePair<uint, PKRankData> l_var_Pair in worldRanks)
            {

                if (worldRanks.ContainsKey((ushort)l_var_Pair.Value.mRank))
                {
                    l_pkRankDataList.Add(l_var_Pair.Value);

                }
            }
            return l_pkRankDataList;
        }
        /// <summary>
        /// The initial empty list is discarded in favour of BuildFriendRankList's result.
        /// </summary>
        public System.Collections.Generic.List<PKRankData> GetTotalRankListForFriend()
        {
            System.Collections.Generic.List<PKRankData> l_pkRankDataList = new System.Collections.Generic.List<PKRankData>();
            l_pkRankDataList = BuildFriendRankList();
            return l_pkRankDataList;
        }

        /// <summary>
        /// Ranks the character and its friends among themselves by value, from 0 as the world ranks are (the row shows the rank + 1).
        /// </summary>
        private System.Collections.Generic.List<PKRankData> BuildFriendRankList()
        {
            CharacterDataHub hub = GameContext.GetInstance();
            System.Collections.Generic.List<SPlayerInfoRankValueNode> nodes = rankNodes.FindAll(n => hub != null && (n.mCid == hub.Cid || hub.IsFriend(n.mCid)));
            nodes.Sort(new CmpareSocre());
            friendRanks.Clear();
            System.Collections.Generic.List<PKRankData> list = new System.Collections.Generic.List<PKRankData>();
            for (int i = 0; i < nodes.Count; i++)
            {
                PKRankData data = new PKRankData(nodes[i], i);
                friendRanks[data.mCid] = data;
                list.Add(data);
            }
            return list;
        }

        /// <summary>
        /// Always returns an empty list.
        /// </summary>
        public System.Collections.Generic.List<PKRankData> TopFive()
        {
            System.Collections.Generic.List<PKRankData> l_pkRankDataList = new System.Collections.Generic.List<PKRankData>();
            return l_pkRankDataList;
        }

    }
}
