using System;
using System.Net.Sockets;
using System.Reflection;
using GameBase;
using Gameplay;
using NetGame.GamePlay;
using NetGame.NetPackage;
using UnityEngine;
using Util;

namespace NetGame
{
    /// <summary>
    /// The connection to the arena (PvP) server and the dispatch of its messages to a NetGameLevel.
    /// Connect is given the server address and port the game server sent for the match and the
    /// player's ArenaLoginParam. Once connected it logs in (P_CA_Login), joins the game after the
    /// server's welcome, and then every frame reads the server's messages and ticks the level.
    /// Every message is a head of two ushorts, the code (C2AProtocol or A2CProtocol) and the total
    /// length head included, then the body, all written with RPCStreamMaker.
    /// </summary>
    public class NetMessageManager
    {
        /// <summary>
        /// Binding flags of the actor methods that server calls reach by name.
        /// </summary>
        public const BindingFlags FUNC_BINDING_FLAG = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private const int HeadSize = 4;

        /// <summary>
        /// Head bytes an RPC carries between its RPCType and its actor id.
        /// </summary>
        private const int RpcHeadPad = 14;

        private static NetMessageManager sInstance;

        private NetGameLevel mLevel;

        private ArenaLoginParam mLoginParam;

        private Socket mSocket;

        private IAsyncResult mConnecting;

        private byte[] mRecvBuffer = new byte[HeadSize + ushort.MaxValue];

        private int mRecvLength;

        private RPCStreamMaker mSendMaker = new RPCStreamMaker(new byte[64], 0, 64);

        public static NetMessageManager Instance
        {
            get { return sInstance; }
        }

        public bool IsConnected
        {
            get { return mSocket != null && mConnecting == null; }
        }

        /// <summary>
        /// Starts connecting to the arena server at address:port for level; any earlier connection
        /// is closed first.
        /// </summary>
        public static NetMessageManager Connect(string address, int port, ArenaLoginParam loginParam, NetGameLevel level)
        {
            if (sInstance != null)
            {
                sInstance.Close();
            }
            NetMessageManager manager = new NetMessageManager();
            manager.mLevel = level;
            manager.mLoginParam = loginParam;
            manager.mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            manager.mConnecting = manager.mSocket.BeginConnect(address, port, null, null);
            sInstance = manager;
            Ticker.BeginTick(manager.Tick);
            return manager;
        }

        /// <summary>
        /// Drops the connection and the level's actors.
        /// </summary>
        public void Close()
        {
            Ticker.EndTick(Tick);
            if (mSocket != null)
            {
                mSocket.Close();
                mSocket = null;
            }
            mConnecting = null;
            mRecvLength = 0;
            if (mLevel != null)
            {
                mLevel.Reset();
            }
            if (sInstance == this)
            {
                sInstance = null;
            }
        }

        /// <summary>
        /// Asks the server to end the match for this player; it answers with P_AC_ConfirmExit.
        /// </summary>
        public void Exit()
        {
            Send(C2AProtocol.P_CA_Exit, BeginMessage());
        }

        private void Tick()
        {
            if (mConnecting != null)
            {
                if (!mConnecting.IsCompleted)
                {
                    return;
                }
                try
                {
                    mSocket.EndConnect(mConnecting);
                }
                catch (SocketException e)
                {
                    Debug.LogError("arena connect failed: " + e.Message);
                    Close();
                    return;
                }
                mConnecting = null;
                Send(C2AProtocol.P_CA_Login, BeginMessage().In(mLoginParam.hash).In(mLoginParam.roomId).In(mLoginParam.cid));
            }

            if (!Receive())
            {
                Close();
                return;
            }
            int start = 0;
            // A message counts as read before it is dispatched, so one whose handler throws is
            // not dispatched again on the next frame.
            try
            {
                while (mSocket != null && mRecvLength - start >= HeadSize)
                {
                    ushort code;
                    ushort length;
                    new RPCStreamParser(mRecvBuffer, start, HeadSize).Out(out code).Out(out length);
                    if (length < HeadSize)
                    {
                        Debug.LogError("arena message with a bad length " + length);
                        Close();
                        return;
                    }
                    if (mRecvLength - start < length)
                    {
                        break;
                    }
                    start += length;
                    Dispatch((A2CProtocol)code, start - length + HeadSize, length - HeadSize);
                }
            }
            finally
            {
                if (mSocket != null)
                {
                    Buffer.BlockCopy(mRecvBuffer, start, mRecvBuffer, 0, mRecvLength - start);
                    mRecvLength -= start;
                }
            }
            if (mSocket == null)
            {
                return;
            }

            if (mLevel != null)
            {
                mLevel.Tick();
            }
        }

        /// <summary>
        /// Reads what the socket holds; false when the server has closed the connection.
        /// </summary>
        private bool Receive()
        {
            try
            {
                while (mSocket.Poll(0, SelectMode.SelectRead))
                {
                    int count = mSocket.Receive(mRecvBuffer, mRecvLength, mRecvBuffer.Length - mRecvLength, SocketFlags.None);
                    if (count == 0)
                    {
                        return false;
                    }
                    mRecvLength += count;
                    if (mRecvLength == mRecvBuffer.Length)
                    {
                        break;
                    }
                }
            }
            catch (SocketException e)
            {
                Debug.LogError("arena receive failed: " + e.Message);
                return false;
            }
            return true;
        }

