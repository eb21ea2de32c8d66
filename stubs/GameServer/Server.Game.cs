// Stand-in for a zone's game server: entering with a character (made on the way for a new
// account), the server time, the player info, the ping and the other players' lists.
using System;
using System.Collections.Generic;
using System.Linq;
using Gameplay;

namespace GameServer
{
    public sealed partial class Server
    {
        private void RegisterGame()
        {
            On<CharSelectAckPacket>(OnCharacterWanted);
            On<PlayerEnterAckPacket>(OnEnter);
            On<ServerLoginAckPacket>(OnServerTime);
            On<PlayerItemPacket>(OnPlayerInfo);
            On<S2CUnregisteredMessage2>((connection, packet) => connection.Send((ushort)C2S.PING, null));
            On<PlayerIdListAckPacket>(OnSimpleList);
            On<PlayerIdListPacket>(OnFullList);
        }

        /// <summary>
        /// Asks for a new character, offering the first character template.
        /// </summary>
        private void OnCharacterWanted(Connection connection, CharSelectAckPacket packet)
        {
            CharCreatePacket reply = new CharCreatePacket();
            reply.Job = mWorld.StartJob;
            connection.Send(CharCreatePacket.MessageId, reply);
        }

        /// <summary>
        /// Enters the account's character in the zone the key was handed out for. Without one, a
        /// name makes it (a name in use is refused) and no name asks for one.
        /// </summary>
        private void OnEnter(Connection connection, PlayerEnterAckPacket packet)
        {
            Session session;
            if (!mWorld.Sessions.TryGetValue(packet.PlayerId, out session))
            {
                Refuse(connection, EErrorCode.E_ECode_Login_HashErr);
                return;
            }
            Character character;
            if (!session.Account.Characters.TryGetValue(session.Zone.Id, out character))
            {
                if (string.IsNullOrEmpty(packet.PlayerName))
                {
                    OnCharacterWanted(connection, null);
                    return;
                }
                if (mWorld.NameInUse(packet.PlayerName))
                {
                    Refuse(connection, EErrorCode.E_ECode_CreateChar_HaveSameOne);
                    return;
                }
                character = mWorld.CreateCharacter(session.Account, session.Zone, packet.PlayerName);
                // A new character starts with full energy: the cap ConstData.MAX_COUNT_OF_ENERGY (no table gives a start or a level's maximum).
                character.Coins[(int)ECoinFamily.E_CoinFamily_Energy] = ConstData.MAX_COUNT_OF_ENERGY;
            }
            connection.Character = character;
            ServerLoginPacket reply = GameServerLogin(character.Id);
            connection.Send(ServerLoginPacket.MessageId, reply);
        }

        private void OnServerTime(Connection connection, ServerLoginAckPacket packet)
        {
            ServerTimePacket reply = new ServerTimePacket();
            reply.Ticks = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            connection.Send(ServerTimePacket.MessageId, reply);
        }

        /// <summary>What each area fills in the player info, in the order the areas registered.</summary>
        private readonly List<Action<Character, PlayerFullInfoPacket>> mInfoSections = new List<Action<Character, PlayerFullInfoPacket>>();

        /// <summary>Fills the area's sections of the player info from the character.</summary>
        private void Info(Action<Character, PlayerFullInfoPacket> fill)
        {
            mInfoSections.Add(fill);
        }

        private void OnPlayerInfo(Connection connection, PlayerItemPacket packet)
        {
            if (connection.Character == null)
            {
                Refuse(connection, EErrorCode.E_ECode_NullPlayer);
                return;
            }
            SendPlayerInfo(connection, packet.Count);
        }

