using System;
using System.Collections.Generic;

namespace Gameplay
{
    public sealed class ChatRequester : ObClassBase
    {
        /// <summary>
        /// Everything here is static, so this daily-shop state is shared by the whole process.
        /// </summary>
        private static bool dayShopEnabled;
        public static int DayShopRefreshPrice;
        public static int DayShopMaxBuy;
        private static int dayShopRefreshCount;
        private static Dictionary<EPlayerInfoTag, bool> playerInfoTags = new Dictionary<EPlayerInfoTag, bool>();
        public static DateTime DayShopResetTime;
        private static bool dayShopDirty;
        public static int DayShopCurrencyCost;
        private static int dayShopGroup;
        private static int dayShopPage;
        private static _DayShopBuyItem pendingBuyItem;
        private static List<uint> boughtItemIds = new List<uint>();

        /// <summary>
        /// Activity quests asked for again and how many of those asks failed.
        /// </summary>
        public static int requestIdCount;
        public static int requestFailedCount;

        // ---- zones and account ----

        /// <summary>
        /// Enters a zone that is open.
        /// </summary>
        public static void LoadRequest(uint zoneId)
        {
            SessionManager.GetInstance().SelectZone(zoneId, false);
        }

        /// <summary>
        /// Enters a zone where the account has a character.
        /// </summary>
        public static void PlayerEnterZoneRequest(uint zoneId)
        {
            SessionManager.GetInstance().SelectZone(zoneId, false);
        }

        /// <summary>
        /// Enters a zone to make a new character there; the game server then asks for its name.
        /// </summary>
        public static void ReqCheckName(uint zoneId)
        {
            SessionManager.GetInstance().SelectZone(zoneId, true);
        }

        /// <summary>
        /// Logs in with a stored account: it becomes the account GameContext holds, its last-use time
        /// is stored, and the auth server is connected.
        /// </summary>
        public static void ReqLogin(UserAccount account)
        {
            AccountInfo info = GameContext.GetAccountInfo();
            info.LoginMode = account.IsValid ? AccountInfo._LoginType.Login : AccountInfo._LoginType.GuestRegister;
            info.AccountSystem = account.ASType;
            info.Account = account.UserName;
            info.Password = account.Password;
            account.Timestamp = DateTime.Now.Ticks;
            List<UserAccount> accounts = LocalFileUtil.ReadAccountFromFile();
            accounts.RemoveAll(a => a.UserName == account.UserName && a.ASType == account.ASType);
            accounts.Insert(0, account);
            LocalFileUtil.WriteAccountsToFile(accounts);
            SessionManager.GetInstance().LoginAuth();
        }

        /// <summary>
        /// Logs in with the account a channel SDK returned.
        /// </summary>
        public static void ReqLogin(EAccountSystemType asType, string uId, string loginCode)
        {
            AccountInfo info = GameContext.GetAccountInfo();
            info.LoginMode = AccountInfo._LoginType.Login;
            info.AccountSystem = asType;
            info.Account = uId;
            info.Password = loginCode;
            SessionManager.GetInstance().LoginAuth();
        }

        /// <summary>
        /// Binds the guest account to a channel account (LoginPacket in register mode).
        /// </summary>
        public static void ReqBind(EAccountSystemType asType, string uId, string loginCode)
        {
            LoginPacket packet = new LoginPacket();
            packet.LoginMode = (byte)AccountInfo._LoginType.NormalRegister;
            packet.AccountSystem = (byte)asType;
            packet.Account = uId;
            packet.Password = loginCode;
            packet.Uid = GameContext.GetAccountInfo().Uid;
            packet.DeviceId = GameContext.GetAccountInfo().DeviceId;
            packet.ServerId = GameContext.GetAccountInfo().ServerId;
            Send(packet);
        }

        // ---- player info ----

        private static void Send(IByteReader packet)
        {
            SessionManager.GetInstance().Send(packet);
        }

        /// <summary>
        /// Asks the server again for one section of the player info (PlayerItemPacket: Count is the
        /// tag, ItemId the entry within it, 0 for all).
        /// </summary>
        public static void AskPlayerStateInfo(EPlayerInfoTag tag, uint id)
        {
            playerInfoTags[tag] = true;
            PlayerItemPacket packet = new PlayerItemPacket();
            packet.Count = (byte)tag;
            packet.ItemId = id;
            Send(packet);
        }

