// Stand-in for the game server's PvP room side: rooms made, searched and joined, friends invited
// (the invited character's client is told, its answer puts it in the room), readiness, quick matches
// (players of the same choices put together, or sent away after a time-out) and the match's start,
// which names the arena server (127.0.0.1, ArenaPort) to every member.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Gameplay;

namespace GameServer
{
    public sealed partial class Character
    {
        /// <summary>The room the character is in, or null.</summary>
        public Server.PvpRoom Room;

        /// <summary>The characters whose invitations to their rooms wait for this character's answer.</summary>
        public List<uint> Inviters = new List<uint>();
    }

    public sealed partial class Server
    {
        /// <summary>The arena server's port, named to the members when a match begins (its default is the arena stand-in's).</summary>
        public int ArenaPort { get; set; } = 9103;

        /// <summary>How long a quick match waits for its other players before it is given up, in seconds.</summary>
        public double QuickMatchSeconds { get; set; } = 30;

        private readonly Dictionary<uint, PvpRoom> mRooms = new Dictionary<uint, PvpRoom>();
        private readonly Random mPvpRandom = new Random();

        /// <summary>
        /// A room: its choices (the six the client's CharacterPvpData holds), the outland drawn from
        /// its play mode's pool, and its two sides.
        /// </summary>
        public sealed class PvpRoom
        {
            public uint Id;
            public uint Hash;
            public uint Owner;
            public byte[] Choices;
            public uint OutlandId;
            public EPvpRoomStatus Status = EPvpRoomStatus.E_PvpRoomStatus_Room;
            public List<uint>[] Sides = { new List<uint>(), new List<uint>() };
            public HashSet<uint> Ready = new HashSet<uint>();
            public System.Threading.Timer QuickTimeOut;
            public DateTime QuickSince;

            public EPvpRoomMode Mode { get { return (EPvpRoomMode)Choices[0]; } }

            /// <summary>Players a side holds: the team mode's side size.</summary>
            public int SideSize
            {
                get
                {
                    string size = ((EPvpTeamMode)Choices[1]).ToString().Replace("E_PvpTeamMode_", "E_PvpTeamSideSize_");
                    return (int)Enum.Parse(typeof(EPvpTeamSideSize), size);
                }
            }

            public IEnumerable<uint> Members { get { return Sides[0].Concat(Sides[1]); } }

            public bool Full { get { return Sides.All(side => side.Count >= SideSize); } }
        }

        private void RegisterPvp()
        {
            On<ArenaLoadoutPacket>(OnCreateRoom);
            On<ArenaSettingsPacket>(OnQuickMatch);
            On<ArenaReconnectPacket>(OnWaitInfo);
            On<ArenaDamagePacket>(OnSearchRoom);
            On<ArenaInvitePacket>(OnInvite);
            On<ArenaRecordPacket>(OnInviteAnswer);
            On<ArenaMoodPacket>(OnReady);
            On<ArenaRoomPacket>(OnBeginMatch);
            On<ArenaPausePacket>(OnEnterMatch);
            On<ArenaLeaveRoomPacket>(OnLeaveRoom);
        }

        /// <summary>The client a character plays on, or null when it is offline.</summary>
        private Connection Online(uint cid)
        {
            return mConnections.FirstOrDefault(c => c.Character != null && c.Character.Id == cid);
        }