        /// <summary>
        /// The character's info in the sections the client reads, then its level and experience;
        /// sent again after a request changes them.
        /// </summary>
        private void SendPlayerInfo(Connection connection, byte count = (byte)EPlayerInfoTag.E_PlayerInfoTag_Limit)
        {
            Character character = connection.Character;
            PlayerFullInfoPacket reply = new PlayerFullInfoPacket();
            reply.Count = count;
            reply.BaseInfo = new SPlayerInfoBase();
            reply.BaseInfo.mCname = character.Name;
            for (int i = 0; i < character.Coins.Length && i < reply.BaseInfo.mCoin.Length; i++)
            {
                reply.BaseInfo.mCoin[i] = character.Coins[i];
            }
            reply.CoinInfo = new SPlayerInfoCoin();
            reply.CoinInfo.mTag = (byte)ECoinFamily.E_CoinFamily_Exp;
            reply.CoinInfo.mValue = character.Coins[(int)ECoinFamily.E_CoinFamily_Exp];
            foreach (Action<Character, PlayerFullInfoPacket> fill in mInfoSections)
            {
                fill(character, reply);
            }
            connection.Send(PlayerFullInfoPacket.MessageId, reply);
            PlayerExpPacket level = new PlayerExpPacket();
            level.Level = character.Level;
            level.Exp = character.Coins[(int)ECoinFamily.E_CoinFamily_Exp];
            connection.Send(PlayerExpPacket.MessageId, level);
        }

        private List<Character> Find(List<uint> ids)
        {
            List<Character> found = new List<Character>();
            foreach (uint id in ids)
            {
                Character character;
                if (mWorld.Characters.TryGetValue(id, out character))
                {
                    found.Add(character);
                }
            }
            return found;
        }

        private void OnSimpleList(Connection connection, PlayerIdListAckPacket packet)
        {
            List<SPlayerInfoSimpleInfo> nodes = new List<SPlayerInfoSimpleInfo>();
            foreach (Character character in Find(packet.IdList))
            {
                SPlayerInfoSimpleInfo node = new SPlayerInfoSimpleInfo();
                node.Cid = character.Id;
                node.mCName = character.Name;
                node.mCLevel = (byte)character.Level;
                // Attack and defence as the client computes them (CharacterDataHub.GetAttack, GetDefense):
                // the worn weapons' and the worn helmet's and armour's combat power, as the rankings count it.
                node.mAttack = (uint)character.Equips.Where(e => e.mEquipPos == (byte)EEquipPos.EEP_WEAPON || e.mEquipPos == (byte)EEquipPos.EEP_DEPUTY_WEAPON).Sum(e => CombatPower(e));
                node.mDefen = (uint)character.Equips.Where(e => e.mEquipPos == (byte)EEquipPos.EEquipPos_Cap || e.mEquipPos == (byte)EEquipPos.EEquipPos_Shape).Sum(e => CombatPower(e));
                // The main weapon, which the client takes from the short info too.
                node.mWMainUlid = character.Equips.Where(e => e.mEquipPos == (byte)EEquipPos.EEP_WEAPON).Select(e => e.mULid).FirstOrDefault();
                nodes.Add(node);
            }
            PlayerSimpleListPacket reply = new PlayerSimpleListPacket();
            reply.Count = (ushort)nodes.Count;
            reply.SimpleInfoList = nodes.ToArray();
            connection.Send(PlayerSimpleListPacket.MessageId, reply);
        }

        private void OnFullList(Connection connection, PlayerIdListPacket packet)
        {
            List<SPlayerInfoFullInfo> nodes = new List<SPlayerInfoFullInfo>();
            foreach (Character character in Find(packet.IdList))
            {
                SPlayerInfoFullInfo node = new SPlayerInfoFullInfo();
                node.Cid = character.Id;
                node.mMoodMsg = character.MoodMsg;
                node.mNoendScore = character.NoEndScore;
                node.mWMainUlid = character.Equips.Where(e => e.mEquipPos == (byte)EEquipPos.EEP_WEAPON).Select(e => e.mULid).FirstOrDefault();
                nodes.Add(node);
            }
            PlayerFullListPacket reply = new PlayerFullListPacket();
            reply.Count = (ushort)nodes.Count;
            reply.FullInfoList = nodes.ToArray();
            connection.Send(PlayerFullListPacket.MessageId, reply);
        }
    }
}