        /// <summary>
        /// Reports one player-info value (PlayerUpdatePacket: Count is the tag, Flags 0 sets the
        /// value and 1 adds it).
        /// </summary>
        private static void SendTagState(EPlayerInfoTag tag, ulong value, ushort flags)
        {
            PlayerUpdatePacket packet = new PlayerUpdatePacket();
            packet.Count = (byte)tag;
            packet.Flags = flags;
            packet.TagStateUpdate.mTag = (ushort)tag;
            packet.TagStateUpdate.mState = (uint)(value >> 32);
            packet.TagStateUpdate.mStateValue = (uint)value;
            Send(packet);
        }

        public static void UpdatePlayerInfo(EPlayerInfoTag tag, ulong value)
        {
            SendTagState(tag, value, 0);
        }

        public static void SendC2SPlayerInfoUpdate(EPlayerInfoTag tag, ulong value)
        {
            UpdatePlayerInfo(tag, value);
        }

        public static void SendC2SPlayerInfoUpdate(EPlayerInfoTag tag, EHuntingExitRes result)
        {
            UpdatePlayerInfo(tag, (ulong)result);
        }

        public static void SetPlayerInfoTag(EPlayerInfoTag tag, ulong value)
        {
            UpdatePlayerInfo(tag, value);
        }

        public static void IncPlayerInfo(EPlayerInfoTag tag, ulong value)
        {
            SendTagState(tag, value, 1);
        }

        /// <summary>
        /// Asks for the short and the detailed info of another player.
        /// </summary>
        public static void RequestPlayerFullInfo(uint cid)
        {
            PlayerIdListAckPacket simple = new PlayerIdListAckPacket();
            simple.IdList.Add(cid);
            Send(simple);
            PlayerIdListPacket full = new PlayerIdListPacket();
            full.IdList.Add(cid);
            Send(full);
        }

        public static void RequestFriendProperty(uint cid)
        {
            RequestPlayerFullInfo(cid);
        }

        /// <summary>
        /// Asks for the short info of a chat sender, which carries the VIP level.
        /// </summary>
        public static void RequestVipLevel(uint cid)
        {
            PlayerIdListAckPacket simple = new PlayerIdListAckPacket();
            simple.IdList.Add(cid);
            Send(simple);
        }

        // ---- chat ----

        /// <summary>
        /// Asks for the messages of a channel after lastIndex (PlayerLevelAckPacket: Kind the
        /// channel, Level 1 while the chat panel is open, Exp the last index).
        /// </summary>
        public static void RequestChatMessages(EChatType chatType, bool panelOpen, ulong lastIndex)
        {
            PlayerLevelAckPacket packet = new PlayerLevelAckPacket();
            packet.Kind = (byte)chatType;
            packet.Level = (byte)(panelOpen ? 1 : 0);
            packet.Exp = lastIndex;
            Send(packet);
        }

        /// <summary>
        /// Sends a chat line (ChatInfoAckPacket: Kind the channel, Cid and Name the receiver of a
        /// private line, by cid or by name, Content the line).
        /// </summary>
        public static void SendChat(EChatType chatType, uint toCid, string toName, string text)
        {
            ChatInfoAckPacket packet = new ChatInfoAckPacket();
            packet.Kind = (byte)chatType;
            packet.Cid = toCid;
            packet.Name = toName;
            packet.Content = text;
            Send(packet);
        }

        /// <summary>
        /// Agrees to defend the airship of a pending help request (PlayerAirShipHelpAckPacket: Kind
        /// the request's place in the character's list).
        /// </summary>
        public static void AgreeAirShipHelp(int requestIndex)
        {
            PlayerAirShipHelpAckPacket packet = new PlayerAirShipHelpAckPacket();
            packet.Kind = (byte)requestIndex;
            Send(packet);
        }

        // ---- mail and messages ----

        /// <summary>
        /// One mail operation (PlayerMailAckPacket: Flags 0 takes the attachments, 1 deletes the
        /// mail, 2 accepts the coins of a help message, 3 takes back the coins of one's own help).
        /// </summary>
        private static void SendMail(ulong mailId, ushort flags)
        {
            PlayerMailAckPacket packet = new PlayerMailAckPacket();
            packet.MailId = mailId;
            packet.Flags = flags;
            Send(packet);
        }

        public static void ReceiveMail(ulong mailId)
        {
            SendMail(mailId, 0);
        }

        public static void DeleteMail(ulong mailId)
        {
            SendMail(mailId, 1);
        }

        public static void AcceptHelpCoins(ulong mailId)
        {
            SendMail(mailId, 2);
        }

