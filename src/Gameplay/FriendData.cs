using System.Collections.Generic;

namespace Gameplay
{
    /// <summary>
    /// The character's friends with their energy-gift state, the players asking to be friends, the
    /// players the character asked and the blocked players, and today's energy-gift counts.
    /// </summary>
    public sealed class FriendData : ObClassBase
    {
        public Dictionary<uint, global::BaseData.FriendInfo> Friends = new Dictionary<uint, global::BaseData.FriendInfo>();
        public List<uint> Applicants = new List<uint>();
        public List<uint> Requested = new List<uint>();
        public List<uint> Blocked = new List<uint>();

        /// <summary>
        /// Energy gifts sent today and energy received today.
        /// </summary>
        public int SendEnergyToday;
        public int GetEnergyToday;

        public void UpdateData(SPlayerInfoRFriend info)
        {
            SendEnergyToday = info.mSendEnergy;
            GetEnergyToday = info.mGetEnergy;
            Friends.Clear();
            if (info.mList == null)
            {
                return;
            }
            foreach (SPlayerInfoRFriendNode node in info.mList)
            {
                global::BaseData.FriendInfo friend = new global::BaseData.FriendInfo();
                friend.Cid = node.mCid;
                friend.mIsEnergy = node.mIsEnergy != 0;
                friend.mIsGiveEnergy = node.mIsGiveEnergy != 0;
                friend.energyRemainTime = node.mEnergyTick;
                Friends[node.mCid] = friend;
            }
        }

        public void UpdateData(SPlayerInfoPFriend info)
        {
            Applicants.Clear();
            if (info.mList != null)
            {
                foreach (SPlayerInfoPFriendNode node in info.mList)
                {
                    Applicants.Add(node.mCid);
                }
            }
        }

        public void UpdateData(SPlayerInfoAFriend info)
        {
            Requested.Clear();
            if (info.mList != null)
            {
                foreach (SPlayerInfoAFriendNode node in info.mList)
                {
                    Requested.Add(node.mCid);
                }
            }
        }

        public void UpdateData(SPlayerInfoBFriend info)
        {
            Blocked.Clear();
            if (info.mList != null)
            {
                foreach (SPlayerInfoBFriendNode node in info.mList)
                {
                    Blocked.Add(node.mCid);
                }
            }
        }
    }
}
