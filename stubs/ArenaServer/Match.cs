// Stand-in for the real-time arena (PvP) server: the rooms and their matches. A room is the game server's
// room (the roomId and hash of the player's ArenaLoginParam); its two players play one match of the
// outland the server was started for. The server holds the match's actors (NetGame.NetPackage.
// RPCActorManager's types: the game play, each player's command, pawn and weapon), creates them on the
// clients, answers their static data and replicates their state in the layout each actor's
// OnSerializeOwner/OnSerializeProxy reads; it relays each client's moves and fire to the other, counts
// the hits and kills the clients report, revives the dead where the mode revives, and ends the match
// when a camp reaches the kill target or the battle time runs out, with each player's settlement.
using System;
using System.Collections.Generic;
using System.Linq;
using Gameplay;
using NetGame.GamePlay;
using NetGame.GamePlay.TeamRevive;
using NetGame.NetPackage;
using NetGame.Player;
using NetGame.Weapon;
using ShareCode.AC;
using UnityEngine;
using Util;

namespace ArenaServer
{
    public sealed partial class Server
    {
        /// <summary>The players of a room's match: one a camp.</summary>
        private const int RoomSize = 2;

        /// <summary>Head bytes an RPC carries between its RPCType and its actor id (NetMessageManager's pad).</summary>
        private const int RpcHeadPad = 14;

        private readonly Tables mTables;
        private readonly Dictionary<uint, Room> mRooms = new Dictionary<uint, Room>();
        private uint mLastActorId;

        /// <summary>The rooms being played, by room id.</summary>
        public int RoomCount
        {
            get { lock (mLock) { return mRooms.Count; } }
        }

        private sealed class Actor
        {
            public uint Id;
            public Type Type;
            public Player Player;
            public Actor Owner;
        }

        private sealed class Player
        {
            public Connection Connection;
            public Room Room;
            public uint Cid;
            public int TeamIndex;
            public Camp Camp;
            public bool Joined;
            public Actor Cmd;
            public Actor Pawn;
            public Actor Weapon;
            public bool Dead;
            public int Health;
            public int MaxHealth;
            public int Hits;
            public int Kills;
            public int Deaths;
            public int Respawns;
            public int PosPointId;
            public Vector3 Rotation;
            public float Pitch;
            public byte MoveState;
            public byte PhyState;
            public Vector3 Position;

            /// <summary>The actors created on this client.</summary>
            public readonly HashSet<uint> Spawned = new HashSet<uint>();

            /// <summary>The actors whose static data this client has confirmed (P_CA_StaticDataTransferd).</summary>
            public readonly HashSet<uint> Ready = new HashSet<uint>();

            /// <summary>The data last replicated to this client, by actor id.</summary>
            public readonly Dictionary<uint, byte[]> Replicated = new Dictionary<uint, byte[]>();
        }

        private sealed class Room
        {
            public uint Id;
            public uint Hash;
            public readonly List<Player> Players = new List<Player>();
            public readonly List<Actor> Actors = new List<Actor>();
            public Actor GamePlay;
            public GamePlayModeState ModeState = GamePlayModeState.Prepairing;
            public GamePlayRoundState RoundState = GamePlayRoundState.Prepairing;
            public int Time;
            public readonly int[] CampKills = new int[RoomSize];
            public bool FirstBlood;
        }

        /// <summary>
        /// A player logs in to the room the game server put it in; a third player, or a hash that
        /// is not the room's, is refused.
        /// </summary>
        private void Login(Connection connection, uint hash, uint roomId, uint cid)
        {
            Room room;
            if (!mRooms.TryGetValue(roomId, out room))
            {
                room = new Room { Id = roomId, Hash = hash };
                mRooms.Add(roomId, room);
            }
            if (room.Hash != hash || room.Players.Count >= RoomSize || room.ModeState == GamePlayModeState.Finishing)
            {
                connection.Send(A2CProtocol.P_AC_Error, maker => maker.In((ushort)ErrorCode.ErrorCode_Reject));
                return;
            }
            Player player = new Player { Connection = connection, Room = room, Cid = cid, TeamIndex = room.Players.Count, MaxHealth = mTables.StartHealth };
            player.Camp = player.TeamIndex == 0 ? Camp.CAMP_A : Camp.Camp2;
            room.Players.Add(player);
            connection.Player = player;
            connection.Send(A2CProtocol.P_AC_Welcome, maker => { });
        }