        public static void TakeBackHelpCoins(ulong mailId)
        {
            SendMail(mailId, 3);
        }

        /// <summary>
        /// Marks the character's mails read once the mailbox is open (PlayerMailReadAckPacket: Flags
        /// 1).
        /// </summary>
        public static void ReadMail()
        {
            PlayerMailReadAckPacket packet = new PlayerMailReadAckPacket();
            packet.Flags = 1;
            Send(packet);
        }

        /// <summary>
        /// Takes the attachments of several mails at once (PlayerUlidAckPacket: UlidList the mail
        /// ids).
        /// </summary>
        public static void ReceiveAllMail(List<ulong> mailIds)
        {
            PlayerUlidAckPacket packet = new PlayerUlidAckPacket();
            packet.Count = (byte)mailIds.Count;
            packet.UlidList = mailIds.ToArray();
            Send(packet);
        }

        /// <summary>
        /// Exchanges a CDKey for its gift, which comes as a mail (PlayerRankInfoAckPacket: Name the
        /// key); the server answers with PlayerRankInfoPacket.
        /// </summary>
        public static void UseCDKey(string key)
        {
            PlayerRankInfoAckPacket packet = new PlayerRankInfoAckPacket();
            packet.Name = key;
            Send(packet);
        }

        // ---- friends ----

        /// <summary>
        /// Asks a player to be friends, by cid or, with cid 0, by name (PlayerCoinAckPacket:
        /// Amount the cid, Reason the name).
        /// </summary>
        public static void RequestRequestFriend(string name, uint cid)
        {
            PlayerCoinAckPacket packet = new PlayerCoinAckPacket();
            packet.Amount = cid;
            packet.Reason = name;
            Send(packet);
        }

        public static void RequestFriendByName(string name)
        {
            RequestRequestFriend(name, 0);
        }

        /// <summary>
        /// Answers a friend application or ends a friendship (PlayerMessageAckPacket: Kind 0
        /// accepts, 1 refuses, 2 deletes).
        /// </summary>
        public static void RequestOperatFriend(uint cid, byte operation)
        {
            PlayerMessageAckPacket packet = new PlayerMessageAckPacket();
            packet.SenderId = cid;
            packet.Kind = operation;
            Send(packet);
        }

        public static void RequestDeleteFriend(uint cid)
        {
            RequestOperatFriend(cid, 2);
        }

        /// <summary>
        /// Gives energy to a friend (PlayerStatAckPacket: Value the cid).
        /// </summary>
        public static void RequestSentEnergy(uint cid)
        {
            PlayerStatAckPacket packet = new PlayerStatAckPacket();
            packet.Value = cid;
            Send(packet);
        }

        /// <summary>
        /// Looks a player up by name (PlayerNoticePacket: Notice the name); the answer carries the
        /// player's cid, 0 when nobody has the name.
        /// </summary>
        public static void SearchFriend(string name)
        {
            PlayerNoticePacket packet = new PlayerNoticePacket();
            packet.Notice = name;
            Send(packet);
        }

        public static void Request_EnergyOnFriend(uint cid)
        {
            RequestSentEnergy(cid);
        }

        // ---- rankings ----

        /// <summary>
        /// Leaves a message on the character's rank row (PlayerRankNameAckPacket: Name the message).
        /// </summary>
        public static void LeaveRankMessage(string message)
        {
            PlayerRankNameAckPacket packet = new PlayerRankNameAckPacket();
            packet.Name = message;
            Send(packet);
        }

        // ---- shop ----

        /// <summary>
        /// Buys a shop item (PlayerBizAckPacket: Time the shop index, State the count).
        /// </summary>
        public static void RequestBuyItem(uint index, uint count)
        {
            PlayerBizAckPacket packet = new PlayerBizAckPacket();
            packet.Time = index;
            packet.State = (byte)count;
            Send(packet);
        }

        /// <summary>
        /// Buys an item of the daily shop (PlayerGradeAckPacket: Value the item ULid, Kind the shop,
        /// Flags the count); the purchase is kept until the answer comes.
        /// </summary>
        public static void RequestPlayerBizBuyDaily(_DayShopBuyItem item)
        {
            pendingBuyItem = item;
            PlayerGradeAckPacket packet = new PlayerGradeAckPacket();
            packet.Value = (uint)item.ItemULId;
            packet.Kind = (byte)item.ShopType;
            packet.Flags = (ushort)item.ItemCount;
            Send(packet);
        }

