// Stand-in for the game server's social side: friends (requests, answers, deletes, energy gifts,
// search), the chat channels, the airship help requests asked of the character and agreed, the
// message on the character's rank row and the rankings, answered from what the server keeps of each
// character.
using System;
using System.Collections.Generic;
using System.Linq;
using Gameplay;

namespace GameServer
{
    public sealed partial class Character
    {
        /// <summary>Friends, each with the day (days since 1970) the character last gave it energy, -1 never.</summary>
        public Dictionary<uint, long> Friends = new Dictionary<uint, long>();

        /// <summary>The players asking to be friends (RBeFriend) and the players the character asked (RApplyFriend).</summary>
        public List<uint> Askers = new List<uint>();
        public List<uint> Asked = new List<uint>();

        /// <summary>Energy gifts given and taken on EnergyDay.</summary>
        public long EnergyDay;
        public ushort EnergySent;
        public ushort EnergyGot;

        /// <summary>
        /// The values the rankings order by besides the power (computed from the worn equipment): the
        /// week's endless score and the arena score, set where the areas that reach them record them.
        /// </summary>
        public uint NoEndScore;
        public uint ArenaScore;

        /// <summary>The value ranking (power or arena) the character asked for last, sent in each player info.</summary>
        public byte RankTag;

        /// <summary>The airship help requests the character may agree to, in the order the client lists them.</summary>
        public List<SPlayerInfoAirShipHelpNode> HelpRequests = new List<SPlayerInfoAirShipHelpNode>();
    }

    public sealed partial class Server
    {
        /// <summary>The chat lines of each channel, their mTime the channel's growing index.</summary>
        private readonly Dictionary<byte, List<SChatInfoNode>> mChannels = new Dictionary<byte, List<SChatInfoNode>>();

        /// <summary>The room each room line (EChatType_Group) was said in, by its index.</summary>
        private readonly Dictionary<ulong, PvpRoom> mRoomLines = new Dictionary<ulong, PvpRoom>();

        private void RegisterSocial()
        {
            Info(FillSocial);
            On<PlayerCoinAckPacket>(OnAskFriend);
            On<PlayerMessageAckPacket>(OnAnswerFriend);
            On<PlayerStatAckPacket>(OnGiveEnergy);
            On<PlayerNoticePacket>(OnSearch);
            On<ChatInfoAckPacket>(OnChat);
            On<PlayerLevelAckPacket>(OnChatPoll);
            On<PlayerAirShipHelpAckPacket>(OnAgreeHelp);
            On<PlayerRankNameAckPacket>(OnRankMessage);
        }

        /// <summary>
        /// The energy a friend's gift carries. No table the client reads gives it, so the stand-in
        /// keeps its own here.
        /// </summary>
        private const ushort GiftEnergy = 5;

        private static long Today()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400;
        }

        /// <summary>Starts a new day's energy counts; the gifts given today.</summary>
        private static int EnergyToday(Character character)
        {
            if (character.EnergyDay != Today())
            {
                character.EnergyDay = Today();
                character.EnergySent = 0;
                character.EnergyGot = 0;
            }
            return character.EnergySent;
        }

        /// <summary>The energy gifts taken today.</summary>
        private static int EnergyGotToday(Character character)
        {
            EnergyToday(character);
            return character.EnergyGot;
        }

        /// <summary>
        /// A friend's energy gift: a friend message (E_MailType_Friend) of EMAIL_SUB_TYPE_FRIEND_GIVE_ENERGY,
        /// the giver's cid its text and its item's count the energy, as the client's messages read it.
        /// </summary>
        private static bool IsEnergyGift(SPlayerInfoMailNode mail)
        {
            return mail.mMailType == (byte)EMailType.E_MailType_Friend && mail.mModeId == (byte)EMAIL_SUB_TYPE.EMAIL_SUB_TYPE_FRIEND_GIVE_ENERGY;
        }

