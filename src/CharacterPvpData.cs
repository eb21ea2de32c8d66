/*
 * Holds the client-side state of a PvP arena room and moves the local player through it.
 * CharacterPvpData keeps two sides of four PvpPlayerInfo slots, the room's ids and modes, and a
 * table of state objects. Server packets arrive in the *Proceser methods, which update these
 * fields, switch the active state through OnPlayerStateChange and refresh the room through
 * UpdateRoomState. Outgoing requests (CreateRoom, QuickMatch, SearchRoom, InviteFriend, BeginGame)
 * send packets whose answers come back to those handlers. Init must run first, because the
 * forwarding methods depend on the active state it sets. PvpPlayerInfo fills each slot and reads a
 * member's name, rank and icons from the character data's full-info cache, using the local
 * character's own data when the cid is the local one.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;
using CSVData;

/// <summary>
/// One room slot or invite entry. IsUsing marks a slot that holds a member, and GetData returns the
/// object itself as its data item.
/// </summary>
public class PvpPlayerInfo : IEndlessDataProvider
{
    public bool IsUsing = false;
    public bool IsReady = false;
    public uint cid;
    public bool IsEnter = false;
    public EPvpRoomStatus PlayerStatus;

    /// <summary>
    /// Full info for cid from the character data. It is null until looked up, and an entry whose
    /// FullCid is zero counts as not loaded, so each getter repeats the lookup until real data is
    /// there.
    /// </summary>
    BaseData.PlayerFullInfo cache = null;
    /// <summary>
    /// Empty slot with IsUsing false and cid zero; Init makes eight of these.
    /// </summary>
    public PvpPlayerInfo()
    {
        IsReady = false;
        IsUsing = false;
    }

    /// <summary>
    /// Invite entry: it asks for the player's full info at once but leaves cache null, so the
    /// getters look it up on first read.
    /// </summary>
    public PvpPlayerInfo(uint cid)
    {
        this.cid = cid;
        cache = null;
        GameContext.GetCharacterData().RequestFullInfo(cid);
    }

    public PvpPlayerInfo(SArenaRoomMember info)
    {
        SetInfo(info);
    }

    public void SetInfo(SArenaRoomMember info)
    {
        cid = info.mCid;
        cache = GameContext.GetCharacterData().GetPlayerFullInfo(cid);
        // A member not known yet is asked for; the room shows it once it has come.
        if (cache.FullCid == 0)
        {
            GameContext.GetCharacterData().RequestOtherPlayerFullInfo(cid, c => GameContext.GetCharacterData().GetPvp().UpdateRoomState());
        }
        PlayerStatus = (EPvpRoomStatus)info.mStatus;
        // A zero mIsReady or IsEnter counts as true here, and any other value counts as false.
        IsReady = info.mIsReady == 0 ? true : false;
        IsEnter = info.IsEnter == 0 ? true : false;
        IsUsing = true;
    }

    /// <summary>
    /// Empties the slot. PlayerStatus, IsEnter and cache keep their old values until the next
    /// SetInfo.
    /// </summary>
    public void Clear()
    {
        IsUsing = false;
        cid = 0;
        IsReady = false;
    }

    public object GetData()
    {
        return this;
    }

    public string HeadImgName
    {
        get {
            // A missing cache or one with FullCid zero counts as not loaded yet. When cid matches
            // CharacterCid the value comes from the local character data instead of the cache.
            if (cache == null || cache.FullCid == 0)
            {
                if (cid == GameContext.GetCharacterData().CharacterCid)
                {
                    return GameContext.GetCharacterData().GetHeadShow();
                }

                cache = GameContext.GetCharacterData().GetPlayerFullInfo(cid);
            }

            // An entry with no mHead gives an empty icon name.
            if (cache != null && cache.mHead != null)
            {
                return cache.mHead.Icon;
            }

            return string.Empty;
        }
    }

    public string PlayerName
    {
        get
        {
            if (cache == null || cache.FullCid == 0)
            {
                if (cid == GameContext.GetCharacterData().CharacterCid)
                {
                    return GameContext.GetCharacterData().CharacterName;
                }

                cache = GameContext.GetCharacterData().GetPlayerFullInfo(cid);
            }

            if (cache != null)
            {
                return cache.mCName;
            }

            return string.Empty;
        }
    }

    public string Rank
    {
        get
        {
            if (cache == null || cache.FullCid == 0)
            {
                if (cid == GameContext.GetCharacterData().CharacterCid)
                {
                    return MilitaryRankCsv.Instance.GetRankNameByExp(GameContext.GetCharacterData().MilitaryExp);
                }

                cache = GameContext.GetCharacterData().GetPlayerFullInfo(cid);
                // A lookup that still has FullCid zero also triggers a request through
                // ChatRequester.
                if (cache != null && cache.FullCid == 0)
                {
                    ChatRequester.RequestPlayerFullInfo(cid);
                }
            }
            if (cache != null)
            {
                return MilitaryRankCsv.Instance.GetRankNameByExp(cache.mMilitaryRank);
            }

            // Without a cache, the rank for zero experience is shown.
            return MilitaryRankCsv.Instance.GetRankNameByExp(0);
        }
    }

    public string Level
    {
        get
        {
            if (cache == null || cache.FullCid == 0)
            {
                if (cid == GameContext.GetCharacterData().CharacterCid)
                {
                    // For the local player the value is PvpExp; for others it is mARankGrade. Both
                    // are turned into strings.
                    return GameContext.GetCharacterData().PvpExp.ToString();
                }

                cache = GameContext.GetCharacterData().GetPlayerFullInfo(cid);
            }

            if (cache != null)
            {
                return cache.mARankGrade.ToString();
            }

            return string.Empty; ;
        }
    }

    public string RankIcon
    {
        get
        {
            if (cache == null || cache.FullCid == 0)
            {
                // This lookup is done again below whenever cid does not match CharacterCid.
                cache = GameContext.GetCharacterData().GetPlayerFullInfo(cid);

                if (cid == GameContext.GetCharacterData().CharacterCid)
                {
                    return MilitaryRankCsv.Instance.GetRankIconByExp(GameContext.GetCharacterData().MilitaryExp);
                }

                cache = GameContext.GetCharacterData().GetPlayerFullInfo(cid);
            }

            if (cache != null)
            {
                return MilitaryRankCsv.Instance.GetRankIconByExp(cache.mMilitaryRank);
            }
            return string.Empty;
        }
    }

    public int VipLevel
    {
        get
        {
            if (cache == null || cache.FullCid == 0)
            {
                if (cid == GameContext.GetCharacterData().CharacterCid)
                {
                    return GameContext.GetCharacterData().GetVipLevel();
                }

                cache = GameContext.GetCharacterData().GetPlayerFullInfo(cid);
            }

            if (cache != null)
            {
                return cache.mVLevel ;
            }

            return 0;
        }
    }

    public string TiersName
    {
        get
        {
            if (cache == null || cache.FullCid == 0)
            {
                if (cid == GameContext.GetCharacterData().CharacterCid)
                {
                    // The tier comes from the PvP arena table, by PvpExp for the local player and
                    // by mARankGrade for others. With no cache, the tier for zero is used.
                    return CSVData.PvpArenaCsv.Instance.GetDataByExp(GameContext.GetCharacterData().PvpExp).rankName;
                }

                cache = GameContext.GetCharacterData().GetPlayerFullInfo(cid);
            }

            if (cache != null)
            {
                return CSVData.PvpArenaCsv.Instance.GetDataByExp(cache.mARankGrade).rankName;
            }
            return CSVData.PvpArenaCsv.Instance.GetDataByExp(0).rankName;
        }
    }

     
}

public class CharacterPvpData
{
    /// <summary>
    /// Keys of the states table. The active key picks which PvpStateBase handles the forwarded
    /// calls.
    /// </summary>
    public enum PlayerState
    {
        EStateHold,
        EStateInRoom,
        EStateInQuickRoom,
        EStateInWaitingRoom,
        EStateInGame,
        EStateInQuickGame
    }

    //房间属性
    public EPvpRoomMode RoomMode;
    public EPvpTeamMode teamMode;
    public PvpPlayModeData PlayModeData;

    
    public uint OutlandId;
    public uint RoomHash = 0;
    public EPvpRoomStatus RoomStatus;
    public EPvpMode PvpMode;
    public EPvpTeamReviveMode PlayMode;
    public EPvpTeamReviveMenu PlayMenu;
    public EPvpFireMode FireMode;


    /// <summary>
    /// playerState is the current state and lastState the one before the last change. baseState is
    /// the handler object for playerState.
    /// </summary>
    PlayerState playerState = PlayerState.EStateHold;
    Dictionary<PlayerState, PvpStateBase> states = new Dictionary<PlayerState,PvpStateBase>();
    PlayerState lastState = PlayerState.EStateHold;
    PvpStateBase baseState;


    public uint roomId = 0;
    public uint roomOwnerCid = 0;

    bool showPvpLoading = false;
    public bool ShowPvpLoading
    {
        set {showPvpLoading = value;}
        get { return showPvpLoading;}
    }

    public List<PvpPlayerInfo> inviteList = new List<PvpPlayerInfo>();

    /// <summary>
    /// Both sides are keyed 0 to 3 by Init. RoomInfoProceser fills the left side from Members and
    /// the right side from Spectators.
    /// </summary>
    Dictionary<uint, PvpPlayerInfo> leftMember = new Dictionary<uint,PvpPlayerInfo>();
    Dictionary<uint, PvpPlayerInfo> rightMember = new Dictionary<uint, PvpPlayerInfo>();

    /// <summary>
    /// Counts filled slots, so the result runs from 0 to 4. Empty slots stay in the dictionary with
    /// IsUsing false.
    /// </summary>
    public int CountLeftPlayer()
    {
        int num = 0;
        foreach (PvpPlayerInfo player in leftMember.Values)
        {
            if (player.IsUsing)
            {
                num += 1;
            }
        }
        return num;
    }

    public int CountRightPlayer()
    {
        int num = 0;
        foreach (PvpPlayerInfo player in rightMember.Values)
        {
            if (player.IsUsing)
            {
                num += 1;
            }
        }
        return num;
    }

    /// <summary>
    /// Returns the live dictionary itself, so callers see later slot updates.
    /// </summary>
    public Dictionary<uint, PvpPlayerInfo> GetLeftMembers()
    {
        return leftMember;
    }

    public Dictionary<uint, PvpPlayerInfo> GetRightMembers()
    {
        return rightMember;
    }

    /// <summary>
    /// Asks the active state to refresh now; baseState must already be set by Init.
    /// </summary>
    public void UpdateRoomState()
    {
        baseState.TickNow();
    }

    /// <summary>
    /// With cid zero the check uses CharacterCid as the local player's cid.
    /// </summary>
    public bool IsRoomOwner(uint cid = 0)
    {
        if (cid == 0)
        {
            return GameContext.GetCharacterData().CharacterCid == roomOwnerCid;
        }

        return cid == roomOwnerCid;
    }


    /// <summary>
    /// Builds the arena login from the local cid, the RoomHash from the last EnterPvpRoomProceser,
    /// and the current roomId.
    /// </summary>
    public ArenaLoginParam GetArenaLoginParam()
    {
        ArenaLoginParam param = new ArenaLoginParam();
        param.cid = GameContext.GetCharacterData().CharacterCid;
        param.hash = this.RoomHash;
        param.roomId = this.roomId;
        return param;
    }

    string arenaAddress;
    ushort arenaPort;

    /// <summary>
    /// The match begins on the arena server at address:port: the room's state becomes the game
    /// state and the map of OutlandId loads.
    /// </summary>
    public void EnterArena(string address, ushort port)
    {
        arenaAddress = address;
        arenaPort = port;
        // A quick-match room leads to the quick game state; any other state leads to the normal
        // game state.
        OnPlayerStateChange(playerState == PlayerState.EStateInQuickRoom ? PlayerState.EStateInQuickGame : PlayerState.EStateInGame);
        // OutlandId, set by QuickMatchProceser or RoomInfoProceser, picks the outland row, and
        // that row's MapId names the map to load.
        PVPOutlandCSV.PVPOutlandItem outland = CSVBase<PVPOutlandCSV>.Instance.GetItem((int)OutlandId);
        string mapName = CSVBase<MapCSV>.Instance.GetItem(outland.MapId).MapName;
        GameBase.LevelLoader.Instance.LoadLevel(new GameBase.LevelInfo(GameBase.LevelType.VostokBigMap, mapName));
    }

    /// <summary>
    /// The arena map is there: joins the arena server named by EnterArena, for level.
    /// </summary>
    public void ConnectArena(NetGame.NetGameLevel level)
    {
        NetGame.NetMessageManager.Connect(arenaAddress, arenaPort, GetArenaLoginParam(), level);
    }

    public bool IsInRoom()
    {
        return (PlayerState.EStateInRoom == playerState);
    }

    /// <summary>
    /// Looks the cid up by slot keys 0 to 3, left side before right; a cid on neither side gives
    /// EPvpTeamNone. Empty slots have cid zero, so looking up zero matches the first empty left
    /// slot.
    /// </summary>
    public EPvpTeamSide PlayerTeamSide(uint cid)
    {
        for (uint i = 0; i < leftMember.Count; ++i)
        {
            PvpPlayerInfo player = leftMember[i];
            if(player.cid == cid)
            {
                return EPvpTeamSide.EPvpTeamSide1;
            }
        }

        for (uint i = 0; i < rightMember.Count; ++i)
        {
            PvpPlayerInfo player = rightMember[i];
            if (player.cid == cid)
            {
                return EPvpTeamSide.EPvpTeamSide2;
            }
        }
       
        return EPvpTeamSide.EPvpTeamNone;
    }

    /// <summary>
    /// With cid zero the local player's cid is used. A cid found in no slot counts as not ready.
    /// </summary>
    public bool IsPlayerBeReady(uint cid = 0)
    {
        if (cid == 0)
        {
            CharacterDataHub cm = GameContext.GetCharacterData();
            cid = cm.CharacterCid;
        }

        for (uint i = 0; i < leftMember.Count; ++i)
        {
            PvpPlayerInfo player = leftMember[i];
            if (player.cid == cid)
            {
                return leftMember[i].IsReady;
            }
        }

        for (uint i = 0; i < rightMember.Count; ++i)
        {
            PvpPlayerInfo player = rightMember[i];
            if (player.cid == cid)
            {
                return rightMember[i].IsReady;
            }
        }
        return false;
    }

    /// <summary>
    /// Only slots in use are checked, so a room with no members gives true, and one unready member
    /// on either side gives false.
    /// </summary>
    public bool IsEveryOneBeReady()
    {
        bool ret = true;

        for (uint i = 0; i < leftMember.Count; ++i)
        {
            PvpPlayerInfo player = leftMember[i];//如果包含空位置的信息，在此处特殊处理

            if (player.IsUsing)
            {
                if (!leftMember[i].IsReady)
                {
                    ret = false;
                }
            }
        }

        for (uint i = 0; i < rightMember.Count; ++i)
        {
            PvpPlayerInfo player = rightMember[i];
            if (player.IsUsing)
            {
                if (!rightMember[i].IsReady)
                {
                    ret = false;
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Must run once before any other call. Dictionary.Add throws on a duplicate key, so a second
    /// call throws.
    /// </summary>
    public void Init()
    {
        states.Add(PlayerState.EStateHold, new PvpStateHold(this));
        states.Add(PlayerState.EStateInRoom, new PvpStateInRoom(this));
        // Both game states use the plain base state.
        states.Add(PlayerState.EStateInQuickRoom, new PvpStateInQuickRoom(this));
        states.Add(PlayerState.EStateInWaitingRoom, new PvpStateWaitingForRoom(this));
        states.Add(PlayerState.EStateInGame, new PvpStateBase(this));
        states.Add(PlayerState.EStateInQuickGame, new PvpStateBase(this));

        // Starts in the hold state. baseState is still null here, so nothing is deactivated.
        OnPlayerStateChange(PlayerState.EStateHold);

        // Four slots per side, keyed 0 to 3. The loops over Count elsewhere use these keys as
        // indexes.
        for (uint i = 0; i < 4; ++i)
        {
            leftMember.Add(i, new PvpPlayerInfo());
            rightMember.Add(i, new PvpPlayerInfo());
        }
    }

    /// <summary>
    /// Records the previous state, deactivates the old handler, then activates the new one.
    /// states[playerState] throws KeyNotFoundException if Init has not filled the table.
    /// </summary>
    public void OnPlayerStateChange(PlayerState state)
    {
        lastState = playerState;
        playerState = state;

        if (baseState != null)
        {
            baseState.Deactivate();
        }

        baseState = states[playerState];

        baseState.Activate();
    }

    /// <summary>
    /// The active state handles the packet before RoomHash is taken from Color, so during the
    /// handler RoomHash still holds its previous value.
    /// </summary>
    public void EnterPvpRoomProceser(ArenaNamePacket param)
    {
        baseState.EnterPvpRoomProceser(param);
        RoomHash = param.Color;
    }

    public void WaitInfoProceser(ArenaHealthPacket info)
    {
        baseState.WaitInfoProceser(info);
    }

    public void Tick()
    {
        baseState.Tick();
    }

    /// <summary>
    /// Cid in the create answer is the new room's id. The prepare room opens in the room state and
    /// refreshes at once.
    /// </summary>
    public void RoomCreateProceser(ArenaSpawnPacket info)
    {
        roomId = info.Cid;    
        OnPlayerStateChange(PlayerState.EStateInRoom);
        BehaviourLocator<PvpPrepareRoomView, PvpPrepareRoomBhvr>.GetInstance().Open();
        UpdateRoomState();
    }

    /// <summary>
    /// Only the first entry of the character data's inviteList gets a decline response, and then
    /// the whole list is emptied. An empty list sends nothing.
    /// </summary>
    public void DenyAllInviteMsg()
    {
        List<PvpPlayerInfo> clist = GameContext.GetCharacterData().inviteList;
        if (clist.Count > 0)
        {
            ChatRequester.SendFriIdInviteResponse(clist[0].cid, false);
        }
        clist.Clear();

    }

    public void EnterRoomProceser(ArenaNamePacket info)
    {
        
    }

    /// <summary>
    /// A nonzero WaitSeconds is the id of the room joined: the invite window closes and the prepare
    /// room opens. Zero only resets roomId and closes the window, leaving the player state as it
    /// is.
    /// </summary>
    public void AwnserFriendInvite(ArenaQueuePacket info)
    {
        if (info.WaitSeconds != 0)
        {
            BehaviourLocator<PvpBeInvitedView, PvpBeInvitedBhvr>.GetInstance().Close();
            roomId = info.WaitSeconds;

            OnPlayerStateChange(PlayerState.EStateInRoom);
            BehaviourLocator<PvpPrepareRoomView, PvpPrepareRoomBhvr>.GetInstance().Open();
        }
        else
        {
            roomId = 0;
            BehaviourLocator<PvpBeInvitedView, PvpBeInvitedBhvr>.GetInstance().Close();
        }
    }

    /// <summary>
    /// A nonzero Cid is the room found. Zero means none was found, and the waiting state set by
    /// SearchRoom goes back to hold.
    /// </summary>
    public void SearchRoomProceser(ArenaKillPacket info)
    {
        if (info.Cid != 0)
        {
            BehaviourLocator<PvpBeInvitedView, PvpBeInvitedBhvr>.GetInstance().Close();
            roomId = info.Cid;

            OnPlayerStateChange(PlayerState.EStateInRoom);
            BehaviourLocator<PvpPrepareRoomView, PvpPrepareRoomBhvr>.GetInstance().Open();
        }
        else
        {
            roomId = 0;
            BehaviourLocator<PvpBeInvitedView, PvpBeInvitedBhvr>.GetInstance().Close();
            OnPlayerStateChange(PlayerState.EStateHold);
        }
    }

    /// <summary>
    /// Flag is the number of ids to read from IdList, and each entry's constructor requests that
    /// player's full info. The invited window shows only when the list is not empty.
    /// </summary>
    public void GetInviteListProceser(ArenaIdListPacket param)
    {

        if (inviteList == null)
        {
            inviteList = new List<PvpPlayerInfo>();
        }
        inviteList.Clear();

        for (int i = 0; i < param.Flag; ++i)
        {
            PvpPlayerInfo member = new PvpPlayerInfo(param.IdList[i]);

            inviteList.Add(member);
        }
        if (inviteList.Count > 0)
        {
            BehaviourLocator<PvpBeInvitedView, PvpBeInvitedBhvr>.GetInstance().Show();
        }
    }

    public void OnPrepareWinClose()
    {
        // The active state decides what closing the prepare window does.
        baseState.OnClosePrepareWin();
    }

    /// <summary>
    /// The owner starts the match. Any other member sends the opposite of its current ready flag,
    /// so each press toggles readiness.
    /// </summary>
    public void BeginGame()
    {
        if (roomOwnerCid == GameContext.GetCharacterData().CharacterCid)
        {
            ChatRequester.SendBeginPvpGameRequest(roomId);
        }
        else
        {
            ChatRequester.SendArenaRoomReadyRequest(!IsPlayerBeReady(GameContext.GetCharacterData().CharacterCid));
        }
    }

    /// <summary>
    /// The room's news and the quick match's queue come to the data of the character now playing;
    /// registered once for the whole process.
    /// </summary>
    static CharacterPvpData()
    {
        // The handlers do nothing while GameContext has no instance.
        NetworkDispatcher.GetInstance().Register<ArenaRoomDetailPacket>(p => { if (GameContext.GetInstance() != null) GameContext.GetInstance().GetPvp().RoomInfoProceser(p); });
        NetworkDispatcher.GetInstance().Register<ArenaMapPacket>(p => { if (GameContext.GetInstance() != null) GameContext.GetInstance().GetPvp().QuickMatchProceser(p); });
    }

    /// <summary>
    /// Makes a room of the chosen modes (ArenaLoadoutPacket, Item1-6: RoomMode, teamMode, PvpMode,
    /// PlayMode, PlayMenu, FireMode); the answer is ArenaSpawnPacket (RoomCreateProceser).
    /// </summary>
    public void CreateRoom()
    {
        ArenaLoadoutPacket packet = new ArenaLoadoutPacket();
        packet.Item1 = (byte)RoomMode;
        packet.Item2 = (byte)teamMode;
        packet.Item3 = (byte)PvpMode;
        packet.Item4 = (byte)PlayMode;
        packet.Item5 = (byte)PlayMenu;
        packet.Item6 = (byte)FireMode;
        SessionManager.GetInstance().Send(packet);
    }

    /// <summary>
    /// Asks for a quick match of the chosen modes (ArenaSettingsPacket, Flag1-5: teamMode, PvpMode,
    /// PlayMode, PlayMenu, FireMode); the answer is ArenaMapPacket (QuickMatchProceser).
    /// </summary>
    public void QuickMatch()
    {
        // RoomMode is set only locally; the quick-match packet carries no room mode.
        RoomMode = EPvpRoomMode.E_PvpRoomMode_QuickMatch;
        ArenaSettingsPacket packet = new ArenaSettingsPacket();
        packet.Flag1 = (byte)teamMode;
        packet.Flag2 = (byte)PvpMode;
        packet.Flag3 = (byte)PlayMode;
        packet.Flag4 = (byte)PlayMenu;
        packet.Flag5 = (byte)FireMode;
        SessionManager.GetInstance().Send(packet);
    }

    /// <summary>
    /// Waits for an open room of the chosen PvpMode (ArenaDamagePacket); the answer is ArenaKillPacket
    /// (SearchRoomProceser).
    /// </summary>
    public void SearchRoom()
    {
        OnPlayerStateChange(PlayerState.EStateInWaitingRoom);
        ArenaDamagePacket packet = new ArenaDamagePacket();
        packet.Damage = (uint)PvpMode;
        SessionManager.GetInstance().Send(packet);
    }

    /// <summary>Invites a friend to the room (ArenaInvitePacket); the room comes back.</summary>
    public void InviteFriend(uint cid)
    {
        ArenaInvitePacket packet = new ArenaInvitePacket();
        packet.Cid = cid;
        SessionManager.GetInstance().Send(packet);
    }

    /// <summary>
    /// The quick match is queued for the outland MapIndex: the player waits in the quick room.
    /// </summary>
    public void QuickMatchProceser(ArenaMapPacket info)
    {
        OutlandId = info.MapIndex;
        OnPlayerStateChange(PlayerState.EStateInQuickRoom);
    }

    /// <summary>
    /// The room as it is now: RoomTime its id, Seed its owner, MapId its outland, Option1-6 its
    /// modes, Members and Spectators its two sides.
    /// </summary>
    public void RoomInfoProceser(ArenaRoomDetailPacket info)
    {
        roomId = info.RoomTime;
        roomOwnerCid = info.Seed;
        OutlandId = info.MapId;
        RoomMode = (EPvpRoomMode)info.Option1;
        teamMode = (EPvpTeamMode)info.Option2;
        PvpMode = (EPvpMode)info.Option3;
        PlayMode = (EPvpTeamReviveMode)info.Option4;
        PlayMenu = (EPvpTeamReviveMenu)info.Option5;
        FireMode = (EPvpFireMode)info.Option6;
        // PlayModeData is looked up from the four mode values just read.
        PlayModeData = CSVData.CSVBase<PvpPlayModeInfoCsv>.Instance.GetPlayMode(PvpMode, PlayMode, PlayMenu, FireMode);
        RoomStatus = (EPvpRoomStatus)info.RoomStatus;
        // Slot i takes Members[i] and Spectators[i]. With two members, slots 0 and 1 are filled
        // and slots 2 and 3 are cleared. Entries past index 3 are not read.
        for (uint i = 0; i < leftMember.Count; ++i)
        {
            SetSlot(leftMember[i], info.Members, i);
            SetSlot(rightMember[i], info.Spectators, i);
        }
        // The refresh runs after every slot is set, so the active state sees the whole room.
        UpdateRoomState();
    }

    /// <summary>
    /// A null array or an index past its end empties the slot.
    /// </summary>
    private static void SetSlot(PvpPlayerInfo slot, SArenaRoomMember[] members, uint i)
    {
        if (members != null && i < members.Length)
        {
            slot.SetInfo(members[i]);
        }
        else
        {
            slot.Clear();
        }
    }
}