        /// <summary>How many times the daily shop was refreshed today, as the server last said.</summary>
        public static int DayShopRefreshCount
        {
            get { return dayShopRefreshCount; }
        }

        /// <summary>
        /// The server answered the pending daily-shop purchase (PlayerScorePacket: Value the item
        /// ULid, Kind the EErrorCode): a bought item is kept, a refusal is told to the player.
        /// </summary>
        public static void OnPlayerBizBuyDaily(PlayerScorePacket packet)
        {
            _DayShopBuyItem item = pendingBuyItem;
            pendingBuyItem = null;
            if (packet.Kind != (ushort)EErrorCode.E_ECode_Succeed)
            {
                ServerMessageHandler.HandleMessage((EErrorCode)packet.Kind);
                return;
            }
            if (item != null)
            {
                boughtItemIds.Add((uint)item.ItemULId);
            }
        }

        /// <summary>
        /// Refreshes the goods of a daily shop for money (PlayerUseAckPacket: Kind the shop, Time
        /// the refreshes done so far).
        /// </summary>
        public static void RequestDayShopRefresh(EDayShopType shopType)
        {
            PlayerUseAckPacket packet = new PlayerUseAckPacket();
            packet.Kind = (byte)shopType;
            packet.Time = (uint)dayShopRefreshCount;
            Send(packet);
        }