        /// <summary>
        /// The player's client is ready for the match: its actors are made, it gets every actor of
        /// the room it may see, the others get its pawn and weapon; with the room full the battle
        /// begins.
        /// </summary>
        private void Join(Connection connection)
        {
            Player player = connection.Player;
            if (player == null || player.Joined)
            {
                return;
            }
            Room room = player.Room;
            player.Joined = true;
            if (room.GamePlay == null)
            {
                room.GamePlay = NewActor(room, mTables.Mode == (byte)GameMode.TeamRevive ? typeof(NetGamePlayTeamRevive) : typeof(NetGamePlay), null, null);
            }
            // The pawn and its weapon come before the command, whose data names the pawn: the
            // client readies an actor once what it names is ready.
            player.Pawn = NewActor(room, typeof(NetPlayerPawn), player, null);
            player.Weapon = NewActor(room, typeof(NetWeapon), player, player.Pawn);
            player.Cmd = NewActor(room, typeof(NetPlayerCmd), player, null);
            player.Health = player.MaxHealth;
            foreach (Actor actor in room.Actors)
            {
                foreach (Player viewer in room.Players.Where(p => p.Joined))
                {
                    if (Sees(viewer, actor) && !viewer.Spawned.Contains(actor.Id) && (viewer == player || actor.Player == player))
                    {
                        Spawn(viewer, actor);
                    }
                }
            }
            if (room.Players.Count == RoomSize && room.Players.All(p => p.Joined))
            {
                room.ModeState = GamePlayModeState.Battling;
                room.RoundState = GamePlayRoundState.Battling;
                foreach (Player each in room.Players)
                {
                    Revive(each);
                }
            }
            ReplicateAll(room);
        }

        /// <summary>A player's command actor is seen by its own client only.</summary>
        private static bool Sees(Player viewer, Actor actor)
        {
            return actor.Type != typeof(NetPlayerCmd) || actor.Player == viewer;
        }

        private Actor NewActor(Room room, Type type, Player player, Actor owner)
        {
            Actor actor = new Actor { Id = ++mLastActorId, Type = type, Player = player, Owner = owner };
            room.Actors.Add(actor);
            return actor;
        }

        /// <summary>
        /// Creates the actor on the viewer's client (SpawnActorMessage's fields), under the
        /// protocol id RPCActorManager gives its type; its data follows once the client has its
        /// static data (StaticDataTransferd), as every actor of the match asks for some.
        /// </summary>
        private void Spawn(Player viewer, Actor actor)
        {
            ushort actorType = (ushort)RPCActorManager.ActorTypes.First(pair => pair.Value == actor.Type).Key;
            Vector3 position = actor.Player != null ? actor.Player.Position : Vector3.zero;
            viewer.Connection.Send(A2CProtocol.P_AC_CreateNetActor, maker => maker.In(actorType).In(actor.Id)
                .In(actor.Owner != null ? actor.Owner.Id : 0u).In(0).In(position).In(Vector3.zero));
            viewer.Spawned.Add(actor.Id);
        }

        /// <summary>
        /// The client has the actor's static data: from now on it gets the actor's replicated data.
        /// </summary>
        private void StaticDataTransferd(Connection connection, uint actorId)
        {
            Player player = connection.Player;
            Actor actor = player == null ? null : player.Room.Actors.Find(a => a.Id == actorId);
            if (actor != null && player.Spawned.Contains(actorId) && player.Ready.Add(actorId))
            {
                Replicate(player, actor);
            }
        }

