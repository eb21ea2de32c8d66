using System.Collections.Generic;

namespace Gameplay
{
    /// <summary>
    /// The week's challenge (endless mode) ranking as the server last sent it: the world rows in
    /// the server's order and the character with its friends ranked among themselves.
    /// </summary>
    public sealed class WeekNoEndRankCache : ObClassBase
        , INoEndRankData
    {
        private List<SPlayerInfoRankWeekNode> rankNodes = new List<SPlayerInfoRankWeekNode>();

        /// <summary>
        /// The ranking comes in the RankWeekInfo section of the player info; it is taken once for
        /// the whole process, into the cache of the character now playing.
        /// </summary>
        static WeekNoEndRankCache()
        {
            global::NetworkDispatcher.GetInstance().Register<PlayerFullInfoPacket>(p =>
            {
                WeekNoEndRankCache cache = GameContext<WeekNoEndRankCache>.instance;
                if (cache != null && p.RankWeekInfo != null && p.RankWeekInfo.mRankList != null)
                {
                    cache.UpdateData(p.RankWeekInfo);
                }
            });
        }

        public void UpdateData(SPlayerInfoRankWeek info)
        {
            rankNodes = new List<SPlayerInfoRankWeekNode>(info.mRankList);
            BhvrViewBase<PKRankKey, PKRankBhvr>.GetInstance().Refresh();
        }

        /// <summary>The first x world rows.</summary>
        public List<WeekNoEndRankData> TopFive(int x)
        {
            List<WeekNoEndRankData> list = GetTotalRankListForWorld();
            return list.GetRange(0, System.Math.Min(x, list.Count));
        }

        public List<WeekNoEndRankData> GetTotalRankListForWorld()
        {
            return rankNodes.ConvertAll(n => new WeekNoEndRankData(n));
        }

        /// <summary>
        /// The character and its friends ranked among themselves by value, highest first, from 0
        /// (the friend tab shows ranks zero-based).
        /// </summary>
        public List<WeekNoEndRankData> GetTotalRankListForFriend()
        {
            CharacterDataHub hub = GameContext.GetInstance();
            List<SPlayerInfoRankWeekNode> nodes = rankNodes.FindAll(n => hub != null && (n.mCid == hub.Cid || hub.IsFriend(n.mCid)));
            nodes.Sort((a, b) => b.mRankValue.CompareTo(a.mRankValue));
            List<WeekNoEndRankData> list = new List<WeekNoEndRankData>();
            for (int i = 0; i < nodes.Count; i++)
            {
                list.Add(new WeekNoEndRankData(nodes[i], i));
            }
            return list;
        }
    }
}
