using System;
using Gameplay;
using Network;
using UISystem;
using UnityEngine;

/// <summary>
/// What the client does with each reply of the game's servers: the login steps (account, zones,
/// game server, character), and the player data the replies carry into GameContext.
/// </summary>
public class SessionService
{
    private static SessionService mInstance = new SessionService();
    private bool mInited;

    public static SessionService GetInstance()
    {
        return mInstance;
    }

    /// <summary>
    /// Runs when the zone lists have come (public list, then the account's list).
    /// </summary>
    public event Action ZoneListChanged;

    /// <summary>
    /// Runs when the game server asks for a new character; the job it suggests comes along.
    /// </summary>
    public event Action<ushort> CreateCharacter;

    /// <summary>
    /// Registers the reply handlers once.
    /// </summary>
    public void Init()
    {
        if (mInited)
        {
            return;
        }
        mInited = true;
        NetworkDispatcher dispatcher = NetworkDispatcher.GetInstance();
        dispatcher.RegisterState(OnConnectState);
        dispatcher.Register(C2S.LOGIN, OnLogin);
        // The ping's answer only ends its wait.
        dispatcher.Register(C2S.PING, () => { });
        dispatcher.Register<S2CMessage02>(p => ServerMessageHandler.HandleMessage((EErrorCode)p.Index));
        dispatcher.Register<ZonePubListPacket>(OnZonePubList);
        dispatcher.Register<ZonePriListPacket>(OnZonePriList);
        dispatcher.Register<ServerLoginPacket>(OnServerLogin);
        dispatcher.Register<CharCreatePacket>(p => { if (CreateCharacter != null) CreateCharacter(p.Job); });
        dispatcher.Register<ServerTimePacket>(p => DateTimeUtil.CalibrateServerTimeNow(p.Ticks));
        dispatcher.Register<PlayerFullInfoPacket>(OnFullInfo);
        dispatcher.Register<PlayerSimpleListPacket>(OnSimpleList);
        dispatcher.Register<PlayerFullListPacket>(OnFullList);
        dispatcher.Register<PlayerExpPacket>(p => Hub(h => h.UpdateLevel(p.Level, p.Exp)));
        dispatcher.Register<PlayerVipPacket>(p => Hub(h => h.VLevel = p.Level));
        // A level's start is answered with its outland (Value): its entries and the energy it took are asked for again.
        dispatcher.Register<PlayerTokenPacket>(p => ChatRequester.AskPlayerStateInfo(EPlayerInfoTag.ePlayerInfo_EnterFuben, (uint)p.Value));
        dispatcher.Register<ChatInfoListPacket>(p => Hub(h => h.GetChat().HandleNewMsg(p)));
        dispatcher.Register<ArenaNamePacket>(p => Hub(h => h.GetPvp().EnterPvpRoomProceser(p)));
        dispatcher.Register<ArenaHealthPacket>(p => Hub(h => h.GetPvp().WaitInfoProceser(p)));
        dispatcher.Register<ArenaSpawnPacket>(p => Hub(h => h.GetPvp().RoomCreateProceser(p)));
        dispatcher.Register<ArenaQueuePacket>(p => Hub(h => h.GetPvp().AwnserFriendInvite(p)));
        dispatcher.Register<ArenaKillPacket>(p => Hub(h => h.GetPvp().SearchRoomProceser(p)));
        dispatcher.Register<ArenaIdListPacket>(p => Hub(h => h.GetPvp().GetInviteListProceser(p)));
        dispatcher.Register<PlayerAirShipPacket>(p => Hub(h => h.OnRobRevengeFound()));
    }

    private static void Hub(Action<CharacterDataHub> action)
    {
        CharacterDataHub hub = GameContext.GetInstance();
        if (hub != null)
        {
            action(hub);
        }
    }

    private void OnConnectState(NetRecNotifyType notify, ConnectState state)
    {
        if (notify == NetRecNotifyType.S2C_ConnSvrOk)
        {
            if (state == ConnectState.Auth)
            {
                SendLogin();
            }
            else if (state == ConnectState.Session)
            {
                if (SessionManager.GetInstance().IsNewRole)
                {
                    SessionManager.GetInstance().Send(new CharSelectAckPacket());
                }
                else
                {
                    SendEnter(string.Empty);
                }
            }
        }
        if (notify == NetRecNotifyType.S2C_ConnSvrOk || notify == NetRecNotifyType.S2C_ConnSvrErr)
        {
            NetLinkingState linking = BehaviourLocator<NetLinkingState, NetLinkingStateBhvr>.GetInstance();
            if (linking != null)
            {
                linking.CloseWindow();
            }
        }
        if (state == ConnectState.Session && (notify == NetRecNotifyType.S2C_SendOrRecvErr || notify == NetRecNotifyType.S2C_DisConnOk))
        {
            // The connection is lost after login: reconnect or go back to the login screen.
            NetReconnMessage reconnect = BehaviourLocator<NetReconnMessage, NetReconnMessageBhvr>.GetInstance();
            if (reconnect != null)
            {
                reconnect.Show(p => SessionManager.GetInstance().Reconnect(), p => SessionManager.GetInstance().GotoLogin());
            }
        }
        else if (notify == NetRecNotifyType.S2C_ConnSvrErr || notify == NetRecNotifyType.S2C_SendOrRecvErr)
        {
            var login = BehaviourLocator<LoginWindow, LoginBhvr>.GetInstance();
            if (login != null)
            {
                login.ShowDailog(StaticText.TextType.RECONNECT_INFO_MSG, true, 1);
            }
        }
    }