        /// <summary>
        /// The answer to an actor's static data request, as its RespondStaticData reads it: the
        /// actor id, the index, whether the requester owns the actor, then the data.
        /// </summary>
        private void SendStaticData(Connection connection, uint actorId, uint index)
        {
            Player player = connection.Player;
            Actor actor = player == null ? null : player.Room.Actors.Find(a => a.Id == actorId);
            if (actor == null)
            {
                connection.Send(A2CProtocol.P_AC_Error, maker => maker.In((ushort)ErrorCode.ErrorCode_Reject));
                return;
            }
            bool isOwner = actor.Player == player;
            connection.Send(A2CProtocol.P_AC_RespondStaticData, maker =>
            {
                maker.In(actorId).In(index).In(isOwner);
                if (actor.Type == typeof(NetPlayerCmd))
                {
                    maker.In(actor.Player.Cid);
                }
                else if (actor.Type == typeof(NetPlayerPawn))
                {
                    WritePawnStatic(maker, actor.Player, isOwner);
                }
                else if (actor.Type == typeof(NetWeapon))
                {
                    WriteWeaponStatic(maker);
                }
                else
                {
                    // The game play: the outland, and the requester's own camp as the main camp.
                    maker.In(mTables.OutlandId).In((byte)player.Camp);
                }
            });
        }

        /// <summary>
        /// A pawn's static data in NetPlayerPawn.RespondStaticData's order. The arena knows of a
        /// player what its login and room give (cid, team, camp); the game server tells it no
        /// character, so it plays each as the character the tables start one as (level and
        /// appearance), with no armour, helmet, cuirass, head, frame or props (zero), and the nick
        /// with the zero width the client reads it with. Its health is its start armour's (Tables.StartHealth),
        /// kept here: the client's load of a named armour reads its holes at hidden indexes
        /// (CharPropertyStaticLoader, key 91424) and stops.
        /// </summary>
        private void WritePawnStatic(RPCStreamMaker maker, Player player, bool isOwner)
        {
            CharPropertyStatic property = new CharPropertyStatic();
            property.Cid = player.Cid;
            property.CharLevel = mTables.StartLevel;
            property.AppearanceTypeId = mTables.StartJob;
            maker.In(player.TeamIndex).In(property.Cid).In(property.CharLevel);
            WriteEquip(maker, property.ArmorBaseId);
            maker.In(property.AppearanceTypeId).In(property.HelmetTypeId).In(property.CuirassTypeId)
                .In(property.NickName, 0).In(property.HeadTypeId).In(property.FrameTypeId);
            if (isOwner)
            {
                for (int slot = 0; slot < PropBox.PropCount; slot++)
                {
                    maker.In(0).In(0).In(0f).In(0f);
                }
            }
        }

        /// <summary>
        /// A weapon's static data in NetWeapon.RespondStaticData's order: its equipment id (none
        /// known: zero), then the clip and bag ammo of the normal and the first alternative mode.
        /// </summary>
        private static void WriteWeaponStatic(RPCStreamMaker maker)
        {
            WeaponPropertyStatic property = new WeaponPropertyStatic();
            WriteEquip(maker, property.WeaponBaseId);
            maker.In(0).In(0).In(0).In(0);
        }

        private static void WriteEquip(RPCStreamMaker maker, EquipBaseId id)
        {
            maker.In(id.ItemTypeId).In(id.ItemLevel).In(id.StarLevel).In(id.ExtraLevel)
                .In(id.HoleLevel.HoleLevel0).In(id.HoleLevel.HoleLevel1).In(id.HoleLevel.HoleLevel2)
                .In(id.HoleLevel.HoleLevel3).In(id.HoleLevel.HoleLevel4).In(id.HoleLevel.HoleLevel5);
        }

        /// <summary>
        /// The actor's replicated data for viewer, in the layout its OnSerializeOwner (viewer owns
        /// it) or OnSerializeProxy reads.
        /// </summary>
        private byte[] Data(Player viewer, Actor actor)
        {
            byte[] buffer = new byte[256];
            RPCStreamMaker maker = new RPCStreamMaker(buffer);
            Room room = viewer.Room;
            Player player = actor.Player;
            if (actor == room.GamePlay)
            {
                maker.In((byte)room.ModeState).In((byte)room.RoundState).In(room.Time).In(mTables.BattleTimeLength);
                if (typeof(NetGamePlayTeam).IsAssignableFrom(actor.Type))
                {
                    maker.In(room.CampKills[0]).In(room.CampKills[1]);
                }
            }
            else if (actor.Type == typeof(NetPlayerCmd))
            {
                maker.In((byte)PlayerCmdState.Controlling).In(player.Pawn.Id).In(player.Pawn.Id);
            }
            else if (actor.Type == typeof(NetPlayerPawn))
            {
                maker.In((byte)player.Camp).In(false).In(player.Dead).In(player.Weapon.Id).In(player.Health);
                if (player != viewer)
                {
                    maker.In(player.Rotation).In(player.Pitch).In(player.MoveState).In(player.PhyState);
                }
                bool canAct = room.ModeState == GamePlayModeState.Battling && !player.Dead;
                maker.In(canAct).In(canAct).In(canAct);
            }
            else
            {
                // A weapon: its place in its owner's selection order (one weapon a player).
                maker.In(0);
            }
            byte[] data = new byte[maker.GetCurLength()];
            Array.Copy(buffer, data, data.Length);
            return data;
        }