        /// <summary>
        /// A room of the choices, its outland drawn from the pool of the play mode the choices name
        /// (PvpPlayModeInfo's PlayType, PlayMode, PlayMenu, FireMode and outlandids); null for no such mode.
        /// </summary>
        private PvpRoom NewRoom(Character owner, byte[] choices)
        {
            Dictionary<string, string> mode = Table("PvpPlayModeInfo").Find(row => Number(row, "PlayType") == choices[2]
                && Number(row, "PlayMode") == choices[3] && Number(row, "PlayMenu") == choices[4] && Number(row, "FireMode") == choices[5]);
            if (mode == null || choices[1] >= (byte)EPvpTeamMode.E_PvpTeamMode_Limit)
            {
                return null;
            }
            string[] pool = mode["outlandids"].Split(';');
            PvpRoom room = new PvpRoom();
            room.Id = mWorld.NewId();
            room.Hash = (uint)mPvpRandom.Next(1, int.MaxValue);
            room.Owner = owner.Id;
            room.Choices = choices;
            room.OutlandId = uint.Parse(pool[mPvpRandom.Next(pool.Length)]);
            mRooms.Add(room.Id, room);
            Join(room, owner);
            return room;
        }

        /// <summary>The character takes a place on the side with fewer players.</summary>
        private static void Join(PvpRoom room, Character character)
        {
            room.Sides[room.Sides[1].Count < room.Sides[0].Count ? 1 : 0].Add(character.Id);
            character.Room = room;
            character.Inviters.Clear();
        }

        /// <summary>
        /// The room as the client reads it (CharacterPvpData.RoomInfoProceser): MapId the outland,
        /// RoomTime the room's id, Option1-6 the choices, Seed the owner, Members and Spectators the
        /// two sides (mIsReady and IsEnter 0 for yes).
        /// </summary>
        private void SendRoom(PvpRoom room)
        {
            ArenaRoomDetailPacket detail = new ArenaRoomDetailPacket();
            detail.MapId = (ushort)room.OutlandId;
            detail.RoomTime = room.Id;
            detail.Option1 = room.Choices[0];
            detail.Option2 = room.Choices[1];
            detail.Option3 = room.Choices[2];
            detail.Option4 = room.Choices[3];
            detail.Option5 = room.Choices[4];
            detail.Option6 = room.Choices[5];
            detail.Seed = room.Owner;
            detail.RoomStatus = (byte)room.Status;
            SArenaRoomMember[][] sides = room.Sides.Select(side => side.Select(cid =>
            {
                SArenaRoomMember member = new SArenaRoomMember();
                member.mCid = cid;
                member.mIsReady = (byte)(cid == room.Owner || room.Ready.Contains(cid) ? 0 : 1);
                member.mStatus = (byte)room.Status;
                return member;
            }).ToArray()).ToArray();
            detail.Members = sides[0];
            detail.Spectators = sides[1];
            foreach (uint cid in room.Members)
            {
                Connection member = Online(cid);
                if (member != null)
                {
                    member.Send(ArenaRoomDetailPacket.MessageId, detail);
                }
            }
        }

        /// <summary>
        /// The match begins: every member is told the room and the arena server that plays it
        /// (ArenaNamePacket: Nick the address, Index the port, Color the room's hash the arena login
        /// brings back with the room's id and the cid).
        /// </summary>
        private void BeginMatch(PvpRoom room)
        {
            room.Status = EPvpRoomStatus.E_PvpRoomStatus_BeginGame;
            SendRoom(room);
            ArenaNamePacket arena = new ArenaNamePacket();
            arena.Nick = Address;
            arena.Index = (ushort)ArenaPort;
            arena.Tag = string.Empty;
            arena.Color = room.Hash;
            foreach (uint cid in room.Members)
            {
                Connection member = Online(cid);
                if (member != null)
                {
                    member.Send(ArenaNamePacket.MessageId, arena);
                }
            }
        }

        /// <summary>
        /// A friends' room of the six choices (Item1-6 as CharacterPvpData's RoomMode, teamMode,
        /// PvpMode, PlayMode, PlayMenu, FireMode): ArenaSpawnPacket names it (Cid), then its detail.
        /// </summary>
        private void OnCreateRoom(Connection connection, ArenaLoadoutPacket packet)
        {
            Leave(connection.Character);
            PvpRoom room = NewRoom(connection.Character, new[] { packet.Item1, packet.Item2, packet.Item3, packet.Item4, packet.Item5, packet.Item6 });
            if (room == null)
            {
                Refuse(connection, EErrorCode.E_ECode_Arena_RoomNotMatch);
                return;
            }
            ArenaSpawnPacket reply = new ArenaSpawnPacket();
            reply.Cid = room.Id;
            connection.Send(ArenaSpawnPacket.MessageId, reply);
            SendRoom(room);
        }

