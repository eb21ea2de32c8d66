using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Gameplay;
using Network;
using UnityEngine;
using Util;

/// <summary>
/// The client's one connection to the game's servers. A request goes out as a head (opcode and
/// total length) and the packet's bytes; a reply comes in the same way and is turned into the
/// packet class S2CClassManager registers for its opcode, then handed to the handlers registered
/// for that class. Connecting and reading run on a background thread; results, replies and
/// timeouts are handled on the main thread by Pump, which SessionManager calls every frame.
/// </summary>
public class NetworkDispatcher
{
    private static NetworkDispatcher mInstance = new NetworkDispatcher();

    private readonly object mLock = new object();
    private TcpClient mClient;
    private NetworkStream mStream;
    private Thread mReadThread;
    private ConnectState mState = ConnectState.None;
    private bool mConnected;
    private Queue<KeyValuePair<ushort, byte[]>> mReceived = new Queue<KeyValuePair<ushort, byte[]>>();
    private Queue<NetRecNotifyType> mNotifies = new Queue<NetRecNotifyType>();
    private Dictionary<ushort, float> mAwaited = new Dictionary<ushort, float>();
    private Dictionary<Type, List<Action<object>>> mHandlers = new Dictionary<Type, List<Action<object>>>();
    private Dictionary<ushort, List<Action>> mBareHandlers = new Dictionary<ushort, List<Action>>();
    private List<Action<NetRecNotifyType, ConnectState>> mStateHandlers = new List<Action<NetRecNotifyType, ConnectState>>();

    public static NetworkDispatcher GetInstance()
    {
        return mInstance;
    }

    public static NetworkDispatcher Instance()
    {
        return GetInstance();
    }

    /// <summary>
    /// Starts with no connection and nothing awaited.
    /// </summary>
    public void Init()
    {
        Disconnect(DisconncetType.ActiveDataFinishDisconn);
        lock (mLock)
        {
            mReceived.Clear();
            mNotifies.Clear();
        }
        mAwaited.Clear();
    }

    public ConnectState State
    {
        get { return mState; }
    }

    public bool IsConnected
    {
        get { return mConnected; }
    }

    /// <summary>
    /// Registers what to do with each reply of class T.
    /// </summary>
    public void Register<T>(Action<T> handler)
    {
        List<Action<object>> list;
        if (!mHandlers.TryGetValue(typeof(T), out list))
        {
            list = new List<Action<object>>();
            mHandlers.Add(typeof(T), list);
        }
        list.Add(packet => handler((T)packet));
    }

    /// <summary>
    /// Registers what to do with a reply that is only a head (C2S.LOGIN, C2S.PING).
    /// </summary>
    public void Register(C2S opcode, Action handler)
    {
        List<Action> list;
        if (!mBareHandlers.TryGetValue((ushort)opcode, out list))
        {
            list = new List<Action>();
            mBareHandlers.Add((ushort)opcode, list);
        }
        list.Add(handler);
    }

    /// <summary>
    /// Registers what to do when a connection is made, fails or is lost.
    /// </summary>
    public void RegisterState(Action<NetRecNotifyType, ConnectState> handler)
    {
        mStateHandlers.Add(handler);
    }

    /// <summary>
    /// Connects to a server; the result comes to the state handlers on a later frame. An earlier
    /// connection is closed first.
    /// </summary>
    public void Connect(string ip, int port, ConnectState state)
    {
        Disconnect(DisconncetType.ActiveDataFinishDisconn);
        mState = state;
        TcpClient client = new TcpClient();
        mClient = client;
        mReadThread = new Thread(() => Run(client, ip, port));
        mReadThread.IsBackground = true;
        mReadThread.Start();
    }

    private void Run(TcpClient client, string ip, int port)
    {
        try
        {
            client.Connect(ip, port);
        }
        catch (Exception)
        {
            Notify(NetRecNotifyType.S2C_ConnSvrErr);
            return;
        }
        NetworkStream stream = client.GetStream();
        lock (mLock)
        {
            if (client != mClient)
            {
                client.Close();
                return;
            }
            mStream = stream;
            mConnected = true;
            Notify(NetRecNotifyType.S2C_ConnSvrOk);
        }
        byte[] head = new byte[Network.Constant.PacketHeadSize];
        try
        {
            while (true)
            {
                ReadFully(stream, head, head.Length);
                ushort opcode;
                int length;
                TypeConvert.ParseHead(head, out opcode, out length);
                byte[] body = new byte[length - head.Length];
                ReadFully(stream, body, body.Length);
                lock (mLock)
                {
                    if (client != mClient)
                    {
                        return;
                    }
                    mReceived.Enqueue(new KeyValuePair<ushort, byte[]>(opcode, body));
                }
            }
        }
        catch (Exception)
        {
            lock (mLock)
            {
                if (client != mClient)
                {
                    return;
                }
                mConnected = false;
                Notify(NetRecNotifyType.S2C_SendOrRecvErr);
            }
        }
    }

    private static void ReadFully(NetworkStream stream, byte[] buffer, int count)
    {
        int read = 0;
        while (read < count)
        {
            int n = stream.Read(buffer, read, count - read);
            if (n <= 0)
            {
                throw new EndOfStreamException();
            }
            read += n;
        }
    }

