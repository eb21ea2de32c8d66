using System.Collections.Generic;

namespace Gameplay
{
    /// <summary>
    /// The character's friends with their energy-gift state, the players asking to be friends, the
    /// players the character asked and the players the server suggests, and today's energy-gift
    /// counts. The four sections follow the four friend tags letter for letter: R (RFriend) the
    /// friends, B (RBeFriend) the players asking, A (RApplyFriend) the players asked, P (RPushFriend)
    /// the suggested players.
    /// </summary>
    public sealed class FriendData : ObClassBase
    {
        public Dictionary<uint, global::BaseData.FriendInfo> Friends = new Dictionary<uint, global::BaseData.FriendInfo>();
        public List<uint> Applicants = new List<uint>();
        public List<uint> Requested = new List<uint>();
        public List<uint> Pushed = new List<uint>();

        /// <summary>
        /// The friend tags, in the order the friends window's lists show them.
        /// </summary>
        public static readonly EPlayerInfoTag[] FriendTags = { EPlayerInfoTag.E_PlayerInfoTag_RFriend, EPlayerInfoTag.E_PlayerInfoTag_RBeFriend, EPlayerInfoTag.E_PlayerInfoTag_RApplyFriend, EPlayerInfoTag.E_PlayerInfoTag_RPushFriend };

        /// <summary>
        /// The replies of the friend requests are handled once for the whole process, on the data
        /// of the character now playing.
        /// </summary>
        static FriendData()
        {
            global::NetworkDispatcher.GetInstance().Register<PlayerFeedBackPacket>(p => Current(d => d.OnFeedBack(p)));
            global::NetworkDispatcher.GetInstance().Register<PlayerStatPacket>(p => Current(d => d.OnSentEnergy(p)));
            global::NetworkDispatcher.GetInstance().Register<PlayerMessagePacket>(p => BhvrViewBase<SearchFriendPanel, UISystem.SearchFriendBhvr>.GetInstance().OnSearched(p));
        }

        private static void Current(System.Action<FriendData> action)
        {
            FriendData data = GameContext<FriendData>.instance;
            if (data != null)
            {
                action(data);
            }
        }

        /// <summary>
        /// Asks the server for the four friend sections again.
        /// </summary>
        public static void RequestLists()
        {
            foreach (EPlayerInfoTag tag in FriendTags)
            {
                ChatRequester.AskPlayerStateInfo(tag, 0);
            }
        }

        /// <summary>
        /// The answer to a friend request, an answer to an application or a delete (Kind the error
        /// code, 0 when done): a refusal is shown, a change makes the lists be asked for again.
        /// </summary>
        public void OnFeedBack(PlayerFeedBackPacket packet)
        {
            if (packet.Kind != (ushort)EErrorCode.E_ECode_Succeed)
            {
                ServerMessageHandler.HandleMessage((EErrorCode)packet.Kind);
                return;
            }
            RequestLists();
        }

        /// <summary>
        /// The answer to an energy gift (Value the friend, Kind the error code): a gift given counts
        /// for today, and the friends are asked for again for their new gift state.
        /// </summary>
        public void OnSentEnergy(PlayerStatPacket packet)
        {
            if (packet.Kind != (ushort)EErrorCode.E_ECode_Succeed)
            {
                ServerMessageHandler.HandleMessage((EErrorCode)packet.Kind);
                return;
            }
            SendEnergyToday++;
            ChatRequester.AskPlayerStateInfo(EPlayerInfoTag.E_PlayerInfoTag_RFriend, 0);
            BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.GiveEnergySuccess));
        }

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
                // A friend not known yet is asked for, and named once its info has come.
                friend.Name = GameContext.GetInstance().getNameByCid(node.mCid);
                GameContext.GetInstance().GetOtherPlayerInfo(node.mCid, cid => friend.Name = GameContext.GetInstance().getNameByCid(cid));
                friend.mIsEnergy = node.mIsEnergy != 0;
                friend.mIsGiveEnergy = node.mIsGiveEnergy != 0;
                friend.energyRemainTime = node.mEnergyTick;
                Friends[node.mCid] = friend;
            }
        }

        public void UpdateData(SPlayerInfoPFriend info)
        {
            Pushed.Clear();
            if (info.mList != null)
            {
                foreach (SPlayerInfoPFriendNode node in info.mList)
                {
                    Pushed.Add(node.mCid);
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
            Applicants.Clear();
            if (info.mList != null)
            {
                foreach (SPlayerInfoBFriendNode node in info.mList)
                {
                    Applicants.Add(node.mCid);
                }
            }
        }
    }
}