        /// <summary>
        /// The server answered a refresh (PlayerUsePacket: Time the refreshes done today, Kind the
        /// EErrorCode): the day's purchases start over.
        /// </summary>
        public static void OnDayShopRefresh(PlayerUsePacket packet)
        {
            if (packet.Kind != (ushort)EErrorCode.E_ECode_Succeed)
            {
                ServerMessageHandler.HandleMessage((EErrorCode)packet.Kind);
                return;
            }
            dayShopRefreshCount = (int)packet.Time;
            boughtItemIds.Clear();
            BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_RefreshDayShopSuccess));
        }

        // ---- sign-in and quests ----

        /// <summary>
        /// Takes the reward for a number of sign-in days (PlayerSignAckPacket).
        /// </summary>
        public static void RequestSumSignInReward(uint days)
        {
            PlayerSignAckPacket packet = new PlayerSignAckPacket();
            packet.Day = (byte)days;
            Send(packet);
        }

        /// <summary>
        /// Signs in for a day of the month and takes its reward (ZoneCountPacket: Count the day).
        /// </summary>
        public static void RequestMonthSignIn(uint day)
        {
            ZoneCountPacket packet = new ZoneCountPacket();
            packet.Count = day;
            Send(packet);
        }

        /// <summary>
        /// Takes the reward of a finished achievement (PlayerAchieveAckPacket).
        /// </summary>
        public static void SubmitAchieve(uint achieveId)
        {
            PlayerAchieveAckPacket packet = new PlayerAchieveAckPacket();
            packet.AchieveId = (int)achieveId;
            Send(packet);
        }

        /// <summary>
        /// Takes a liveness box of the activity window (PlayerCounterListAckPacket: Count the
        /// reward id).
        /// </summary>
        public static void RequestActivityReward(uint rewardId)
        {
            PlayerCounterListAckPacket packet = new PlayerCounterListAckPacket();
            packet.Count = rewardId;
            Send(packet);
        }

        /// <summary>
        /// Hands in a finished quest (PlayerActivityAckPacket).
        /// </summary>
        public static void SubmitTask(uint taskId)
        {
            PlayerActivityAckPacket packet = new PlayerActivityAckPacket();
            packet.ActivityId = taskId;
            Send(packet);
        }

        /// <summary>
        /// Quests can be handed in while the game server connection is up.
        /// </summary>
        public static bool CanSubmitTask()
        {
            return NetworkDispatcher.GetInstance().IsConnected;
        }

        // ---- equipment ----

        /// <summary>
        /// Puts the item at a bag position into a slot; Equip_Unknow takes it off
        /// (PlayerUlidSetAckPacket: Count the slot, UlidList the item).
        /// </summary>
        public static void WearEquip(int bagPos, EEquipPos pos)
        {
            EquipItem item = GameContext.GetInstance().GetEquips().GetItemByBagPos(bagPos);
            if (item == null)
            {
                return;
            }
            PlayerUlidSetAckPacket packet = new PlayerUlidSetAckPacket();
            packet.Count = (byte)pos;
            packet.UlidList = new ulong[] { item.Ulid };
            Send(packet);
        }

        /// <summary>
        /// Levels an item up with experience cards (Count the item, UlidList the cards).
        /// </summary>
        public static void EquipLevelUp(PlayerUlidAckPacket2 request)
        {
            Send(request);
        }

        /// <summary>
        /// Raises an equipment or a mercenary one star with its pieces (PlayerUseStateAckPacket: Time
        /// the item's ULid, State E_ReasonType_EquipStarUp); the server answers with PlayerRankPacket
        /// (Value the item's new ULid).
        /// </summary>
        public static void RequestEquipStarUp(EquipItem item)
        {
            PlayerUseStateAckPacket packet = new PlayerUseStateAckPacket();
            packet.Time = item.Ulid;
            packet.State = (byte)EReasonType.E_ReasonType_EquipStarUp;
            Send(packet);
        }

        /// <summary>
        /// Raises one component hole of an equipment a level with its materials
        /// (PlayerUlidListAckPacket: Count the hole, numbered from 1, UlidList the item); the server
        /// answers with PlayerUlidListPacket.
        /// </summary>
        public static void RequestEquipCompUp(EquipItem item, uint hole)
        {
            PlayerUlidListAckPacket packet = new PlayerUlidListAckPacket();
            packet.Count = (byte)hole;
            packet.UlidList = new List<ulong> { item.Ulid };
            Send(packet);
        }

        // ---- hall: energy and profile ----

        /// <summary>
        /// Buys energy with money (PlayerEquipGroupAckPacket: GroupId the coin family bought); the
        /// server answers each changed family with a PlayerCoinPacket, or with an error code.
        /// </summary>
        public static void RequestBuyEnergy()
        {
            PlayerEquipGroupAckPacket packet = new PlayerEquipGroupAckPacket();
            packet.GroupId = (uint)ECoinFamily.E_CoinFamily_Energy;
            Send(packet);
        }

        /// <summary>
        /// Sets the player's mood line (PlayerAvatarAckPacket: Avatar the text); the server answers
        /// with the line it keeps (PlayerTitlePacket).
        /// </summary>
        public static void RequestChangeMood(string mood)
        {
            PlayerAvatarAckPacket packet = new PlayerAvatarAckPacket();
            packet.Avatar = mood;
            Send(packet);
        }

        /// <summary>
        /// Sends a question to customer service (PlayerNameAckPacket: Type the question's kind,
        /// Flag 1 when ticked to be answered, Name the text).
        /// </summary>
        public static void RequestCustomerService(byte kind, bool answer, string text)
        {
            PlayerNameAckPacket packet = new PlayerNameAckPacket();
            packet.Type = kind;
            packet.Flag = (byte)(answer ? 1 : 0);
            packet.Name = text;
            Send(packet);
        }

        // ---- outlands ----

        /// <summary>
        /// Reports a finished hunting run (PlayerQuestAckPacket: QuestId the rounds, Progress the
        /// score, State, Kind and Flag whether each mercenary lived).
        /// </summary>
        public static void SendC2SFubenResult(int rounds, int score, bool mercenary1Alive, bool mercenary2Alive, bool mercenary3Alive)
        {
            PlayerQuestAckPacket packet = new PlayerQuestAckPacket();
            packet.QuestId = (ushort)rounds;
            packet.Progress = (uint)score;
            packet.State = (byte)(mercenary1Alive ? 1 : 0);
            packet.Kind = (byte)(mercenary2Alive ? 1 : 0);
            packet.Flag = (byte)(mercenary3Alive ? 1 : 0);
            Send(packet);
        }

        /// <summary>
        /// Reports the start of a level (PlayerPointAckPacket: Value the outland); the server takes
        /// its energy, counts an entry and answers with PlayerTokenPacket (Value the outland, Kind
        /// its entries today).
        /// </summary>
        public static void ReportOutlandStart(int outlandId)
        {
            PlayerPointAckPacket packet = new PlayerPointAckPacket();
            packet.Value = (ulong)outlandId;
            Send(packet);
        }

        /// <summary>
        /// Reports how a level ended (PlayerFeedBackAckPacket: Time the outland, Result the
        /// OutlandExitType); the server answers with PlayerActivityPacket (Time the outland,
        /// ActivityId the exit). The outlands whose statistics follow (main, elite, endless) are
        /// settled on their record; the others are settled on this report.
        /// </summary>
        public static void ReportOutlandExit(int outlandId, GameBase.OutlandExitType exitType)
        {
            PlayerFeedBackAckPacket packet = new PlayerFeedBackAckPacket();
            packet.Time = (uint)outlandId;
            packet.Result = (ushort)exitType;
            Send(packet);
        }

        /// <summary>
        /// Asks for the airship of the robber of a loot record (PlayerDiamondAckPacket: Amount the
        /// record's index); the server answers with PlayerAirShipPacket.
        /// </summary>
        public static void RequestRobRevenge(ulong recordIndex)
        {
            PlayerDiamondAckPacket packet = new PlayerDiamondAckPacket();
            packet.Amount = recordIndex;
            Send(packet);
        }

        /// <summary>
        /// Opens a star box of the map (PlayerMapStateAckPacket: State the box's Index in the star
        /// box table); the server answers with PlayerMapStatePacket (State the taken box bits) and
        /// the box's items as a PlayerEquipGroupPacket (GroupId the BoxId).
        /// </summary>
        public static void RequestOpenStarBox(int boxIndex)
        {
            PlayerMapStateAckPacket packet = new PlayerMapStateAckPacket();
            packet.State = (byte)boxIndex;
            Send(packet);
        }

        /// <summary>
        /// Buys today's entries of an outland again (PlayerRecordCountAckPacket: Count the outland);
        /// the server answers with PlayerRecordFlagPacket (Flags the outland, Count its entries today).
        /// </summary>
        public static void RequestResetOutland(int outlandId)
        {
            PlayerRecordCountAckPacket packet = new PlayerRecordCountAckPacket();
            packet.Count = (ushort)outlandId;
            Send(packet);
        }

        /// <summary>
        /// Sweeps an outland won with all its stars (PlayerRecordListAckPacket: Flags the outland,
        /// Kind the times); the server answers with PlayerRecordPagePacket (Flags the outland, Count
        /// the times swept, Score the experience, UlidList the items got).
        /// </summary>
        public static void RequestSweepOutland(int outlandId, int times)
        {
            PlayerRecordListAckPacket packet = new PlayerRecordListAckPacket();
            packet.Flags = (ushort)outlandId;
            packet.Kind = (byte)times;
            Send(packet);
        }

        /// <summary>
        /// Asks for the result of a sweep of an outland (PlayerScoreAckPacket).
        /// </summary>
        public static void RequestSweepReport(int outlandId)
        {
            PlayerScoreAckPacket packet = new PlayerScoreAckPacket();
            packet.Value = (uint)outlandId;
            Send(packet);
        }

        /// <summary>
        /// Tells the server a logged outland was finished (PlayerEmptyAckPacket, no answer).
        /// </summary>
        public static void SendGameLog()
        {
            Send(new PlayerEmptyAckPacket());
        }

        /// <summary>
        /// Reports a player (PlayerRecordPageAckPacket: Kind the reason, Value the cid).
        /// </summary>
        public static void ReportCid(uint cid, EReportType type)
        {
            PlayerRecordPageAckPacket packet = new PlayerRecordPageAckPacket();
            packet.Kind = (byte)type;
            packet.Value = cid;
            Send(packet);
        }

        // ---- pvp room ----

        public static void SendBeginPvpGameRequest(uint roomId)
        {
            ArenaRoomPacket packet = new ArenaRoomPacket();
            packet.RoomId = roomId;
            Send(packet);
        }

        /// <summary>
        /// Sets the player ready or not in the PvP room (ArenaMoodPacket: Mood 1 ready).
        /// </summary>
        public static void SendArenaRoomReadyRequest(bool ready)
        {
            ArenaMoodPacket packet = new ArenaMoodPacket();
            packet.Mood = (byte)(ready ? 1 : 0);
            Send(packet);
        }

        /// <summary>
        /// Answers a friend's invitation to a PvP room (ArenaRecordPacket: Rank 1 accepts).
        /// </summary>
        public static void SendFriIdInviteResponse(uint cid, bool accept)
        {
            ArenaRecordPacket packet = new ArenaRecordPacket();
            packet.Cid = cid;
            packet.Rank = (byte)(accept ? 1 : 0);
            Send(packet);
        }

        /// <summary>
        /// One daily-shop purchase: which item, how many, which currency pays, and the total price
        /// in that currency.
        /// </summary>
        public class _DayShopBuyItem
        {
            public EDayShopType ShopType;
            public int Group;
            public int ItemULId;
            public int ItemCount;
            public ECoinFamily CurrencyType;
            public int TotalPrice;
        }
    }
}