        /// <summary>
        /// Sends the actor's data to viewer as NetGameLevel.ReplicateNetActor reads it: the actor
        /// id, the flag byte (BlockDiffer's owner bit and flag), then all of it the first time (New,
        /// or Large past a byte's length) and afterwards only the changed blocks (Increment); no
        /// change sends nothing.
        /// </summary>
        private void Replicate(Player viewer, Actor actor)
        {
            byte[] data = Data(viewer, actor);
            byte owner = actor.Player == viewer ? BlockDiffer.OwnerBit : (byte)0;
            byte[] last;
            viewer.Replicated.TryGetValue(actor.Id, out last);
            viewer.Replicated[actor.Id] = data;
            if (last != null && last.Length == data.Length)
            {
                int blocks = (data.Length + BlockDiffer.BlockSize - 1) / BlockDiffer.BlockSize;
                byte[] mask = new byte[(blocks + 7) / 8];
                for (int block = 0; block < blocks; block++)
                {
                    for (int i = block * BlockDiffer.BlockSize; i < (block + 1) * BlockDiffer.BlockSize && i < data.Length; i++)
                    {
                        if (data[i] != last[i])
                        {
                            mask[block / 8] |= (byte)(1 << (block % 8));
                        }
                    }
                }
                if (mask.All(b => b == 0))
                {
                    return;
                }
                viewer.Connection.Send(A2CProtocol.P_AC_ReplicateData, maker =>
                {
                    maker.In(actor.Id).In((byte)(owner | (byte)BlockDiffer.Flag.Increment)).In((byte)mask.Length);
                    foreach (byte b in mask)
                    {
                        maker.In(b);
                    }
                    for (int block = 0; block < blocks; block++)
                    {
                        if ((mask[block / 8] & (1 << (block % 8))) != 0)
                        {
                            for (int i = block * BlockDiffer.BlockSize; i < (block + 1) * BlockDiffer.BlockSize && i < data.Length; i++)
                            {
                                maker.In(data[i]);
                            }
                        }
                    }
                });
                return;
            }
            viewer.Connection.Send(A2CProtocol.P_AC_ReplicateData, maker =>
            {
                maker.In(actor.Id);
                if (data.Length <= byte.MaxValue)
                {
                    maker.In((byte)(owner | (byte)BlockDiffer.Flag.New)).In((byte)data.Length);
                }
                else
                {
                    maker.In((byte)(owner | (byte)BlockDiffer.Flag.Large)).In((ushort)data.Length);
                }
                foreach (byte b in data)
                {
                    maker.In(b);
                }
            });
        }

        /// <summary>Replicates every actor of the room to each joined player that has its static data.</summary>
        private void ReplicateAll(Room room)
        {
            foreach (Player viewer in room.Players.Where(p => p.Joined))
            {
                foreach (Actor actor in room.Actors.Where(a => viewer.Ready.Contains(a.Id)))
                {
                    Replicate(viewer, actor);
                }
            }
        }