        /// <summary>
        /// A quick match of the five choices (Flag1-5: team mode, PvpMode, PlayMode, PlayMenu,
        /// FireMode): the player joins a waiting quick room of the same choices, or one is made for it
        /// that waits QuickMatchSeconds. ArenaMapPacket names the room's outland; a full room begins.
        /// </summary>
        private void OnQuickMatch(Connection connection, ArenaSettingsPacket packet)
        {
            Leave(connection.Character);
            byte[] choices = { (byte)EPvpRoomMode.E_PvpRoomMode_QuickMatch, packet.Flag1, packet.Flag2, packet.Flag3, packet.Flag4, packet.Flag5 };
            PvpRoom room = mRooms.Values.FirstOrDefault(r => r.Mode == EPvpRoomMode.E_PvpRoomMode_QuickMatch
                && r.Status == EPvpRoomStatus.E_PvpRoomStatus_Match && r.Choices.SequenceEqual(choices));
            if (room != null)
            {
                Join(room, connection.Character);
            }
            else if ((room = NewRoom(connection.Character, choices)) == null)
            {
                Refuse(connection, EErrorCode.E_ECode_Arena_RoomNotMatch);
                return;
            }
            else
            {
                room.Status = EPvpRoomStatus.E_PvpRoomStatus_Match;
                room.QuickSince = DateTime.UtcNow;
                PvpRoom waiting = room;
                room.QuickTimeOut = new System.Threading.Timer(state => { lock (mLock) { QuickMatchTimedOut(waiting); } }, null, TimeSpan.FromSeconds(QuickMatchSeconds), Timeout.InfiniteTimeSpan);
            }
            ArenaMapPacket reply = new ArenaMapPacket();
            reply.MapIndex = (ushort)room.OutlandId;
            connection.Send(ArenaMapPacket.MessageId, reply);
            if (room.Full)
            {
                room.QuickTimeOut.Dispose();
                BeginMatch(room);
            }
        }

        /// <summary>
        /// Nobody came in time: the room is given up; its players are told the wait is over (Hp 0)
        /// and why (E_ECode_Arena_TimeOut).
        /// </summary>
        private void QuickMatchTimedOut(PvpRoom room)
        {
            if (room.Status != EPvpRoomStatus.E_PvpRoomStatus_Match || !mRooms.ContainsKey(room.Id))
            {
                return;
            }
            foreach (uint cid in room.Members)
            {
                mWorld.Characters[cid].Room = null;
                Connection member = Online(cid);
                if (member != null)
                {
                    member.Send(ArenaHealthPacket.MessageId, new ArenaHealthPacket());
                    Refuse(member, EErrorCode.E_ECode_Arena_TimeOut);
                }
            }
            mRooms.Remove(room.Id);
        }

        /// <summary>
        /// The news of the player's wait: Index the players the quick room holds, Hp the seconds
        /// left before it is given up (0 when not waiting).
        /// </summary>
        private void OnWaitInfo(Connection connection, ArenaReconnectPacket packet)
        {
            PvpRoom room = connection.Character.Room;
            ArenaHealthPacket reply = new ArenaHealthPacket();
            if (room != null && room.Status == EPvpRoomStatus.E_PvpRoomStatus_Match)
            {
                reply.Index = (ushort)room.Members.Count();
                reply.Hp = (uint)Math.Max(1, Math.Ceiling(QuickMatchSeconds - (DateTime.UtcNow - room.QuickSince).TotalSeconds));
            }
            connection.Send(ArenaHealthPacket.MessageId, reply);
        }

