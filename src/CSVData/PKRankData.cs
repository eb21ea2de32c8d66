/*
 * Declares PKRankData, one rank's settings: its floor and ceiling, win and loss changes, daily
 * limits and weekly awards.
 */
using UnityEngine;

namespace CSVData
{
    public class PKRankData
    {
        public uint id;
        public string rankName;
        public uint winHideRank;
        public uint LoseHideRank;
        public uint rankFloor;
        public uint rankCeiling;
        public uint winAdd;
        public uint addDelta;
        public uint loseReduce;
        public uint reduceDelta;
        public uint threeWindAdd;
        public uint mvpAdd;
        public uint dailyRankLimit;
        public uint dailyFeatsLimit;
        public uint weekAwardName;
        /// <summary>
        /// Both award arrays are created with length 3 along with the object.
        /// </summary>
        public uint[] weekAward = new uint[3];
        public uint[] weekAwardCnt = new uint[3];
    }
}