        /// <summary>
        /// A client's call (NetMessageManager.SendRPC: RPCType, the pad, actor id, argument count,
        /// function id, arguments) on one of its own actors.
        /// </summary>
        private void Rpc(Connection connection, byte[] body)
        {
            Player player = connection.Player;
            RPCStreamParser parser = new RPCStreamParser(body);
            ushort sender;
            uint actorId;
            byte count;
            ushort funcId;
            parser.Out(out sender).Pop(RpcHeadPad).Out(out actorId).Out(out count).Out(out funcId);
            const int argsOffset = 2 + RpcHeadPad + 4 + 1 + 2;
            Actor actor = player == null || !player.Joined ? null : player.Room.Actors.Find(a => a.Id == actorId);
            if (actor == null || actor.Player != player)
            {
                return;
            }
            Room room = player.Room;
            PRCFuncProtocol protocol = (PRCFuncProtocol)funcId;
            switch (protocol)
            {
                case PRCFuncProtocol.RPC_CA_Move_Start:
                case PRCFuncProtocol.RPC_CA_Move_Update:
                case PRCFuncProtocol.RPC_CA_Move_Stop:
                case PRCFuncProtocol.RPC_CA_SyncPos:
                    {
                        // Each carries the pawn's position last (Move_Start: velocity, position, jump).
                        object[] args = Args(parser, protocol == PRCFuncProtocol.RPC_CA_SyncPos ? new[] { typeof(Vector3) }
                            : protocol == PRCFuncProtocol.RPC_CA_Move_Start ? new[] { typeof(Vector3), typeof(Vector3), typeof(bool) }
                            : protocol == PRCFuncProtocol.RPC_CA_Move_Update ? new[] { typeof(float), typeof(Vector3), typeof(Vector3), typeof(bool) }
                            : new[] { typeof(float), typeof(Vector3) });
                        player.Position = (Vector3)args.Last(arg => arg is Vector3);
                    }
                    break;
                case PRCFuncProtocol.RPC_CA_SyncRot:
                    {
                        object[] args = Args(parser, typeof(short), typeof(short));
                        player.Rotation = new Vector3(0f, (short)args[0], 0f);
                        player.Pitch = (short)args[1];
                        ReplicateToOthers(room, player.Pawn);
                    }
                    break;
                case PRCFuncProtocol.RPC_CA_Move_ChangeState:
                    {
                        object[] args = Args(parser, typeof(byte), typeof(byte));
                        player.MoveState = (byte)args[0];
                        player.PhyState = (byte)args[1];
                        ReplicateToOthers(room, player.Pawn);
                    }
                    break;
                case PRCFuncProtocol.RPC_CA_FireDamage_WeaponBase:
                    FireDamage(player, Args(parser, typeof(uint), typeof(Vector3), typeof(Vector3), typeof(float), typeof(sbyte), typeof(uint),
                        typeof(uint), typeof(int), typeof(byte), typeof(int), typeof(long), typeof(float)));
                    break;
                case PRCFuncProtocol.RPC_CA_Respawn:
                    if (player.Dead && room.ModeState == GamePlayModeState.Battling && mTables.Mode != (byte)GameMode.Singles)
                    {
                        player.Respawns++;
                        Revive(player);
                        ReplicateAll(room);
                    }
                    break;
            }
            // What the others see of it: the same call on their copy of the actor, under the
            // answering function (RPC_AC_Move_Start for RPC_CA_Move_Start, RPC_AC_ProxyStartFire for
            // RPC_CA_StartFire, ...), with the same arguments.
            PRCFuncProtocol relay;
            string name = protocol.ToString();
            if (name.StartsWith("RPC_CA_") && (Enum.TryParse("RPC_AC_" + name.Substring(7), out relay) || Enum.TryParse("RPC_AC_Proxy" + name.Substring(7), out relay)))
            {
                byte[] args = new byte[body.Length - argsOffset];
                Array.Copy(body, argsOffset, args, 0, args.Length);
                foreach (Player other in room.Players.Where(p => p != player && p.Joined))
                {
                    SendRpc(other, actor, relay, count, args);
                }
            }
        }

        private static object[] Args(RPCStreamParser parser, params Type[] types)
        {
            object[] args = new object[types.Length];
            for (int i = 0; i < types.Length; i++)
            {
                parser.Out(types[i], out args[i]);
            }
            return args;
        }

        private void ReplicateToOthers(Room room, Actor actor)
        {
            foreach (Player other in room.Players.Where(p => p != actor.Player && p.Ready.Contains(actor.Id)))
            {
                Replicate(other, actor);
            }
        }