        /// <summary>The friend sections, the airship help requests, the rankings and the mood of the character.</summary>
        private void FillSocial(Character character, PlayerFullInfoPacket info)
        {
            EnergyToday(character);
            List<SPlayerInfoRFriendNode> friends = new List<SPlayerInfoRFriendNode>();
            foreach (KeyValuePair<uint, long> friend in character.Friends)
            {
                SPlayerInfoRFriendNode node = new SPlayerInfoRFriendNode();
                node.mCid = friend.Key;
                node.mIsGiveEnergy = 1;
                node.mIsEnergy = (byte)(friend.Value == Today() ? 0 : 1);
                node.mEnergyTick = friend.Value == Today() ? (uint)((Today() + 1) * 86400) : 0;
                friends.Add(node);
            }
            info.RecallFriendInfo.mList = friends.ToArray();
            info.RecallFriendInfo.mCount = (byte)friends.Count;
            info.RecallFriendInfo.mSendEnergy = character.EnergySent;
            info.RecallFriendInfo.mGetEnergy = character.EnergyGot;
            info.BlockFriendInfo.mList = character.Askers.Select(cid => new SPlayerInfoBFriendNode { mCid = cid }).ToArray();
            info.BlockFriendInfo.mCount = (byte)character.Askers.Count;
            info.AcceptedFriendInfo.mList = character.Asked.Select(cid => new SPlayerInfoAFriendNode { mCid = cid }).ToArray();
            info.AcceptedFriendInfo.mCount = (byte)character.Asked.Count;
            info.PendingFriendInfo = new SPlayerInfoPFriend();
            info.PendingFriendInfo.mList = mWorld.Characters.Values.Where(other => other != character && !character.Friends.ContainsKey(other.Id)
                && !character.Askers.Contains(other.Id) && !character.Asked.Contains(other.Id)).Select(other => new SPlayerInfoPFriendNode { mCid = other.Id }).ToArray();
            info.PendingFriendInfo.mCount = (byte)info.PendingFriendInfo.mList.Length;
            info.AirShipHelpInfo = new SPlayerInfoAirShipHelp();
            info.AirShipHelpInfo.mList = character.HelpRequests.ToArray();
            if (info.Count == (byte)EPlayerInfoTag.E_PlayerInfoTag_RankPowerEx || info.Count == (byte)EPlayerInfoTag.E_PlayerInfoTag_RankArena)
            {
                character.RankTag = info.Count;
            }
            if (character.RankTag != 0)
            {
                Func<Character, uint> value = c => character.RankTag == (byte)EPlayerInfoTag.E_PlayerInfoTag_RankArena ? c.ArenaScore : Power(c);
                info.RankValueInfo = new SPlayerInfoRankValue();
                info.RankValueInfo.mRankList = Ranked(value).Select((c, rank) => new SPlayerInfoRankValueNode { mCid = c.Id, mRankIndex = (sbyte)rank, mRankValue = value(c) }).ToList();
                info.RankValueInfo.mRankCountWorld = (byte)info.RankValueInfo.mRankList.Count;
                info.RankValueInfo.mRankCountFriend = (byte)info.RankValueInfo.mRankList.Count(node => node.mCid == character.Id || character.Friends.ContainsKey(node.mCid));
            }
            info.RankWeekInfo = new SPlayerInfoRankWeek();
            info.RankWeekInfo.mRankList = Ranked(c => c.NoEndScore).Select((c, rank) => new SPlayerInfoRankWeekNode { mCid = c.Id, mRankIndex = (sbyte)rank, mRankValue = c.NoEndScore }).ToList();
            info.RankWeekInfo.mRankCountWorld = (byte)info.RankWeekInfo.mRankList.Count;
            info.RankWeekInfo.mRankCountFriend = (byte)info.RankWeekInfo.mRankList.Count(node => node.mCid == character.Id || character.Friends.ContainsKey(node.mCid));
        }

        /// <summary>
        /// The characters the server holds, highest value first (the earlier made first among equals),
        /// as many as a rank index (sbyte, from 0) numbers.
        /// </summary>
        private List<Character> Ranked(Func<Character, uint> value)
        {
            return mWorld.Characters.Values.OrderByDescending(value).ThenBy(c => c.Id).Take(sbyte.MaxValue + 1).ToList();
        }

