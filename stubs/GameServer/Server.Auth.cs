// Stand-in for the game's auth server: account login, the zone lists, zone select and release.
using System;
using System.Collections.Generic;
using Gameplay;

namespace GameServer
{
    public sealed partial class Server
    {
        private void RegisterAuth()
        {
            On<LoginPacket>(OnLogin);
            On<ZoneAckPacket>(OnPublicZones);
            On<ZonePubAckPacket>(OnAccountZones);
            On<ZonePriAckPacket>(OnSelectZone);
            On<S2CUnregisteredMessage1>(OnRelease);
        }

        /// <summary>
        /// A new name registers with its password; a known name must bring the same password; a
        /// guest (no name) gets an account of its own. On the game server, the register mode binds
        /// the playing guest's account to the name and password.
        /// </summary>
        private void OnLogin(Connection connection, LoginPacket packet)
        {
            if (connection.Character != null)
            {
                Bind(connection, packet);
                return;
            }
            Account account;
            if (packet.LoginMode == (byte)AccountInfo._LoginType.GuestRegister)
            {
                account = new Account();
                account.Name = "guest" + mWorld.NewId();
                account.Password = string.Empty;
                mWorld.Accounts.Add(account.Name, account);
            }
            else if (!mWorld.Accounts.TryGetValue(packet.Account, out account))
            {
                account = new Account();
                account.Name = packet.Account;
                account.Password = packet.Password;
                mWorld.Accounts.Add(account.Name, account);
            }
            else if (account.Password != packet.Password)
            {
                Refuse(connection, EErrorCode.E_ECode_Login_Password);
                return;
            }
            connection.Account = account;
            connection.Send((ushort)C2S.LOGIN, null);
        }

        private void Bind(Connection connection, LoginPacket packet)
        {
            Account account = null;
            foreach (Account held in mWorld.Accounts.Values)
            {
                if (held.Characters.ContainsValue(connection.Character))
                {
                    account = held;
                }
            }
            if (packet.LoginMode != (byte)AccountInfo._LoginType.NormalRegister || mWorld.Accounts.ContainsKey(packet.Account))
            {
                Refuse(connection, EErrorCode.E_ECode_Login_Type);
                return;
            }
            mWorld.Accounts.Remove(account.Name);
            account.Name = packet.Account;
            account.Password = packet.Password;
            mWorld.Accounts.Add(account.Name, account);
            connection.Send((ushort)C2S.LOGIN, null);
        }

        private void OnPublicZones(Connection connection, ZoneAckPacket packet)
        {
            List<SZoneListPubNode> nodes = new List<SZoneListPubNode>();
            foreach (Zone zone in mWorld.Zones)
            {
                SZoneListPubNode node = new SZoneListPubNode();
                node.mZoneId = zone.Id;
                node.mZoneName = zone.Name;
                node.mZonePubStateAndPush = Pack(b =>
                {
                    SZoneListPubNode probe = new SZoneListPubNode();
                    probe.mZonePubStateAndPush = b;
                    probe.ZoneStateAndPushState();
                    return new[] { probe.mZonePubState == (byte)zone.State, probe.mZonePushState == 0 };
                });
                nodes.Add(node);
            }
            ZonePubListPacket reply = new ZonePubListPacket();
            reply.Count = (ushort)nodes.Count;
            reply.ZoneList = nodes.ToArray();
            connection.Send(ZonePubListPacket.MessageId, reply);
        }

        /// <summary>
        /// The account's state in each zone: where it has a character, which it may also enter busy.
        /// </summary>
        private void OnAccountZones(Connection connection, ZonePubAckPacket packet)
        {
            if (connection.Account == null)
            {
                Refuse(connection, EErrorCode.E_ECode_Login_StateLimit);
                return;
            }
            List<SZoneListPriNode> nodes = new List<SZoneListPriNode>();
            foreach (Zone zone in mWorld.Zones)
            {
                bool hasRole = connection.Account.Characters.ContainsKey(zone.Id);
                SZoneListPriNode node = new SZoneListPriNode();
                node.mZoneId = zone.Id;
                node.mZonePriState = Pack(b =>
                {
                    SZoneListPriNode probe = new SZoneListPriNode();
                    probe.mZonePriState = b;
                    probe.EnterStateAndHasRoleState();
                    return new[] { (probe.mHasRoleState != 0) == hasRole, (probe.mEnterState != 0) == hasRole };
                });
                nodes.Add(node);
            }
            ZonePriListPacket reply = new ZonePriListPacket();
            reply.Count = (short)nodes.Count;
            reply.ZoneList = nodes.ToArray();
            connection.Send(ZonePriListPacket.MessageId, reply);
        }

        /// <summary>
        /// The byte that the client's own unpacking reads back as the wanted fields: the first that
        /// gives all of them, else the first that gives the first (the one the client branches on).
        /// </summary>
        private static byte Pack(Func<byte, bool[]> unpacks)
        {
            int first = -1;
            for (int b = 0; b <= byte.MaxValue; b++)
            {
                bool[] match = unpacks((byte)b);
                if (Array.TrueForAll(match, m => m))
                {
                    return (byte)b;
                }
                if (first < 0 && match[0])
                {
                    first = b;
                }
            }
            return (byte)Math.Max(first, 0);
        }

        /// <summary>
        /// Names the zone's game server; the key it hands out brings the account and zone there.
        /// An invalid zone is closed, and a full one takes only accounts with a character in it.
        /// </summary>
        private void OnSelectZone(Connection connection, ZonePriAckPacket packet)
        {
            Zone zone = mWorld.FindZone(packet.ZoneId);
            if (connection.Account == null)
            {
                Refuse(connection, EErrorCode.E_ECode_Login_StateLimit);
                return;
            }
            if (zone == null || zone.State == AS.EZoneState.EZONE_STATE_INVALID)
            {
                Refuse(connection, EErrorCode.E_ECode_Login_Offline);
                return;
            }
            if (zone.State == AS.EZoneState.EZONE_STATE_FULL && !connection.Account.Characters.ContainsKey(zone.Id))
            {
                Refuse(connection, EErrorCode.E_ECode_Login_Full);
                return;
            }
            Session session = new Session();
            session.Account = connection.Account;
            session.Zone = zone;
            uint key = mWorld.NewId();
            mWorld.Sessions.Add(key, session);
            connection.Send(ServerLoginPacket.MessageId, GameServerLogin(key));
        }

        private ServerLoginPacket GameServerLogin(uint key)
        {
            ServerLoginPacket reply = new ServerLoginPacket();
            reply.Address = Address;
            reply.Port = (ushort)mGamePort;
            reply.Key = key;
            reply.Time = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            return reply;
        }

        /// <summary>
        /// The client leaves the auth server: it is let go.
        /// </summary>
        private void OnRelease(Connection connection, S2CUnregisteredMessage1 packet)
        {
            connection.Send(S2CMessage01.ReleaseConnOpCode, new S2CMessage01());
            connection.Close();
        }
    }
}