    private void Notify(NetRecNotifyType type)
    {
        lock (mLock)
        {
            mNotifies.Enqueue(type);
        }
    }

    /// <summary>
    /// Closes the connection and forgets the awaited replies.
    /// </summary>
    public void Disconnect(DisconncetType reason)
    {
        lock (mLock)
        {
            if (mClient != null)
            {
                mClient.Close();
            }
            mClient = null;
            mStream = null;
            mConnected = false;
            mReceived.Clear();
            // What the old connection reported is no longer news (the check and the report are
            // under the same lock in Run, so none comes after this).
            mNotifies.Clear();
        }
        mAwaited.Clear();
        if (reason != DisconncetType.ActiveDataFinishDisconn && mState != ConnectState.None)
        {
            ConnectState state = mState;
            mState = ConnectState.None;
            foreach (Action<NetRecNotifyType, ConnectState> handler in mStateHandlers.ToArray())
            {
                handler(NetRecNotifyType.S2C_DisConnOk, state);
            }
        }
    }

    /// <summary>
    /// Sends a request on the current connection and starts waiting for its reply (the opcode
    /// C2SClassManager pairs with its class). The request goes out under its class's MessageId or
    /// OpCode, or, for a class that has neither, under the reply's opcode.
    /// </summary>
    public static void Send(IByteReader packet)
    {
        GetInstance().SendPacket(packet);
    }

    public void SendPacket(IByteReader packet)
    {
        ushort reply = (ushort)C2SClassManager.ParseRecvOp(packet.GetType());
        ushort opcode = OpCodeOf(packet.GetType(), reply);
        byte[] body = packet.GetData();
        byte[] frame = new byte[Network.Constant.PacketHeadSize + body.Length];
        Array.Copy(TypeConvert.MakeHead(opcode, frame.Length), frame, Network.Constant.PacketHeadSize);
        Array.Copy(body, 0, frame, Network.Constant.PacketHeadSize, body.Length);
        NetworkStream stream;
        lock (mLock)
        {
            stream = mStream;
        }
        if (stream == null)
        {
            Debug.LogWarning("send without connection: " + packet.GetType().Name);
            return;
        }
        try
        {
            stream.Write(frame, 0, frame.Length);
        }
        catch (Exception)
        {
            lock (mLock)
            {
                mConnected = false;
            }
            Notify(NetRecNotifyType.S2C_SendOrRecvErr);
            return;
        }
        if (reply != (ushort)C2S.EMPTY && !mAwaited.ContainsKey(reply))
        {
            mAwaited.Add(reply, Time.realtimeSinceStartup + S2CClassManager.GetTimeOut(reply));
        }
    }

    /// <summary>
    /// The opcode a request of the type goes out under (the servers find its class by it).
    /// </summary>
    public static ushort OpCodeOf(Type type, ushort reply)
    {
        System.Reflection.FieldInfo field = type.GetField("MessageId") ?? type.GetField("OpCode");
        return field != null ? (ushort)field.GetValue(null) : reply;
    }

    /// <summary>
    /// Handles on the main thread what the connection brought since the last frame: connection
    /// results, replies, and replies that did not come in time.
    /// </summary>
    public void Pump()
    {
        while (true)
        {
            NetRecNotifyType notify;
            lock (mLock)
            {
                if (mNotifies.Count == 0)
                {
                    break;
                }
                notify = mNotifies.Dequeue();
            }
            foreach (Action<NetRecNotifyType, ConnectState> handler in mStateHandlers.ToArray())
            {
                handler(notify, mState);
            }
        }
        while (true)
        {
            KeyValuePair<ushort, byte[]> message;
            lock (mLock)
            {
                if (mReceived.Count == 0)
                {
                    break;
                }
                message = mReceived.Dequeue();
            }
            Dispatch(message.Key, message.Value);
        }
        if (mAwaited.Count > 0)
        {
            float now = Time.realtimeSinceStartup;
            foreach (KeyValuePair<ushort, float> awaited in new List<KeyValuePair<ushort, float>>(mAwaited))
            {
                if (awaited.Value <= now && mAwaited.Remove(awaited.Key))
                {
                    S2CClassManager.ProcessTimeOut(awaited.Key);
                }
            }
        }
    }

    private void Dispatch(ushort opcode, byte[] body)
    {
        mAwaited.Remove(opcode);
        if (opcode == S2CMessage02.OpCode)
        {
            // An error code is the answer to the requests waiting: they were refused.
            mAwaited.Clear();
        }
        List<Action> bare;
        if (mBareHandlers.TryGetValue(opcode, out bare))
        {
            foreach (Action handler in bare.ToArray())
            {
                handler();
            }
            return;
        }
        if (!S2CClassManager.ProtocolRegistry.ContainsKey(opcode))
        {
            Debug.LogError("not found mgr record: " + opcode);
            return;
        }
        Type type = S2CClassManager.ProtocolRegistry[opcode].First;
        IByteWriter packet = (IByteWriter)Activator.CreateInstance(type);
        packet.Write(body);
        List<Action<object>> handlers;
        if (mHandlers.TryGetValue(type, out handlers))
        {
            foreach (Action<object> handler in handlers.ToArray())
            {
                handler(packet);
            }
        }
    }
}