        /// <summary>
        /// The power of a character as the client computes it (CharacterDataHub.GetAttack plus
        /// GetDefense): the combat power of the worn main and deputy weapons, helmet and armour.
        /// </summary>
        private uint Power(Character character)
        {
            EEquipPos[] worn = { EEquipPos.EEP_WEAPON, EEquipPos.EEP_DEPUTY_WEAPON, EEquipPos.EEquipPos_Cap, EEquipPos.EEquipPos_Shape };
            return (uint)character.Equips.Where(node => worn.Contains((EEquipPos)node.mEquipPos)).Sum(node => CombatPower(node));
        }

        /// <summary>
        /// An equipment's combat power as EquipItem.GetCombatPower computes it from the ItemEquip row
        /// of its item id, star and hole (level times PowerDelta plus BasePower): hole 0 at the item's
        /// level, and each hole with a level at that level.
        /// </summary>
        private uint CombatPower(SPlayerInfoEquipNode node)
        {
            uint type = ItemTypeUtil.ItemULidToTypeId(node.mULid);
            uint star = ItemTypeUtil.GetStarByItemULid(node.mULid);
            float power = EquipPower(type, star, LevelOf(node.mExp), 0);
            for (uint hole = 1; hole <= (uint)EEquipHole.E_EquipHole_Limit && hole <= node.mHole.Length; hole++)
            {
                if (node.mHole[hole - 1] > 0)
                {
                    power += EquipPower(type, star, node.mHole[hole - 1], hole);
                }
            }
            return (uint)power;
        }

        private float EquipPower(uint type, uint star, uint level, uint hole)
        {
            Dictionary<string, string> row = Table("ItemEquip").Find(r => Number(r, "ItemTypeId") == type && Number(r, "Star") == star && Number(r, "Hole") == hole);
            return row == null ? 0f : level * CastUtil.ParseFloat(row["PowerDelta"], 0) + CastUtil.ParseFloat(row["BasePower"], 0);
        }

        private Character FindCharacter(uint cid, string name)
        {
            Character character;
            if (cid != 0)
            {
                mWorld.Characters.TryGetValue(cid, out character);
                return character;
            }
            return mWorld.Characters.Values.FirstOrDefault(c => c.Name == name);
        }

        /// <summary>Sends the player info again to the client a character plays on, if any.</summary>
        private void SendPlayerInfo(Character character, EPlayerInfoTag tag)
        {
            foreach (Connection connection in mConnections)
            {
                if (connection.Character == character)
                {
                    SendPlayerInfo(connection, (byte)tag);
                }
            }
        }

        private static void FeedBack(Connection connection, EErrorCode code)
        {
            PlayerFeedBackPacket reply = new PlayerFeedBackPacket();
            reply.Kind = (ushort)code;
            connection.Send(PlayerFeedBackPacket.MessageId, reply);
        }

        /// <summary>
        /// A friend request by cid or, with cid 0, by name: the character joins the target's asking
        /// players and the target the character's asked players.
        /// </summary>
        private void OnAskFriend(Connection connection, PlayerCoinAckPacket packet)
        {
            Character character = connection.Character;
            Character target = FindCharacter(packet.Amount, packet.Reason);
            EErrorCode code = EErrorCode.E_ECode_Succeed;
            if (target == null)
            {
                code = EErrorCode.E_ECode_Friend_Null;
            }
            else if (target == character)
            {
                code = EErrorCode.E_ECode_Friend_AddIsSelf;
            }
            else if (character.Friends.ContainsKey(target.Id) || character.Asked.Contains(target.Id))
            {
                code = EErrorCode.E_ECode_Friend_AddIsSame;
            }
            else
            {
                target.Askers.Add(character.Id);
                character.Asked.Add(target.Id);
                SendPlayerInfo(target, EPlayerInfoTag.E_PlayerInfoTag_RBeFriend);
            }
            FeedBack(connection, code);
        }

