/*
 * Keeps per-channel chat message lists for the character now playing, polls the server for new
 * messages on a timer, and refreshes the chat-related windows. Tick calls RequestAll every
 * mPackageRequestCD seconds while the chat panel is open, and on the timerReCDPackage interval
 * while it is closed. Server pushes enter through HandleNewMsg, which first prunes airship help
 * requests recorded at an earlier push and then stores messages through AddMessage. AddMessage
 * caps each channel list and advances mLastMsgIndex, so the next request asks only for later
 * messages. Init must run first, because AddMessage and GetNewMsgs index the seeded dictionaries
 * directly.
 */
using UISystem;
using UnityEngine;
using System.Collections.Generic;
using System;
using Gameplay;

/// <summary>
/// 玩家的聊天数据
/// </summary>
public class CharacterChatData : ObNPMemberBase
{
    /// <summary>
    /// Built either from a server chat node or from an airship help request. Help messages carry
    /// isNeedHelp and ShipId, and AddMessage treats them apart from ordinary messages.
    /// </summary>
    public class Message
    {
        public ulong ShipId;
        public EChatType ChatType;
        public ulong Index;
        public uint Cid;
        public uint ToCid;
        private string Name;
        //表示消息聊天的发起对象。
        public string Text;
        public byte mVipLevel;
        public string helpDefenceBtnInfo;
        public bool isNeedHelp = false;
        public ulong timeNode;
        public Message(SChatInfoNode node, EChatType chatType)
        {
            ChatType = chatType;
            // Index and timeNode both take the node's time, so the ordering and last-index rules
            // in AddMessage work on that value.
            Index = node.mTime;
            Cid = node.Cid;
            ToCid = node.ToCid;
            Name = node.mCName;
            Text = node.mInfo;
            mVipLevel = node.mVipLevel;
            isNeedHelp = false;
            timeNode = node.mTime;
        }
        public Message(SPlayerInfoAirShipHelpNode node, EChatType chatType)
        {
            ChatType = chatType;
            Cid = node.mCid;
            Name = GameContext.GetInstance().getNameByCid(node.mCid);
            Text = StaticText.LoadString(StaticText.TextType.AirshipHelpRequest);
            // For example, a channel last index of 500 gives 510. Because isNeedHelp is true,
            // AddMessage never lets this value move mLastMsgIndex.
            Index = GameContext.GetInstance().GetLastMsgIndex(chatType) + 10;
            isNeedHelp = true;
            ShipId = node.mShipId;
            helpDefenceBtnInfo = string.Empty;
            mVipLevel = GameContext.GetInstance().GetVipLevelByCid(node.mCid);

        }
        //Gets whether the message is mytalk.
        public bool IsMyTalk()
        {
            return (GameContext.GetInstance().Cid == Cid);
        }
        public string SenderName
        {
            set
            {
                Name = value;
            }
            get
            {
                return Name;
            }

        }
        public string ToName
        {
            get
            {
                return GameContext.GetInstance().getNameByCid(ToCid);
            }
        }
    }
    /// <summary>
    /// Set by HandleRemoveHelpMsgShipNotAssistant to true when help requests remain after pruning
    /// the first list.
    /// </summary>
    private bool hasApplication = false;
    /// <summary>
    /// The same flag as hasApplication, but for the second help-request list.
    /// </summary>
    private bool noHasApplication = false;
    /// <summary>
    /// One list per channel, created lazily by GetMessages and its twins.
    /// </summary>
    private Dictionary<EChatType, List<CharacterChatData.Message>> mMessages = new Dictionary<EChatType, List<CharacterChatData.Message>>();
    /// <summary>
    /// 缓存每个频道向Server申请的最大条数
    /// </summary>
    private Dictionary<EChatType, int> mMaxNumOfMessageList = new Dictionary<EChatType, int>();
    /// <summary>
    /// Highest server message Index seen per channel, sent with each request. AddMessage reads it
    /// through the indexer, so a channel missing here throws KeyNotFoundException.
    /// </summary>
    private Dictionary<EChatType, ulong> mLastMsgIndex = new Dictionary<EChatType, ulong>();
    /// <summary>
    /// Unread flag per channel. It is set by Lead pushes and cleared when the channel's list or new
    /// messages are read.
    /// </summary>
    private Dictionary<EChatType, bool> mHasNewMsg = new Dictionary<EChatType, bool>();
    /// <summary>
    /// 每个聊天频道新消息的序列开始
    /// </summary>
    private Dictionary<EChatType, int> mNewMessageStartIndex = new Dictionary<EChatType, int>();
    /// <summary>
    /// This replaces the whole dictionary, so a new one that lacks a channel makes AddMessage throw
    /// for that channel.
    /// </summary>
    public Dictionary<EChatType, ulong> LastMsgIndex { set { mLastMsgIndex = value; } }
    /// <summary>
    /// Snapshot of GameContext help requests taken at a push. A non-empty snapshot sends later
    /// pushes into the pruning branch.
    /// </summary>
    private List<SPlayerInfoAirShipHelpNode> oldAssistantApplication = new List<SPlayerInfoAirShipHelpNode>();
    /// <summary>
    /// Cids recorded from the snapshots. It is appended to by HandleOldApplication and emptied
    /// every 10 seconds by Tick.
    /// </summary>
    private List<UInt32> oldAssistantApplicationCIDs = new List<UInt32>();
    private List<SPlayerInfoAirShipHelpNode> oldNewAssistantApplication = new List<SPlayerInfoAirShipHelpNode>();
    private List<UInt32> oldAssistantApplicationCIDsNew = new List<UInt32>();
    public List<CharacterChatData.Message> CompositeList = new List<Message>();
    public List<CharacterChatData.Message> compositeList = new List<Message>();
    /// <summary>
    /// Seconds between polls while the chat panel is open. RequestImidiately also copies it into
    /// the poll timer.
    /// </summary>
    private float mPackageRequestCD = 5f;
    /// <summary>
    /// Messages whose sender name was empty. UpdateNameAndVIPLevel fills in their names by cid.
    /// </summary>
    public List<CharacterChatData.Message> nullNameMessageList = new List<Message>();
    public List<CharacterChatData.Message> nullVIPLevelMessageList = new List<Message>();

