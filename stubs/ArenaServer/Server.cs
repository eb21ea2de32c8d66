// Stand-in for the real-time arena (PvP) server, on 127.0.0.1 (port 9103 unless the command line names
// another). It speaks the client's own arena messages (CrossServerProtocol's C2AProtocol/A2CProtocol codes
// in the head NetGame.NetMessageManager reads and writes: a ushort code and a ushort total length, then
// the body), written and read with the Game assembly's Util.RPCStreamMaker/RPCStreamParser and message
// classes. This file is the listener and the connections; the rooms and their matches are in Match.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Util;

namespace ArenaServer
{
    /// <summary>
    /// Listens on the arena port until disposed; each connection is one player's client.
    /// </summary>
    public sealed partial class Server : IDisposable
    {
        /// <summary>The arena port the game server names for a match.</summary>
        public const int DefaultPort = 9103;

        public const string Address = "127.0.0.1";

        /// <summary>The message head: code and total length, two ushorts.</summary>
        private const int HeadSize = 4;

        private readonly object mLock = new object();
        private readonly TcpListener mListener;
        private readonly List<Connection> mConnections = new List<Connection>();
        private readonly System.Threading.Timer mClock;

        /// <summary>
        /// dataRoot: the game's data folder (the PvP tables); outlandId: the PVPOutland row the
        /// rooms play (0: the table's first row).
        /// </summary>
        public Server(string dataRoot, int port = DefaultPort, int outlandId = 0)
        {
            mTables = new Tables(dataRoot, outlandId);
            mListener = new TcpListener(IPAddress.Parse(Address), port);
            mListener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
            mClock = new System.Threading.Timer(_ => { lock (mLock) { Clock(); } }, null, 1000, 1000);
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = mListener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Connection connection = new Connection(client);
                lock (mLock)
                {
                    mConnections.Add(connection);
                }
                new Thread(() => Serve(connection)) { IsBackground = true }.Start();
            }
        }

        private void Serve(Connection connection)
        {
            byte[] head = new byte[HeadSize];
            try
            {
                while (true)
                {
                    connection.Read(head);
                    ushort code;
                    ushort length;
                    new RPCStreamParser(head).Out(out code).Out(out length);
                    byte[] body = new byte[length - HeadSize];
                    connection.Read(body);
                    lock (mLock)
                    {
                        Handle(connection, (C2AProtocol)code, body);
                    }
                }
            }
            catch (Exception)
            {
                connection.Close();
                lock (mLock)
                {
                    Leave(connection);
                    mConnections.Remove(connection);
                }
            }
        }

        private void Handle(Connection connection, C2AProtocol code, byte[] body)
        {
            RPCStreamParser parser = new RPCStreamParser(body);
            switch (code)
            {
                case C2AProtocol.P_CA_Login:
                    {
                        uint hash;
                        uint roomId;
                        uint cid;
                        parser.Out(out hash).Out(out roomId).Out(out cid);
                        Login(connection, hash, roomId, cid);
                    }
                    break;
                case C2AProtocol.P_CA_JoinGame:
                    Join(connection);
                    break;
                case C2AProtocol.P_CA_RequestStaticData:
                    {
                        uint actorId;
                        uint index;
                        parser.Out(out actorId).Out(out index);
                        SendStaticData(connection, actorId, index);
                    }
                    break;
                case C2AProtocol.P_CA_RPC:
                    Rpc(connection, body);
                    break;
                case C2AProtocol.P_CA_Ping:
                    connection.Send(A2CProtocol.P_AC_Pong, maker => { });
                    break;
                case C2AProtocol.P_CA_Exit:
                    Leave(connection);
                    connection.Send(A2CProtocol.P_AC_ConfirmExit, maker => { });
                    break;
                case C2AProtocol.P_CA_StaticDataTransferd:
                    {
                        uint actorId;
                        parser.Out(out actorId);
                        StaticDataTransferd(connection, actorId);
                    }
                    break;
                case C2AProtocol.P_CA_ActorAppReady:
                    // The actor's appearance is built: nothing waits on it.
                    break;
                default:
                    Console.WriteLine("arena: no handler for code " + code);
                    break;
            }
        }

        public void Dispose()
        {
            mClock.Dispose();
            mListener.Stop();
            lock (mLock)
            {
                foreach (Connection connection in mConnections)
                {
                    connection.Close();
                }
                mConnections.Clear();
            }
        }

        /// <summary>
        /// Arguments: the data folder (default data), the port (default 9103) and the PVPOutland
        /// row the rooms play (default the table's first).
        /// </summary>
        public static void Main(string[] args)
        {
            string data = args.Length > 0 ? args[0] : "data";
            int port = args.Length > 1 ? int.Parse(args[1]) : DefaultPort;
            int outland = args.Length > 2 ? int.Parse(args[2]) : 0;
            using (Server server = new Server(data, port, outland))
            {
                Console.WriteLine("Arena server on " + Address + ":" + port + ", outland " + server.mTables.OutlandId);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        /// <summary>
        /// One client's connection and the player it logged in as.
        /// </summary>
        private sealed class Connection
        {
            private readonly TcpClient mClient;
            private readonly NetworkStream mStream;

            public Player Player;

            public Connection(TcpClient client)
            {
                mClient = client;
                mStream = client.GetStream();
            }

            public void Read(byte[] buffer)
            {
                for (int read = 0; read < buffer.Length;)
                {
                    int count = mStream.Read(buffer, read, buffer.Length - read);
                    if (count == 0)
                    {
                        throw new IOException("closed");
                    }
                    read += count;
                }
            }

            /// <summary>
            /// Sends a message: write fills the body, the head is put before it.
            /// </summary>
            public void Send(A2CProtocol code, Action<RPCStreamMaker> write)
            {
                byte[] buffer = new byte[HeadSize + ushort.MaxValue];
                RPCStreamMaker maker = new RPCStreamMaker(buffer);
                maker.InZero(HeadSize);
                write(maker);
                int length = maker.GetCurLength();
                new RPCStreamMaker(buffer, 0, HeadSize).In((ushort)code).In((ushort)length);
                try
                {
                    mStream.Write(buffer, 0, length);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                }
            }

            public void Close()
            {
                mClient.Close();
            }
        }
    }
}