        /// <summary>
        /// Looks for a friends' room still open with a free place (Damage the play mode's PvpMode, as
        /// the rooms' third choice) and puts the player in it: ArenaKillPacket names it, 0 for none.
        /// </summary>
        private void OnSearchRoom(Connection connection, ArenaDamagePacket packet)
        {
            Leave(connection.Character);
            PvpRoom room = mRooms.Values.FirstOrDefault(r => r.Mode != EPvpRoomMode.E_PvpRoomMode_QuickMatch
                && r.Status == EPvpRoomStatus.E_PvpRoomStatus_Room && r.Choices[2] == packet.Damage && !r.Full);
            if (room != null)
            {
                Join(room, connection.Character);
            }
            ArenaKillPacket reply = new ArenaKillPacket();
            reply.Cid = room == null ? 0 : room.Id;
            connection.Send(ArenaKillPacket.MessageId, reply);
            if (room != null)
            {
                SendRoom(room);
            }
        }

        /// <summary>
        /// Invites a friend to the player's room: a player who is offline is refused
        /// (E_ECode_Arena_PvpPlayerNotExist), so is a full room; the friend's client is sent its list of
        /// invitations (ArenaIdListPacket), the inviter the room.
        /// </summary>
        private void OnInvite(Connection connection, ArenaInvitePacket packet)
        {
            PvpRoom room = connection.Character.Room;
            Connection friend = Online(packet.Cid);
            if (room == null || room.Status != EPvpRoomStatus.E_PvpRoomStatus_Room)
            {
                Refuse(connection, EErrorCode.E_ECode_Arena_RoomNotExist);
                return;
            }
            if (friend == null)
            {
                Refuse(connection, EErrorCode.E_ECode_Arena_PvpPlayerNotExist);
                return;
            }
            if (room.Full)
            {
                Refuse(connection, EErrorCode.E_ECode_Arena_PvpRoomMemberIsFull);
                return;
            }
            if (!friend.Character.Inviters.Contains(connection.Character.Id))
            {
                friend.Character.Inviters.Add(connection.Character.Id);
            }
            ArenaIdListPacket invitations = new ArenaIdListPacket();
            invitations.Flag = (byte)friend.Character.Inviters.Count;
            invitations.IdList = friend.Character.Inviters.ToArray();
            friend.Send(ArenaIdListPacket.MessageId, invitations);
            SendRoom(room);
        }

        /// <summary>
        /// The invited player's answer (Cid the inviter, Rank 1 accepts): accepting joins the
        /// inviter's room while it is open and has a place. ArenaQueuePacket names the room joined
        /// (WaitSeconds), 0 for none.
        /// </summary>
        private void OnInviteAnswer(Connection connection, ArenaRecordPacket packet)
        {
            Character character = connection.Character;
            bool invited = character.Inviters.Remove(packet.Cid);
            Character inviter;
            mWorld.Characters.TryGetValue(packet.Cid, out inviter);
            PvpRoom room = inviter == null ? null : inviter.Room;
            bool joins = invited && packet.Rank == 1 && room != null && room != character.Room
                && room.Status == EPvpRoomStatus.E_PvpRoomStatus_Room && !room.Full;
            if (joins)
            {
                Leave(character);
                Join(room, character);
            }
            ArenaQueuePacket reply = new ArenaQueuePacket();
            reply.WaitSeconds = joins ? room.Id : 0;
            connection.Send(ArenaQueuePacket.MessageId, reply);
            if (joins)
            {
                SendRoom(room);
            }
        }