    /// <summary>
    /// The replies to a chat line sent and to an airship help agreed are handled once for the whole
    /// process, on the chat of the character now playing.
    /// </summary>
    static CharacterChatData()
    {
        // The static constructor has no instance, so the replies are routed to GameContext's
        // current chat. Nothing is done when there is no context.
        global::NetworkDispatcher.GetInstance().Register<ChatInfoPagePacket>(p => { if (GameContext.GetInstance() != null) GameContext.GetInstance().GetChat().OnSent(p); });
        global::NetworkDispatcher.GetInstance().Register<PlayerAirShipKillPacket>(p => { if (GameContext.GetInstance() != null) GameContext.GetInstance().GetChat().OnHelpAgreed(p); });
    }

    /// <summary>
    /// The answer to a chat line (Page the error code, 0 when sent): a refusal is shown, a line sent
    /// makes the channels be asked for at the next tick, so it shows as every reader sees it.
    /// </summary>
    public void OnSent(ChatInfoPagePacket packet)
    {
        if (packet.Page != (ushort)EErrorCode.E_ECode_Succeed)
        {
            ServerMessageHandler.HandleMessage((EErrorCode)packet.Page);
            return;
        }
        // Setting the timer to the cooldown makes the next Tick poll at once if the chat panel is
        // open.
        RequestImidiately();
    }