        /// <summary>Kind 0 accepts an asking player as a friend, 1 refuses it, 2 ends a friendship or takes back a request.</summary>
        private void OnAnswerFriend(Connection connection, PlayerMessageAckPacket packet)
        {
            Character character = connection.Character;
            Character other = FindCharacter(packet.SenderId, null);
            if (packet.Kind == 2)
            {
                if (other == null || !character.Friends.Remove(other.Id) && !character.Asked.Remove(other.Id))
                {
                    FeedBack(connection, EErrorCode.E_ECode_Friend_Null);
                    return;
                }
                other.Friends.Remove(character.Id);
                other.Askers.Remove(character.Id);
            }
            else
            {
                if (other == null || !character.Askers.Remove(other.Id))
                {
                    FeedBack(connection, EErrorCode.E_ECode_Friend_NotInBeAdd);
                    return;
                }
                other.Asked.Remove(character.Id);
                if (packet.Kind == 0)
                {
                    character.Friends[other.Id] = -1;
                    other.Friends[character.Id] = -1;
                }
            }
            SendPlayerInfo(other, EPlayerInfoTag.E_PlayerInfoTag_RFriend);
            FeedBack(connection, EErrorCode.E_ECode_Succeed);
        }

        /// <summary>
        /// Gives a friend energy, once a day a friend, up to the client's daily limit
        /// (LocalConfig.FriendEnergyLimit): the gift waits in the friend's messages until taken.
        /// </summary>
        private void OnGiveEnergy(Connection connection, PlayerStatAckPacket packet)
        {
            Character character = connection.Character;
            PlayerStatPacket reply = new PlayerStatPacket();
            reply.Value = packet.Value;
            long day;
            Character friend;
            if (!character.Friends.TryGetValue(packet.Value, out day) || !mWorld.Characters.TryGetValue(packet.Value, out friend))
            {
                reply.Kind = (ushort)EErrorCode.E_ECode_FriendGiveEnergy_NotFriend;
            }
            else if (day == Today())
            {
                reply.Kind = (ushort)EErrorCode.E_ECode_FriendGiveEnergy_Gave;
            }
            else if (EnergyToday(character) >= LocalConfig.FriendEnergyLimit)
            {
                reply.Kind = (ushort)EErrorCode.E_ECode_FriendGiveEnergy_MaxNum;
            }
            else
            {
                character.Friends[friend.Id] = Today();
                character.EnergySent++;
                SendMail(friend, EMailType.E_MailType_Friend, (byte)EMAIL_SUB_TYPE.EMAIL_SUB_TYPE_FRIEND_GIVE_ENERGY, character.Id.ToString(),
                    new List<SUidCountNode> { new SUidCountNode { mCount = GiftEnergy } });
            }
            connection.Send(PlayerStatPacket.MessageId, reply);
        }

        /// <summary>Looks a character up by name: its cid, 0 when nobody has the name.</summary>
        private void OnSearch(Connection connection, PlayerNoticePacket packet)
        {
            Character found = FindCharacter(0, packet.Notice);
            PlayerMessagePacket reply = new PlayerMessagePacket();
            reply.SenderId = found != null ? found.Id : 0;
            reply.Content = packet.Notice;
            connection.Send(PlayerMessagePacket.MessageId, reply);
        }