        /// <summary>A member other than the owner is ready or not (Mood 1 ready); ArenaBonusPacket echoes it.</summary>
        private void OnReady(Connection connection, ArenaMoodPacket packet)
        {
            PvpRoom room = connection.Character.Room;
            if (room == null || room.Status != EPvpRoomStatus.E_PvpRoomStatus_Room)
            {
                Refuse(connection, EErrorCode.E_ECode_Arena_RoomNotExist);
                return;
            }
            if (packet.Mood == 1)
            {
                room.Ready.Add(connection.Character.Id);
            }
            else
            {
                room.Ready.Remove(connection.Character.Id);
            }
            ArenaBonusPacket reply = new ArenaBonusPacket();
            reply.Bonus = packet.Mood;
            connection.Send(ArenaBonusPacket.MessageId, reply);
            SendRoom(room);
        }

        /// <summary>
        /// The owner begins the match: only the owner may, every other member must be ready, and each
        /// side must hold a player. ArenaRoomStatePacket answers with the room's status.
        /// </summary>
        private void OnBeginMatch(Connection connection, ArenaRoomPacket packet)
        {
            PvpRoom room;
            EErrorCode error = 0;
            if (!mRooms.TryGetValue(packet.RoomId, out room) || connection.Character.Room != room)
            {
                error = EErrorCode.E_ECode_Arena_RoomNotExist;
            }
            else if (room.Status != EPvpRoomStatus.E_PvpRoomStatus_Room)
            {
                error = EErrorCode.E_ECode_Arena_RoomBeginGame;
            }
            else if (room.Owner != connection.Character.Id)
            {
                error = EErrorCode.E_ECode_Arena_NotRoomOwner;
            }
            else if (room.Members.Any(cid => cid != room.Owner && !room.Ready.Contains(cid)))
            {
                error = EErrorCode.E_ECode_Arena_PvpMemberNotReady;
            }
            else if (room.Sides.Any(side => side.Count == 0))
            {
                error = EErrorCode.E_ECode_Arena_TeamSideErr;
            }
            if (error != 0)
            {
                Refuse(connection, error);
                return;
            }
            ArenaRoomStatePacket reply = new ArenaRoomStatePacket();
            reply.State = (ushort)EPvpRoomStatus.E_PvpRoomStatus_BeginGame;
            connection.Send(ArenaRoomStatePacket.MessageId, reply);
            BeginMatch(room);
        }

        /// <summary>A member of a room whose match has begun asks again for its arena server.</summary>
        private void OnEnterMatch(Connection connection, ArenaPausePacket packet)
        {
            PvpRoom room = connection.Character.Room;
            if (room == null || room.Status != EPvpRoomStatus.E_PvpRoomStatus_BeginGame)
            {
                Refuse(connection, EErrorCode.E_ECode_Arena_RoomStatusErr);
                return;
            }
            BeginMatch(room);
        }

        /// <summary>
        /// The player leaves the room (or the quick match's wait): ArenaKickPacket names who left; the
        /// owner's place passes to the next member, an empty room is gone, the others get the room.
        /// A room whose match began is left the same way.
        /// </summary>
        private void OnLeaveRoom(Connection connection, ArenaLeaveRoomPacket packet)
        {
            ArenaKickPacket reply = new ArenaKickPacket();
            reply.Cid = connection.Character.Id;
            connection.Send(ArenaKickPacket.MessageId, reply);
            Leave(connection.Character);
        }

        /// <summary>
        /// The character is out of its room, if any (a player is in one room at a time: one back in
        /// the hall after a match, or after its client was lost, leaves the old one for a new one).
        /// </summary>
        private void Leave(Character character)
        {
            PvpRoom room = character.Room;
            if (room == null)
            {
                return;
            }
            character.Room = null;
            foreach (List<uint> side in room.Sides)
            {
                side.Remove(character.Id);
            }
            room.Ready.Remove(character.Id);
            if (!room.Members.Any())
            {
                mRooms.Remove(room.Id);
                if (room.QuickTimeOut != null)
                {
                    room.QuickTimeOut.Dispose();
                }
                return;
            }
            if (room.Owner == character.Id)
            {
                room.Owner = room.Members.First();
                room.Ready.Remove(room.Owner);
            }
            SendRoom(room);
        }
    }
}