    /// <summary>
    /// The answer to an airship help agreed (Count the helps the character has left): the request
    /// answered leaves the list.
    /// </summary>
    public void OnHelpAgreed(PlayerAirShipKillPacket packet)
    {
        // Only the request at the head of the list is removed, by its cid; the packet's contents
        // are not consulted.
        List<SPlayerInfoAirShipHelpNode> requests = GameContext.GetInstance().GetHelpRequests();
        if (requests.Count > 0)
        {
            GameContext.GetInstance().RemoveHelpRequest(requests[0].mCid);
        }
        BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_AirshipHelAgreeSuccess));
        BehaviourLocator<ChatPanel, ChatBhvr>.GetInstance().RefreshMessages();
    }

    /// <summary>
    /// Seeds the per-channel dictionaries for the five channels and clears the help snapshots. The
    /// message lists in mMessages are left as they are.
    /// </summary>
    public void Init()
    {
        CreateMaxNumOfMsg();
        CreateEveryLastIndex();
        CreateIsHasNewMsg();
        CompositeList.Clear();
        oldAssistantApplication.Clear();
        oldAssistantApplicationCIDs.Clear();
        oldNewAssistantApplication.Clear();
        oldAssistantApplicationCIDsNew.Clear();
    }
    private void CreateEveryLastIndex()
    {
        // Clear must come first because Dictionary.Add throws on an existing key, so a second Init
        // would fail without it.
        mLastMsgIndex.Clear();
        mLastMsgIndex.Add(EChatType.EChatType_World, 0);
        mLastMsgIndex.Add(EChatType.EChatType_Group, 0);
        mLastMsgIndex.Add(EChatType.EChatType_Lead, 0);
        mLastMsgIndex.Add(EChatType.EChatType_Game, 0);
        mLastMsgIndex.Add(EChatType.EChatType_AirshipAssistance, 0);
    }
    private void CreateMaxNumOfMsg()
    {
        mMaxNumOfMessageList.Clear();
        // Each channel keeps at most 50 messages; AddMessage drops the oldest one to make room for
        // a new one.
        mMaxNumOfMessageList.Add(EChatType.EChatType_World, 50);
        mMaxNumOfMessageList.Add(EChatType.EChatType_Group, 50);
        mMaxNumOfMessageList.Add(EChatType.EChatType_Lead, 50);
        mMaxNumOfMessageList.Add(EChatType.EChatType_Game, 50);
        mMaxNumOfMessageList.Add(EChatType.EChatType_AirshipAssistance, 50);
    }
    private void CreateIsHasNewMsg()
    {
        mHasNewMsg.Clear();
        mHasNewMsg.Add(EChatType.EChatType_World, false);
        mHasNewMsg.Add(EChatType.EChatType_Group, false);
        mHasNewMsg.Add(EChatType.EChatType_Lead, false);
        mHasNewMsg.Add(EChatType.EChatType_Game, false);
        mHasNewMsg.Add(EChatType.EChatType_AirshipAssistance, false);
        mNewMessageStartIndex.Clear();
        mNewMessageStartIndex.Add(EChatType.EChatType_World, 0);
        mNewMessageStartIndex.Add(EChatType.EChatType_Group, 0);
        mNewMessageStartIndex.Add(EChatType.EChatType_Lead, 0);
        mNewMessageStartIndex.Add(EChatType.EChatType_Game, 0);
        mNewMessageStartIndex.Add(EChatType.EChatType_AirshipAssistance, 0);
    }

    private void HandleOldApplication()
    {
        oldAssistantApplication.Clear();
        if (GameContext.GetInstance().GetHelpRequests().Count > 0)
        {
            foreach (var item in GameContext.GetInstance().GetHelpRequests())
            {
                oldAssistantApplication.Add(item);
                oldAssistantApplicationCIDs.Add(item.mCid);
            }
        }
    }
    private void HandleOldApplicationNew()
    {
        oldNewAssistantApplication.Clear();
        if (GameContext.GetInstance().GetNewHelpRequests().Count > 0)
        {
            foreach (var item in GameContext.GetInstance().GetNewHelpRequests())
            {
                oldNewAssistantApplication.Add(item);
                oldAssistantApplicationCIDsNew.Add(item.mCid);
            }
        }
    }
    /// <summary>
    /// A non-help message is stored only if its Index is at least the channel's last index;
    /// otherwise it is dropped. When the channel is full the oldest message goes, so with 50 stored
    /// the 51st removes list[0]. A message whose Index equals the last index is stored as well.
    /// Help messages are always appended and are not counted against the cap.
    /// </summary>
    public void AddMessage(Message msg)
    {
        // A null name does not match this test, so only empty names are collected.
        if (msg.SenderName == string.Empty)
        {
            GameContext.GetInstance().nullNameMessageList.Add(msg);
        }
        if (msg.mVipLevel == 0)
        {
            GameContext.GetInstance().nullVIPLevelMessageList.Add(msg);
        }
        List<Message> list = GetMessages(msg.ChatType);
        //服务器拉取消息 大于本地缓存的最大的Index且不是救援消息
        if (msg.Index >= mLastMsgIndex[msg.ChatType] && !msg.isNeedHelp)
        {
            if (list.Count >= mMaxNumOfMessageList[msg.ChatType])
            {
                // Message does not override Equals, so Remove deletes the first element, which is
                // the oldest message.
                bool m = list.Remove(list[0]);
            }
            list.Add(msg);
        }
        else if (msg.isNeedHelp)
        {
            list.Add(msg);
        }
        // The last index only moves forward, so the next request fetches what follows the newest
        // server message.
        if (msg.Index > mLastMsgIndex[msg.ChatType] && !msg.isNeedHelp)
        {
            mLastMsgIndex[msg.ChatType] = msg.Index;
        }
        GameContext.GetInstance().isContainsCid(msg.ToCid);
    }

    /// <summary>
    /// Creates the channel's list on first use or when it is null, so callers always get a non-null
    /// list that is stored in mMessages.
    /// </summary>
    private List<Message> GetMessages(EChatType a)
    {
        if (this.mMessages == null)
        {
            this.mMessages = new Dictionary<EChatType, List<Message>>();
        }
        if (this.mMessages.ContainsKey(a))
        {
            if (this.mMessages[a] == null)
            {
                this.mMessages[a] = new List<Message>();
            }
        }
        else
        {
            this.mMessages.Add(a, new List<Message>());
        }
        return this.mMessages[a];
    }

    /// <summary>
    /// 提供给聊天界面访问的接口
    /// </summary>
    public List<CharacterChatData.Message> GetMessageList(EChatType chatType)
    {
        if (this.mMessages == null)
        {
            this.mMessages = new Dictionary<EChatType, List<Message>>();
        }
        if (this.mMessages.ContainsKey(chatType))
        {
            if (this.mMessages[chatType] == null)
            {
                this.mMessages[chatType] = new List<Message>();
            }
        }
        else
        {
            this.mMessages.Add(chatType, new List<Message>());
        }
        SetNewMessageStartIndex(chatType, false, 0);
        return this.mMessages[chatType];
    }
    /// <summary>
    /// Same lookup as GetMessageList, but it leaves the start index and unread flag untouched.
    /// </summary>
    public List<CharacterChatData.Message> GetNewMessageList(EChatType chatType)
    {
        if (this.mMessages == null)
        {
            this.mMessages = new Dictionary<EChatType, List<Message>>();
        }
        if (this.mMessages.ContainsKey(chatType))
        {
            if (this.mMessages[chatType] == null)
            {
                this.mMessages[chatType] = new List<Message>();
            }
        }
        else
        {
            this.mMessages.Add(chatType, new List<Message>());
        }
        return this.mMessages[chatType];
    }
    private void SetNewMessageStartIndex(EChatType a, bool b, int c = 0)
    {
        // The start is count − c + 1, floored at 0. With 30 stored and c = 5 it is 26. With c = 0
        // it is count + 1, past the end, so GetNewMsgs then returns nothing.
        this.mNewMessageStartIndex[a] = UnityEngine.Mathf.Max(this.GetMessages(a).Count - c + 1, 0);  //至少是0，为负数表示当前范围内没有新消息
        if (this.mNewMessageStartIndex[a] == 24)
        {
            this.mNewMessageStartIndex[a] = 25;
        }
        this.mHasNewMsg[a] = b;
    }
    /// <summary>
    /// 获取每个聊天频道的上限条数
    /// </summary>
    /// <returns></returns>
    public int GetMaxNumOfMessageList(EChatType chatType)
    {
        // Channels not seeded by Init report the default of 50.
        if (!mMaxNumOfMessageList.ContainsKey(chatType))
        {
            return 50;
        }
        return mMaxNumOfMessageList[chatType];
    }

    /// <summary>
    /// 获取Chat面板是否打开
    /// </summary>
    /// <returns></returns>
    private bool GetIsOpenChatPanel()
    {
        return BehaviourLocator<ChatPanel, ChatBhvr>.GetInstance().isActive;
    }
    /// <summary>
    /// Gets the index of the last message
    /// </summary>
    /// <returns></returns>
    public ulong GetLastMsgIndex(EChatType chatType)
    {
        if (!mLastMsgIndex.ContainsKey(chatType))
        {
            return 0;
        }
        return mLastMsgIndex[chatType];
    }

    public void SetLastMsgIndex(EChatType chatType, ulong value)
    {
        // Channels not seeded by Init are ignored here rather than added.
        if (!mLastMsgIndex.ContainsKey(chatType))
        {
            return;
        }
        mLastMsgIndex[chatType] = value;
    }

    /// <summary>
    /// Determines whether this instance has new message the specified type.
    /// </summary>
    /// <returns>表示是否有新的未读消息</returns>
    public bool HasNewMsg(EChatType type)
    {
        if (!mHasNewMsg.ContainsKey(type))
        {
            return false;
        }
        return mHasNewMsg[type];
    }

    /// <summary>
    /// Msgs the was readed.
    /// </summary>
    /// <param name='type'>
    /// </param>
    public void MsgWasReaded(EChatType type)
    {
        // The indexer adds the key if it is missing, whereas HasNewMsg checks for it first.
        mHasNewMsg[type] = false;
    }

    /// <summary>
    /// 获取某个频道的新消息
    /// </summary>
    /// <returns>Null if not has new message. List of new messages.</returns>
    /// <param name='type'>消息频道类型</param>
    public List<Message> GetNewMsgs(EChatType type)
    {
        // Copies messages from the stored start to the end, then resets the start past the end.
        // Both dictionaries are indexed directly, so an unseeded channel throws. Once i reaches
        // 24, each addition past 24 collected drops the oldest one collected, so at most 25 are
        // returned. For example, start 0 with 40 stored returns indices 15 to 39.
        List<Message> msgs = new List<Message>();
        for (int i = mNewMessageStartIndex[type], j = this.mMessages[type].Count; i < j; i++)
        {
            if (i >= 24)
            {
                if (msgs.Count > 24)
                {
                    bool m = msgs.Remove(msgs[0]);
                }
            }
            msgs.Add(mMessages[type][i]);
        }
        SetNewMessageStartIndex(type, false, 0);
        return msgs;
    }

    /// <summary>
    /// 处理服务器推送的消息
    /// </summary>
    /// <param name='serverPushMsg'>
    /// Server push message.
    /// </param>
    public void HandleNewMsg(ChatInfoListPacket serverPushMsg)
    {
        // The packet's Count field carries the channel, Kind 1 selects the first branch, and Flags
        // is the number of entries to read from ChatList.
        EChatType type = (EChatType)serverPushMsg.Count;
        // Pruning runs on every push, before any message is added.
        HandleRemoveHelpMsgShipNotAssistant();
        bool isfriend = (serverPushMsg.Kind == 1) ? true : false;
        if (isfriend)
        {
            if (serverPushMsg.Flags > 0)
            {
                SetNewMessageStartIndex(type, false, serverPushMsg.Flags);
                // This branch walks ChatList from its last entry to its first, while the branches
                // below go forward. The order matters because AddMessage drops any non-help
                // message whose Index is below the channel's last index. Entries must therefore
                // arrive in rising Index order to all be kept.
                for (int i = serverPushMsg.Flags - 1; i >= 0; i--)
                {
                    AddMessage(new Message(serverPushMsg.ChatList[i], type));
                }
                BehaviourLocator<ChatPanel, ChatBhvr>.GetInstance().RefreshMessages();
                // After a Kind 1 push the hall shows the Lead channel, whatever channel the push
                // carried.
                List<Message> list = this.GetMessages(EChatType.EChatType_Lead);
                if (list.Count >= 1)
                {
                    BehaviourLocator<GameHallWindow, GameHallBhvr>.GetInstance().ShowChatMessages(list);
                }
            }
            // The Group list is sent to the PvP room even when Flags is 0.
            if (type == EChatType.EChatType_Group)
            {
                List<Message> list = this.GetMessages(EChatType.EChatType_Group);
                if (list.Count >= 1)
                {
                    BehaviourLocator<PvpPrepareRoomView, PvpPrepareRoomBhvr>.GetInstance().SetChatMessages(list);
                }
            }
        }
        else
        {
            if (type == EChatType.EChatType_World)
            {
                if (serverPushMsg.Flags > 0)
                {
                    for (int i = 0; i < serverPushMsg.Flags; i++)
                    {
                        AddMessage(new Message(serverPushMsg.ChatList[i], type));
                    }
                }
                // The hall is also refreshed when a help snapshot exists, even if the push carried
                // no World messages.
                if (oldAssistantApplication.Count > 0 || serverPushMsg.Flags > 0)
                {
                    List<Message> list = this.GetMessages(EChatType.EChatType_World);
                    if (list.Count >= 1)
                    {
                        BehaviourLocator<GameHallWindow, GameHallBhvr>.GetInstance().ShowChatMessages(list);
                    }
                }
            }
            if (type == EChatType.EChatType_Lead)
            {
                if (serverPushMsg.Flags > 0)
                {
                    mHasNewMsg[type] = true;
                    for (int i = 0; i < serverPushMsg.Flags; i++)
                    {
                        AddMessage(new Message(serverPushMsg.ChatList[i], type));
                    }
                }
                List<Message> list = this.GetMessages(EChatType.EChatType_Lead);
                if (list.Count >= 1)
                {
                    BehaviourLocator<PvpPrepareRoomView, PvpPrepareRoomBhvr>.GetInstance().SetChatMessages(list);
                }
            }
            if (type == EChatType.EChatType_Game)
            {
                // Game channel messages are not stored; only the count is passed to the hall's
                // tip.
                BehaviourLocator<GameHallWindow, GameHallBhvr>.GetInstance().ShowNewChatTip(serverPushMsg.Flags);
            }
        }
    }
    /// <summary>
    /// For each request list, requests whose cid was recorded at an earlier push are removed from
    /// GameContext, and whatever remains is recorded again. The first list's gate tests its request
    /// snapshot, while the second list's gate tests its cid list.
    /// </summary>
    private void HandleRemoveHelpMsgShipNotAssistant()
    {
        if (oldAssistantApplication.Count == 0)
        {
            HandleOldApplication();
            hasApplication = false;
        }
        else
        {
            for (int ii = 0, n = GameContext.GetInstance().GetHelpRequests().Count; ii < n; ii++)
            {
                UInt32 cidToTest = GameContext.GetInstance().GetHelpRequests()[ii].mCid;
                if (oldAssistantApplicationCIDs.Contains(cidToTest))
                {
                    GameContext.GetInstance().RemoveHelpRequest(cidToTest);
                    // Stepping back the index and bound assumes RemoveHelpRequest removes exactly that entry
                    // from the list being walked.
                    ii--;
                    n--;
                }
            }
            if (GameContext.GetInstance().GetHelpRequests().Count > 0)
            {
                hasApplication = true;
                HandleOldApplication();
            }
            else
            {
                hasApplication = false;
            }
        }
        if (oldAssistantApplicationCIDsNew.Count == 0)
        {
            HandleOldApplicationNew();
            noHasApplication = false;
        }
        else
        {
            for (int ii = 0, n = GameContext.GetInstance().GetNewHelpRequests().Count; ii < n; ii++)
            {
                UInt32 cidToTest = GameContext.GetInstance().GetNewHelpRequests()[ii].mCid;
                if (oldAssistantApplicationCIDsNew.Contains(cidToTest))
                {
                    // Same assumption for RemoveNewHelpRequest and the second request list.
                    GameContext.GetInstance().RemoveNewHelpRequest(cidToTest);
                    ii--;
                    n--;
                }
            }
            if (GameContext.GetInstance().GetNewHelpRequests().Count > 0)
            {
                noHasApplication = true;
                HandleOldApplicationNew();
            }
            else
            {
                noHasApplication = false;
            }
        }
    }
    /// <summary>
    /// Time since the last poll. RequestAll and Tick reset it to 0.
    /// </summary>
    private float timerNoPackage = 0.0f;
    /// <summary>
    /// Accumulates toward the 10-second clearing of the recorded help cids.
    /// </summary>
    private float timerReNoPackage = 0.0f;
    /// <summary>
    /// Poll interval while the chat panel is closed. It is 0 until the first closed-panel poll, so
    /// that poll happens on the first such Tick, and it stays 30 after that.
    /// </summary>
    private float timerReCDPackage = 0.0f;
    private bool imidiately = false;
    public new void Tick()
    {
        timerReNoPackage += TimeSource.GetDeltaTime();
        timerNoPackage += TimeSource.GetDeltaTime();
        // Every 10 seconds the recorded cids are dropped, so the next push removes no help
        // requests from either list.
        if (timerReNoPackage >= 10.0f)
        {
            timerReNoPackage = 0;
            oldAssistantApplicationCIDs.Clear();
            oldAssistantApplicationCIDsNew.Clear();
        }
        if (GetIsOpenChatPanel())
        {
            if (timerNoPackage >= mPackageRequestCD && imidiately)
            {
                RequestAll();
                timerNoPackage = 0.0f;
                imidiately = false;
            }
            else if (timerNoPackage >= mPackageRequestCD)
            {
                RequestAll();
                timerNoPackage = 0.0f;
            }
        }
        else
        {
            if (timerNoPackage >= timerReCDPackage)
            {
                timerNoPackage = 0.0f;
                RequestAll();
                timerReCDPackage = 30.0f;
            }
        }

    }
    public void RequestImidiately()
    {
        imidiately = false;
        timerNoPackage = mPackageRequestCD;
    }
    /// <summary>
    /// 请求所有频道的消息
    /// </summary>
    public void RequestAll()
    {
        // RequestAll resets the timer itself, so a direct call also delays the next timed poll.
        // Game and AirshipAssistance are not polled here.
        timerNoPackage = 0.0f;
        RequestNewMsg(EChatType.EChatType_World);
        RequestNewMsg(EChatType.EChatType_Group);
        RequestNewMsg(EChatType.EChatType_Lead);
    }
    public void RequestNewMsg(EChatType chatType)
    {
        if (chatType == EChatType.EChatType_World)
        {
            // World is always requested with false; the other channels pass whether the chat panel
            // is open.
            ChatRequester.RequestChatMessages(chatType, false, GetLastMsgIndex(chatType));
        }
        else
        {
            ChatRequester.RequestChatMessages(chatType, GetIsOpenChatPanel(), GetLastMsgIndex(chatType));
        }
    }

    /// <summary>
    /// 更新发送者的名字或Vip等级
    /// </summary>
    /// <param name='_cid'>
    /// CID
    /// </param>
    public void UpdateNameAndVIPLevel(UInt32 _cid)
    {
        // Each label command matching the cid is applied once and then removed, with i-- keeping
        // the loop on the element that slid into place. The three panel lists are handled only
        // while the chat panel is active; the hall list is always handled.
        if (BehaviourLocator<ChatPanel, ChatBhvr>.GetInstance().isActive)
        {
            for (int i = 0; i < commondSelfList.Count; i++)
            {
                if (_cid == commondSelfList[i].cid)
                {
                    commondSelfList[i].ChangeSelfName();
                    commondSelfList.RemoveAt(i);
                    i--;
                    // The panel is redrawn only when a match empties the self list.
                    if (commondSelfList.Count == 0)
                    {
                        BehaviourLocator<ChatPanel, ChatBhvr>.GetInstance().RefreshMessages();
                    }
                }
            }
            for (int i = 0; i < commondCommonList.Count; i++)
            {
                if (_cid == commondCommonList[i].cid)
                {
                    commondCommonList[i].ChangeCommonName();
                    commondCommonList.RemoveAt(i);
                    i--;
                }
            }
            for (int i = 0; i < VipLevelChatList.Count; i++)
            {
                if (_cid == VipLevelChatList[i].cid)
                {
                    VipLevelChatList[i].ResetVipLevelSprite();
                    VipLevelChatList.RemoveAt(i);
                    i--;
                }
            }
        }
        if (nullNameMessageList.Count > 0)
        {
            for (int i = 0; i < nullNameMessageList.Count; i++)
            {
                if (_cid == nullNameMessageList[i].Cid)
                {
                    nullNameMessageList[i].SenderName = GameContext.GetInstance().getNameByCid(_cid);
                }
            }
        }
        if (nullVIPLevelMessageList.Count > 0)
        {
            for (int i = 0; i < nullVIPLevelMessageList.Count; i++)
            {
                if (_cid == nullVIPLevelMessageList[i].Cid)
                {
                    nullVIPLevelMessageList[i].mVipLevel = GameContext.GetInstance().GetVipLevelByCid(_cid);
                }
            }
        }
        for (int i = 0; i < gameHallChatList.Count; i++)
        {
            if (_cid == gameHallChatList[i].cid)
            {
                gameHallChatList[i].ChangeGameHallCommonName();
                gameHallChatList.RemoveAt(i);
                i--;
                // The hall is redrawn once for every matching entry.
                BehaviourLocator<GameHallWindow, GameHallBhvr>.GetInstance().ShowChatMessages(this.GetMessages(EChatType.EChatType_World));
            }
        }
    }

    /// <summary>
    /// A struct copied into the lists. Its methods write through the UILabel references it holds,
    /// so the labels change even though the list holds copies.
    /// </summary>
    public struct chatItemCommond
    {
        public UILabel commonSenderName;
        public UILabel selfToName;
        public UILabel gameHallSenderName;
        public GameObject popGameObject;
        public string name;
        public uint cid;
        public void ChangeSelfName()
        {
            // The bracketed hex codes are label colour tags, each closed by [-].
            selfToName.text = "[00c0ff]" + StaticText.LoadString(StaticText.TextType.ChatMe) + "[-]" + string.Format(StaticText.LoadString(StaticText.TextType.ChatSayTo), "[00ff00]" + GameContext.GetInstance().getNameByCid(this.cid) + "[-]");
            name = selfToName.text;
            ChatItem.ControlPopPosition(selfToName, popGameObject);
        }
        public void ChangeCommonName()
        {
            commonSenderName.text = "[00ff00]" + GameContext.GetInstance().getNameByCid(this.cid) + "[-]";
            ChatItem.ControlPopPosition(commonSenderName, popGameObject);
        }
        public void ChangeGameHallCommonName()
        {
            gameHallSenderName.text = GameContext.GetInstance().getNameByCid(this.cid) + ":";
        }
    }


    public struct chatItemVipLevelCommond
    {
        public UISprite VipIcon;
        public uint cid;

        public void ResetVipLevelSprite()
        {
            VipIcon.gameObject.SetActive(true);
            // The icon is looked up from the cid's current VIP level in GameContext.
            CSVData.CharVip.VipInfo vipData = CSVData.CharVip.Instance.GetVIPInfoByVipLevel(GameContext.GetInstance().GetVipLevelByCid(cid));
            UITools.FillSprite(VipIcon, vipData.Icon);
        }
    }
    /// <summary>
    /// Filled by RegisterGameHallChatCommonCommand and drained by UpdateNameAndVIPLevel once the
    /// cid's name is known.
    /// </summary>
    public List<chatItemCommond> gameHallChatList = new List<chatItemCommond>();
    /// <summary>
    /// 添加自己的ChatItemCommond
    /// </summary>
    public List<chatItemCommond> commondSelfList = new List<chatItemCommond>();
    /// <summary>
    /// 添加别人的ChatItemCommond
    /// </summary>
    public List<chatItemCommond> commondCommonList = new List<chatItemCommond>();
    /// <summary>
    /// 添加起Vip等级的ChatItemCommond
    /// </summary>
    public List<chatItemVipLevelCommond> VipLevelChatList = new List<chatItemVipLevelCommond>();
    public void RegisterChatItemCommand(chatItemCommond cmd)
    {
        commondSelfList.Add(cmd);
    }
    public void RegisterChatItemCommonCommand(chatItemCommond cmd)
    {
        commondCommonList.Add(cmd);
    }
    public void RegisterGameHallChatCommonCommand(chatItemCommond cmd)
    {
        gameHallChatList.Add(cmd);
    }
    public void RegisterVipLevelChatCommand(chatItemVipLevelCommond vipCmd)
    {
        VipLevelChatList.Add(vipCmd);
    }
}