        /// <summary>
        /// A chat line joins its channel under the channel's next index; a line with a receiver (by cid
        /// or name) is private to the two, a room line to the members of the sender's PvP room, a
        /// world line uses one loudspeaker from the bag.
        /// </summary>
        private void OnChat(Connection connection, ChatInfoAckPacket packet)
        {
            Character character = connection.Character;
            ChatInfoPagePacket reply = new ChatInfoPagePacket();
            Character receiver = null;
            uint trumpet = character.Items.Keys.FirstOrDefault(ulid => ItemTypeUtil.ItemULidToTypeId(ulid) == (uint)ItemType.Prop_Material_Trumpet);
            if (string.IsNullOrWhiteSpace(packet.Content))
            {
                reply.Page = (ushort)EErrorCode.E_ECode_PlayerUpdate_InfoNull;
            }
            else if ((packet.Cid != 0 || !string.IsNullOrEmpty(packet.Name)) && (receiver = FindCharacter(packet.Cid, packet.Name)) == null)
            {
                reply.Page = (ushort)EErrorCode.E_ECode_SearchChar_NotExist;
            }
            else if (packet.Kind == (byte)EChatType.EChatType_World && !TakeItem(character, trumpet, 1))
            {
                reply.Page = (ushort)EErrorCode.E_ECode_Equip_Null;
            }
            else
            {
                List<SChatInfoNode> lines;
                if (!mChannels.TryGetValue(packet.Kind, out lines))
                {
                    lines = mChannels[packet.Kind] = new List<SChatInfoNode>();
                }
                SChatInfoNode line = new SChatInfoNode();
                line.mTime = (ulong)lines.Count + 1;
                line.Cid = character.Id;
                line.ToCid = receiver != null ? receiver.Id : 0;
                line.mCName = character.Name;
                line.mInfo = packet.Content;
                line.mInfoLen = (byte)System.Text.Encoding.UTF8.GetByteCount(packet.Content);
                lines.Add(line);
                if (packet.Kind == (byte)EChatType.EChatType_Group)
                {
                    mRoomLines[line.mTime] = character.Room;
                }
                if (packet.Kind == (byte)EChatType.EChatType_World)
                {
                    SendPlayerInfo(connection, (byte)EPlayerInfoTag.E_PlayerInfoTag_Item);
                }
            }
            connection.Send(ChatInfoPagePacket.MessageId, reply);
        }

        /// <summary>
        /// The lines of a channel above the last index the client has, those it may read (a private
        /// line only its sender and receiver, a room line only the members of its room): oldest first,
        /// newest first while the panel is open (Kind 1).
        /// </summary>
        private void OnChatPoll(Connection connection, PlayerLevelAckPacket packet)
        {
            uint cid = connection.Character.Id;
            PvpRoom room = connection.Character.Room;
            List<SChatInfoNode> lines;
            mChannels.TryGetValue(packet.Kind, out lines);
            List<SChatInfoNode> news = (lines ?? new List<SChatInfoNode>()).Where(line => line.mTime > packet.Exp && (line.ToCid == 0 || line.Cid == cid || line.ToCid == cid)
                && (packet.Kind != (byte)EChatType.EChatType_Group || (room != null && mRoomLines[line.mTime] == room))).ToList();
            news = news.Skip(Math.Max(0, news.Count - byte.MaxValue)).ToList();
            if (packet.Level == 1)
            {
                news.Reverse();
            }
            ChatInfoListPacket reply = new ChatInfoListPacket();
            reply.Count = packet.Kind;
            reply.Kind = packet.Level;
            reply.Flags = (byte)news.Count;
            reply.ChatList = news.ToArray();
            connection.Send(ChatInfoListPacket.MessageId, reply);
        }

        /// <summary>Agrees to the help request at Kind in the character's list: it leaves the list; Count the requests left.</summary>
        private void OnAgreeHelp(Connection connection, PlayerAirShipHelpAckPacket packet)
        {
            Character character = connection.Character;
            if (packet.Kind >= character.HelpRequests.Count)
            {
                Refuse(connection, EErrorCode.E_ECode_AirShipHelp_NoRequest);
                return;
            }
            character.HelpRequests.RemoveAt(packet.Kind);
            PlayerAirShipKillPacket reply = new PlayerAirShipKillPacket();
            reply.Count = (ushort)character.HelpRequests.Count;
            connection.Send(PlayerAirShipKillPacket.MessageId, reply);
        }

        /// <summary>Leaves a message on the character's rank row; an empty one is refused.</summary>
        private void OnRankMessage(Connection connection, PlayerRankNameAckPacket packet)
        {
            PlayerRankPagePacket reply = new PlayerRankPagePacket();
            if (string.IsNullOrWhiteSpace(packet.Name))
            {
                reply.Page = (ushort)EErrorCode.E_ECode_PlayerUpdate_InfoNull;
            }
            else
            {
                // The message left on the character's rank row is its mood, shown to other players.
                connection.Character.MoodMsg = packet.Name;
            }
            connection.Send(PlayerRankPagePacket.MessageId, reply);
        }
    }
}