        private void Dispatch(A2CProtocol code, int offset, int length)
        {
            switch (code)
            {
                case A2CProtocol.P_AC_Welcome:
                    Send(C2AProtocol.P_CA_JoinGame, BeginMessage());
                    break;
                case A2CProtocol.P_AC_CreateNetActor:
                    {
                        SpawnActorMessage msg = new SpawnActorMessage();
                        msg.Write(CopyBody(offset, length));
                        mLevel.SpawnNetActor(RPCActorManager.ActorTypes[(RPCActorProtocol)msg.ActorType], msg.ActorId, msg.OwnerId, msg.Position, Quaternion.Euler(msg.Rotation));
                    }
                    break;
                case A2CProtocol.P_AC_DeleteNetActor:
                    {
                        ActorIdMessage msg = new ActorIdMessage();
                        msg.Write(CopyBody(offset, length));
                        mLevel.DestroyNetActor(msg.ActorId);
                    }
                    break;
                case A2CProtocol.P_AC_ReplicateData:
                    {
                        DataMessage msg = new DataMessage();
                        msg.Write(CopyBody(offset, length));
                        StreamParser sp = new StreamParser(msg.Data, 0, msg.Data.Length);
                        uint actorId;
                        sp.Out(out actorId);
                        mLevel.ReplicateNetActor(actorId, sp);
                    }
                    break;
                case A2CProtocol.P_AC_RPC:
                    mLevel.ReceivePRCPacket(mRecvBuffer, offset, length);
                    break;
                case A2CProtocol.P_AC_RespondStaticData:
                    {
                        RPCStreamParser parser = new RPCStreamParser(mRecvBuffer, offset, length);
                        uint actorId;
                        uint index;
                        bool isOwnerReq;
                        parser.Out(out actorId).Out(out index).Out(out isOwnerReq);
                        NetActor actor = mLevel.GetNetActor(actorId);
                        if (actor != null)
                        {
                            actor.ReceiveStaticData(index, parser, isOwnerReq);
                        }
                    }
                    break;
                case A2CProtocol.P_AC_RespondSettleNotify:
                    new PlayerInfoStatisticHelper().Parse(new RPCStreamParser(mRecvBuffer, offset, length));
                    break;
                case A2CProtocol.P_AC_ConfirmExit:
                    Close();
                    break;
                case A2CProtocol.P_AC_Error:
                    {
                        ErrorMessage msg = new ErrorMessage();
                        msg.Write(CopyBody(offset, length));
                        Debug.LogError("arena server error " + msg.Error);
                    }
                    break;
            }
        }

        private byte[] CopyBody(int offset, int length)
        {
            byte[] body = new byte[length];
            Buffer.BlockCopy(mRecvBuffer, offset, body, 0, length);
            return body;
        }

        private RPCStreamMaker BeginMessage()
        {
            mSendMaker.ClearData();
            return mSendMaker.InZero(HeadSize);
        }

        /// <summary>
        /// Fills in the head of the message maker holds and sends it; nothing is sent before the
        /// connection is up.
        /// </summary>
        private void Send(C2AProtocol code, RPCStreamMaker maker)
        {
            if (!IsConnected)
            {
                return;
            }
            new RPCStreamMaker(maker.getByteStream(), maker.GetOffset(), HeadSize).In((ushort)code).In((ushort)maker.GetCurLength());
            try
            {
                mSocket.Send(maker.getByteStream(), maker.GetOffset(), maker.GetCurLength(), SocketFlags.None);
            }
            catch (SocketException e)
            {
                Debug.LogError("arena send failed: " + e.Message);
                Close();
            }
        }

        /// <summary>
        /// Calls server function funcId on actor actorId with args, built in maker as the level's
        /// RPC packets are read: RPCType, the head pad, actor id, argument count, function id, the
        /// arguments.
        /// </summary>
        public void SendRPC(RPCStreamMaker maker, uint actorId, ushort funcId, object[] args)
        {
            maker.ClearData();
            maker.InZero(HeadSize).In((ushort)RPCType.C2A).InZero(RpcHeadPad).In(actorId).In((byte)args.Length).In(funcId);
            foreach (object arg in args)
            {
                maker.In(arg.GetType(), arg);
            }
            Send(C2AProtocol.P_CA_RPC, maker);
        }

        public void SendRequestStaticData(uint actorId, uint index)
        {
            Send(C2AProtocol.P_CA_RequestStaticData, BeginMessage().In(actorId).In(index));
        }

        public void SendStaticDataTransferd(uint actorId)
        {
            Send(C2AProtocol.P_CA_StaticDataTransferd, BeginMessage().In(actorId));
        }

        public void SendActorAppReady(uint actorId)
        {
            Send(C2AProtocol.P_CA_ActorAppReady, BeginMessage().In(actorId));
        }
    }
}