        /// <summary>
        /// Calls function protocol on the viewer's copy of actor, as NetGameLevel.ReceivePRCPacket
        /// reads it (RPCType.A2C).
        /// </summary>
        private static void SendRpc(Player viewer, Actor actor, PRCFuncProtocol protocol, byte count, byte[] args)
        {
            viewer.Connection.Send(A2CProtocol.P_AC_RPC, maker =>
            {
                maker.In((ushort)RPCType.A2C).InZero(RpcHeadPad).In(actor.Id).In(count).In((ushort)protocol);
                foreach (byte b in args)
                {
                    maker.In(b);
                }
            });
        }

        private static void SendRpc(Player viewer, Actor actor, PRCFuncProtocol protocol, params object[] args)
        {
            byte[] buffer = new byte[256];
            RPCStreamMaker maker = new RPCStreamMaker(buffer);
            foreach (object arg in args)
            {
                maker.In(arg.GetType(), arg);
            }
            byte[] bytes = new byte[maker.GetCurLength()];
            Array.Copy(buffer, bytes, bytes.Length);
            SendRpc(viewer, actor, protocol, (byte)args.Length, bytes);
        }

        /// <summary>
        /// A hit the attacker's client reports (NetWeaponBase.SendFireDamage's arguments: the
        /// suffering actor, hit position, trace, damage, sponsor, attacker, weapon, weapon type, hit
        /// box, penetration, bullet, critical rate). Counted while the battle runs on a living pawn
        /// of the other camp: the attacker sees the damage, the victim is told who hit it, and the
        /// damage comes off its health; at none left it dies, the kill counts for the attacker and
        /// its camp, and a camp at the kill target wins.
        /// </summary>
        private void FireDamage(Player attacker, object[] args)
        {
            Room room = attacker.Room;
            uint sufferId = (uint)args[0];
            Player victim = room.Players.Find(p => p.Pawn != null && p.Pawn.Id == sufferId);
            if (victim == null || victim.Dead || victim.Camp == attacker.Camp || room.ModeState != GamePlayModeState.Battling)
            {
                return;
            }
            Vector3 hitPos = (Vector3)args[1];
            Vector3 traceDir = (Vector3)args[2];
            int damage = (int)(float)args[3];
            int weaponTypeId = (int)args[7];
            byte hitbox = (byte)args[8];
            attacker.Hits++;
            victim.Health -= damage;
            SendRpc(attacker, victim.Pawn, PRCFuncProtocol.RPC_AC_DisplayDamage, hitPos, hitbox, damage, false);
            SendRpc(victim, victim.Pawn, PRCFuncProtocol.RPC_AC_MainCharInjured, attacker.Pawn.Id);
            if (victim.Health > 0)
            {
                ReplicateAll(room);
                return;
            }
            victim.Dead = true;
            victim.Deaths++;
            attacker.Kills++;
            room.CampKills[attacker.TeamIndex]++;
            foreach (Player viewer in room.Players.Where(p => p.Joined))
            {
                SendRpc(viewer, victim.Pawn, PRCFuncProtocol.RPC_AC_PlayerDead, attacker.Pawn.Id, hitbox, traceDir, weaponTypeId);
                if (!room.FirstBlood)
                {
                    SendRpc(viewer, attacker.Pawn, PRCFuncProtocol.RPC_AC_PlayerFirstBlood);
                }
            }
            room.FirstBlood = true;
            if (mTables.Mode != (byte)GameMode.Singles)
            {
                // The dead may ask to come back (RPC_CA_Respawn) at once: no table names a wait.
                SendRpc(victim, victim.Pawn, PRCFuncProtocol.RPC_AC_BeginDelayRespawn, 0f);
            }
            ReplicateAll(room);
            if (room.CampKills[attacker.TeamIndex] >= mTables.TargetCount)
            {
                End(room, attacker.TeamIndex);
            }
        }

        /// <summary>
        /// Brings the player's pawn to life at full health on a spawn point of its camp (the camp's
        /// half of the outland's points, in turn), told to every client.
        /// </summary>
        private void Revive(Player player)
        {
            player.Dead = false;
            player.Health = player.MaxHealth;
            int perCamp = mTables.PosPointCount / RoomSize;
            player.PosPointId = player.TeamIndex * perCamp + player.Respawns % perCamp + 1;
            foreach (Player viewer in player.Room.Players.Where(p => p.Joined))
            {
                SendRpc(viewer, player.Pawn, PRCFuncProtocol.RPC_AC_PlayerAlive, player.PosPointId);
            }
        }