    private void SendLogin()
    {
        AccountInfo account = GameContext.GetAccountInfo();
        LoginPacket packet = new LoginPacket();
        packet.LoginMode = (byte)account.LoginMode;
        packet.AccountSystem = (byte)account.AccountSystem;
        packet.Account = account.Account;
        packet.Password = account.Password;
        packet.Uid = account.Uid;
        packet.DeviceId = account.DeviceId;
        packet.ServerId = account.ServerId;
        SessionManager.GetInstance().Send(packet);
    }

    /// <summary>
    /// Enters the game with the account's character in the zone; a name creates the character.
    /// </summary>
    public void SendEnter(string playerName)
    {
        PlayerEnterAckPacket packet = new PlayerEnterAckPacket();
        packet.PlayerId = SessionManager.GetInstance().Token;
        packet.ClientInfo = ClientInfo();
        packet.PlayerName = playerName;
        packet.Level = 0;
        SessionManager.GetInstance().Send(packet);
    }

    private static SClientInfoNode ClientInfo()
    {
        SClientInfoNode info = new SClientInfoNode();
        info.mDeviceID = GameContext.GetAccountInfo().DeviceId.ToString();
        info.mScreenWidth = (ushort)Screen.width;
        info.mScreenHeight = (ushort)Screen.height;
        return info;
    }

    /// <summary>
    /// The account is logged in: ask for the zones. In the game, the login answers a bind.
    /// </summary>
    private void OnLogin()
    {
        if (NetworkDispatcher.GetInstance().State == ConnectState.Session)
        {
            GameFlow.GetInstance().Trigger<LocalGame.Event.OnBindSucceed>();
            return;
        }
        SessionManager.GetInstance().Send(new ZoneAckPacket());
        SessionManager.GetInstance().Send(new ZonePubAckPacket());
        SessionManager.GetInstance().ResumeZone();
    }

    private void OnZonePubList(ZonePubListPacket packet)
    {
        CharacterZoneInfo.SetPublicZones(packet.ZoneList);
        if (ZoneListChanged != null)
        {
            ZoneListChanged();
        }
    }

    private void OnZonePriList(ZonePriListPacket packet)
    {
        CharacterZoneInfo.SetPrivateZones(packet.ZoneList);
        if (ZoneListChanged != null)
        {
            ZoneListChanged();
        }
    }

    /// <summary>
    /// On the auth server this names the zone's game server; on the game server it lets the
    /// character in, Key being the character id: then the time and the full player info are asked.
    /// </summary>
    private void OnServerLogin(ServerLoginPacket packet)
    {
        if (NetworkDispatcher.GetInstance().State == ConnectState.Auth)
        {
            SessionManager.GetInstance().EnterGameServer(packet);
            return;
        }
        GameContext.SetCurrentCharacter(packet.Key);
        SessionManager.GetInstance().Send(new ServerLoginAckPacket());
        PlayerItemPacket info = new PlayerItemPacket();
        info.Count = (byte)EPlayerInfoTag.E_PlayerInfoTag_Limit;
        SessionManager.GetInstance().Send(info);
    }

    /// <summary>
    /// The character's whole info; the first one, at the login level, takes the player to the hall.
    /// </summary>
    private void OnFullInfo(PlayerFullInfoPacket packet)
    {
        CharacterDataHub hub = GameContext.GetInstance();
        if (hub == null)
        {
            return;
        }
        hub.UpdateFullInfo(packet);
        if (GameBase.LevelLoader.Instance.LevelLoaded.Type == GameBase.LevelType.Login)
        {
            GameFlow.ReturnToHall();
        }
    }

    private void OnSimpleList(PlayerSimpleListPacket packet)
    {
        if (packet.SimpleInfoList == null)
        {
            return;
        }
        foreach (SPlayerInfoSimpleInfo node in packet.SimpleInfoList)
        {
            Hub(h => h.GetOtherPlayers().OnReceive(node));
        }
    }

    private void OnFullList(PlayerFullListPacket packet)
    {
        if (packet.FullInfoList == null)
        {
            return;
        }
        foreach (SPlayerInfoFullInfo node in packet.FullInfoList)
        {
            Hub(h => h.GetOtherPlayers().OnReceive(node));
        }
    }
}
