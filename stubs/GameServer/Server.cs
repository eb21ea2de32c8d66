// Stand-in for the game's servers: the auth server (accounts and zones) and a zone's game server
// (characters and player data), on 127.0.0.1. It speaks the client's own packets: the Game
// assembly's packet classes, framed by Util.TypeConvert and encoded by Network.PacketCodec. Accounts,
// characters and zones are kept in memory; each request is answered from what it carries and what
// the server holds. Each area's requests are handled in its own file (Server.Auth.cs, Server.Game.cs,
// Server.Items.cs, ...), which registers them (On) and the player-info sections it fills (Info).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Gameplay;
using Network;
using Util;

namespace GameServer
{
    /// <summary>
    /// Listens on the auth port and the game port until disposed.
    /// </summary>
    public sealed partial class Server : IDisposable
    {
        /// <summary>The auth port the packaged globalconfig.xml names.</summary>
        public const int DefaultAuthPort = 9100;

        /// <summary>The game port the auth server hands out (9101 is the update server's).</summary>
        public const int DefaultGamePort = 9102;

        /// <summary>The address both servers listen on and the auth server names.</summary>
        public const string Address = "127.0.0.1";

        private readonly object mLock = new object();
        private readonly World mWorld;
        private readonly int mGamePort;
        private readonly List<TcpListener> mListeners = new List<TcpListener>();
        private readonly List<Connection> mConnections = new List<Connection>();
        private readonly Dictionary<ushort, KeyValuePair<Type, Action<Connection, object>>> mHandlers = new Dictionary<ushort, KeyValuePair<Type, Action<Connection, object>>>();

        /// <summary>
        /// dataRoot: the game's data folder (its tables give a new character's start); zonesFile:
        /// the zones, one "Id,Name,State" line each, State an AS.EZoneState name.
        /// </summary>
        public Server(string dataRoot, string zonesFile, int authPort = DefaultAuthPort, int gamePort = DefaultGamePort)
        {
            mWorld = new World(dataRoot, zonesFile);
            mGamePort = gamePort;
            RegisterAuth();
            RegisterGame();
            RegisterItems();
            RegisterHall();
            RegisterSocial();
            RegisterShop();
            RegisterEquip();
            RegisterModes();
            RegisterMap();
            RegisterPvp();
            RegisterLevel();
            Listen(authPort);
            Listen(gamePort);
        }

        /// <summary>
        /// Handles requests of class T: they come under the opcode the client sends them with.
        /// </summary>
        private void On<T>(Action<Connection, T> handler)
        {
            Type type = typeof(T);
            ushort opcode = NetworkDispatcher.OpCodeOf(type, (ushort)C2SClassManager.ParseRecvOp(type));
            mHandlers[opcode] = new KeyValuePair<Type, Action<Connection, object>>(type, (c, p) => handler(c, (T)p));
        }

        private void Listen(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Parse(Address), port);
            listener.Start();
            mListeners.Add(listener);
            new Thread(() => Accept(listener)) { IsBackground = true }.Start();
        }

        private void Accept(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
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
            byte[] head = new byte[Constant.PacketHeadSize];
            try
            {
                while (true)
                {
                    connection.Read(head);
                    ushort opcode;
                    int length;
                    TypeConvert.ParseHead(head, out opcode, out length);
                    byte[] body = new byte[length - head.Length];
                    connection.Read(body);
                    KeyValuePair<Type, Action<Connection, object>> handler;
                    if (!mHandlers.TryGetValue(opcode, out handler))
                    {
                        Console.WriteLine("no handler for opcode " + opcode);
                        continue;
                    }
                    object request = Activator.CreateInstance(handler.Key);
                    PacketCodec.Decode(request, body);
                    lock (mLock)
                    {
                        handler.Value(connection, request);
                    }
                }
            }
            catch (Exception)
            {
                connection.Close();
                lock (mLock)
                {
                    if (connection.Character != null)
                    {
                        Leave(connection.Character);
                    }
                    mConnections.Remove(connection);
                }
            }
        }

        /// <summary>
        /// Refuses a request with an error code (S2CMessage02, shown by the client's ServerMessageHandler).
        /// </summary>
        private static void Refuse(Connection connection, EErrorCode code)
        {
            S2CMessage02 error = new S2CMessage02();
            error.Index = (ushort)code;
            connection.Send(S2CMessage02.OpCode, error);
        }

        public void Dispose()
        {
            foreach (TcpListener listener in mListeners)
            {
                listener.Stop();
            }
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
        /// Arguments: the data folder (default data), the auth port and the game port.
        /// </summary>
        public static void Main(string[] args)
        {
            string data = args.Length > 0 ? args[0] : "data";
            int authPort = args.Length > 1 ? int.Parse(args[1]) : DefaultAuthPort;
            int gamePort = args.Length > 2 ? int.Parse(args[2]) : DefaultGamePort;
            using (new Server(data, Path.Combine(AppContext.BaseDirectory, "zones.csv"), authPort, gamePort))
            {
                Console.WriteLine("Auth server on " + Address + ":" + authPort + ", game server on " + Address + ":" + gamePort);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        /// <summary>
        /// One client's connection and what it has logged in as.
        /// </summary>
        private sealed class Connection
        {
            private readonly TcpClient mClient;
            private readonly NetworkStream mStream;

            /// <summary>The account logged in on the auth server.</summary>
            public Account Account;

            /// <summary>The character playing on the game server.</summary>
            public Character Character;

            public Connection(TcpClient client)
            {
                mClient = client;
                mStream = client.GetStream();
            }

            public void Read(byte[] buffer)
            {
                int read = 0;
                while (read < buffer.Length)
                {
                    int n = mStream.Read(buffer, read, buffer.Length - read);
                    if (n <= 0)
                    {
                        throw new EndOfStreamException();
                    }
                    read += n;
                }
            }

            /// <summary>
            /// Sends a reply: the head, then the packet's fields (none for a bare reply).
            /// </summary>
            public void Send(ushort opcode, object packet)
            {
                byte[] body = packet == null ? new byte[0] : PacketCodec.Encode(packet);
                byte[] frame = new byte[Constant.PacketHeadSize + body.Length];
                Array.Copy(TypeConvert.MakeHead(opcode, frame.Length), frame, Constant.PacketHeadSize);
                Array.Copy(body, 0, frame, Constant.PacketHeadSize, body.Length);
                try
                {
                    mStream.Write(frame, 0, frame.Length);
                }
                catch (Exception)
                {
                    Close();
                }
            }

            public void Close()
            {
                mClient.Close();
            }
        }
    }
}