        /// <summary>
        /// A player leaves (exit or a dropped connection): the others lose its actors, and a battle
        /// left with one camp is that camp's win.
        /// </summary>
        private void Leave(Connection connection)
        {
            Player player = connection.Player;
            if (player == null)
            {
                return;
            }
            connection.Player = null;
            Room room = player.Room;
            room.Players.Remove(player);
            foreach (Actor actor in room.Actors.Where(a => a.Player == player).ToList())
            {
                room.Actors.Remove(actor);
                foreach (Player other in room.Players.Where(p => p.Spawned.Remove(actor.Id)))
                {
                    other.Connection.Send(A2CProtocol.P_AC_DeleteNetActor, maker => maker.In(actor.Id));
                }
            }
            if (room.Players.Count == 0)
            {
                mRooms.Remove(room.Id);
            }
            else if (room.ModeState == GamePlayModeState.Battling)
            {
                End(room, room.Players[0].TeamIndex);
            }
        }

        /// <summary>Every second: the battles' clocks; a battle whose time is up goes to the camp with more kills.</summary>
        private void Clock()
        {
            foreach (Room room in mRooms.Values.Where(r => r.ModeState == GamePlayModeState.Battling).ToList())
            {
                room.Time++;
                ReplicateAll(room);
                if (room.Time >= mTables.BattleTimeLength)
                {
                    End(room, room.CampKills[0] == room.CampKills[1] ? -1 : room.CampKills[0] > room.CampKills[1] ? 0 : 1);
                }
            }
        }

        /// <summary>
        /// Ends the match won by camp winner (-1: a draw): every client is told the round's result
        /// (team modes) and gets its settlement (PlayerInfoStatisticHelper.Parse's layout: the
        /// winning camp, the count of player records, each player's cid, kills, deaths and
        /// respawns, then the receiver's rewards).
        /// </summary>
        private void End(Room room, int winner)
        {
            room.ModeState = GamePlayModeState.Finishing;
            room.RoundState = GamePlayRoundState.Idling;
            ReplicateAll(room);
            int mostKills = room.Players.Max(p => p.Kills);
            foreach (Player viewer in room.Players.Where(p => p.Joined))
            {
                if (typeof(NetGamePlayTeam).IsAssignableFrom(room.GamePlay.Type))
                {
                    SendRpc(viewer, room.GamePlay, PRCFuncProtocol.RPC_AC_NotifyRoundResultTeam, winner);
                }
                int[] rewards = Rewards(viewer, winner, mostKills);
                viewer.Connection.Send(A2CProtocol.P_AC_RespondSettleNotify, maker =>
                {
                    maker.In(winner).In(room.Players.Count);
                    foreach (Player player in room.Players)
                    {
                        maker.In(player.Cid).In(player.Kills).In(player.Deaths).In(player.Respawns);
                    }
                    maker.In(rewards[0]).In(rewards[1]).In(rewards[2]);
                });
            }
        }

        /// <summary>
        /// A player's rewards by the PVPArena section of its rank score (the arena is told no score,
        /// so the section of none, as the client finds it): game feats, ExtraValue a kill plus
        /// MVPValue for the match's top killer; rank exp, WinHideValue on a win and minus
        /// LoseHideValue otherwise; dan points, WinValue on a win and minus LoseValue otherwise.
        /// </summary>
        private int[] Rewards(Player player, int winner, int mostKills)
        {
            Dictionary<string, string> section = mTables.Section(0);
            bool win = player.TeamIndex == winner;
            int feats = player.Kills * int.Parse(section["ExtraValue"]) + (player.Kills > 0 && player.Kills == mostKills ? int.Parse(section["MVPValue"]) : 0);
            int rankExp = win ? int.Parse(section["WinHideValue"]) : -int.Parse(section["LoseHideValue"]);
            int danPoints = win ? int.Parse(section["WinValue"]) : -int.Parse(section["LoseValue"]);
            return new[] { feats, rankExp, danPoints };
        }
    }
}
