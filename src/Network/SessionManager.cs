using System.Collections.Generic;
using Gameplay;
using Network;
using UnityEngine;

/// <summary>
/// Where the client is in its session: logged in to the auth server, then entered into a zone's
/// game server. It pumps the connection every frame, keeps it alive with a ping, and moves from the
/// auth server to the game server the auth server names.
/// </summary>
public class SessionManager
{
    private static SessionManager mInstance = new SessionManager();

    private float mLastSendTime;
    private bool mHasFocus = true;
    private uint mZoneId;
    private uint mToken;
    private bool mNewRole;
    private bool mReconnecting;
    private string mGameServerAddress;
    private ushort mGameServerPort;

    public static SessionManager GetInstance()
    {
        return mInstance;
    }

    /// <summary>
    /// Seconds without a request after which a ping keeps the connection alive.
    /// </summary>
    public float PingInterval = 15f;

    public bool IsNewRole
    {
        get { return mNewRole; }
    }

    /// <summary>
    /// Logs the account GameContext holds in to the auth server of the chosen server id (GameBase.AuthIP).
    /// </summary>
    public void LoginAuth()
    {
        Connect(GameBase.AuthIP.Instance.IP, GameBase.AuthIP.Instance.Port, ConnectState.Auth);
    }

    /// <summary>
    /// Connects with the linking tip up; SessionService takes it down when the result comes.
    /// </summary>
    private void Connect(string ip, int port, ConnectState state)
    {
        NetLinkingState linking = BehaviourLocator<NetLinkingState, UISystem.NetLinkingStateBhvr>.GetInstance();
        if (linking != null)
        {
            linking.OpenWindow();
        }
        NetworkDispatcher.GetInstance().Connect(ip, port, state);
    }

    /// <summary>
    /// After a lost connection: logs the same account in again; once logged in, the zone it was
    /// in is entered again (ResumeZone).
    /// </summary>
    public void Reconnect()
    {
        mReconnecting = true;
        LoginAuth();
    }

    /// <summary>
    /// Runs when the account is logged in: a reconnect enters the zone it was in.
    /// </summary>
    public void ResumeZone()
    {
        if (mReconnecting)
        {
            mReconnecting = false;
            SelectZone(mZoneId, false);
        }
    }

    /// <summary>
    /// Gives up the session and goes back to the login screen.
    /// </summary>
    public void GotoLogin()
    {
        OnlyCleanData();
        GameFlow.ShowLoadingProgress();
    }

    /// <summary>
    /// Asks the auth server to enter a zone. newRole: the account has no character there yet.
    /// </summary>
    public void SelectZone(uint zoneId, bool newRole)
    {
        mZoneId = zoneId;
        mNewRole = newRole;
        ZonePriAckPacket packet = new ZonePriAckPacket();
        packet.ZoneId = zoneId;
        packet.Token = mToken;
        Send(packet);
    }

    /// <summary>
    /// Leaves the auth server and connects to the game server it named for the zone.
    /// </summary>
    public void EnterGameServer(ServerLoginPacket server)
    {
        mToken = server.Key;
        mGameServerAddress = server.Address;
        mGameServerPort = server.Port;
        NetworkDispatcher.Send(new S2CUnregisteredMessage1());
        Connect(mGameServerAddress, mGameServerPort, ConnectState.Session);
    }

    public uint Token
    {
        get { return mToken; }
    }

    /// <summary>
    /// Sends a request and notes the time, so the ping only goes out on a quiet connection.
    /// </summary>
    public void Send(IByteReader packet)
    {
        mLastSendTime = Time.realtimeSinceStartup;
        NetworkDispatcher.Send(packet);
    }

    /// <summary>
    /// Runs once a frame: handles what came in and pings a quiet connection.
    /// </summary>
    public void OnLateUpdate()
    {
        NetworkDispatcher dispatcher = NetworkDispatcher.GetInstance();
        dispatcher.Pump();
        if (dispatcher.IsConnected && Time.realtimeSinceStartup - mLastSendTime >= PingInterval)
        {
            Send(new S2CUnregisteredMessage2());
        }
    }

    public void UpdateFocus(bool focus)
    {
        mHasFocus = focus;
    }

    /// <summary>
    /// Drops the connection and every character's data, as when the game ends or goes back to login.
    /// </summary>
    public void OnlyCleanData()
    {
        NetworkDispatcher.GetInstance().Disconnect(DisconncetType.ActiveDataFinishDisconn);
        GameContext.ClearCharacters();
        CharacterZoneInfo.Clear();
        mZoneId = 0;
        mToken = 0;
        mNewRole = false;
        mReconnecting = false;
    }
}
