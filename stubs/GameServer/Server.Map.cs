// Stand-in for the game server's campaign map: the main and elite map (and endless, weekly, raid and arena) outlands' states in the player
// info (unlocked by the outland table's Unlock columns), the chapters' star boxes (OutlandStarBox,
// their items from ItemPack), the reset of an outland's entries of the day and the sweep of an
// outland won with all its stars (its CostEnergy, EnterLimit, GetExp and GetCoin). The entries of the
// day and the resets are the ones Server.Modes.cs keeps.
using System.Collections.Generic;
using System.Linq;
using Gameplay;

namespace GameServer
{
    public sealed partial class Character
    {
        /// <summary>The star bits won by outland (bit i star i; raised where a level ends).</summary>
        public Dictionary<ushort, byte> OutlandStars = new Dictionary<ushort, byte>();

        /// <summary>The star boxes taken, bit bitIndex of the star box table.</summary>
        public uint StarBoxesTaken;
    }

    public sealed partial class Server
    {
        private void RegisterMap()
        {
            On<PlayerMapStateAckPacket>(OnStarBox);
            On<PlayerRecordCountAckPacket>(OnMapReset);
            On<PlayerRecordListAckPacket>(OnSweep);
            On<PlayerScoreAckPacket>(OnSweepReport);
            Info(FillMap);
        }

        private static byte StarsOf(Character character, uint outlandId)
        {
            byte bits;
            character.OutlandStars.TryGetValue((ushort)outlandId, out bits);
            return bits;
        }

        private static int StarCount(byte bits)
        {
            int stars = 0;
            for (; bits != 0; bits >>= 1)
            {
                stars += bits & 1;
            }
            return stars;
        }

        private static uint EnteredToday(Character character, uint outlandId)
        {
            DayCount enters;
            return character.OutlandEnters.TryGetValue((ushort)outlandId, out enters) ? enters.Value : 0;
        }

        /// <summary>
        /// A main or elite map, endless, weekly, raid or arena outland is open at its UnlockByLevel, once the outland UnlockByBeforeId
        /// names has a star (none named for a map's first) and its map type's stars reach UnlockByStar;
        /// one bought open (UnlockByMoney) is not open by itself. Won or entered outlands stay open.
        /// </summary>
        private bool IsOutlandOpen(Character character, Dictionary<string, string> row)
        {
            uint id = Number(row, "OutlandId");
            if (StarsOf(character, id) != 0 || EnteredToday(character, id) != 0)
            {
                return true;
            }
            uint mapType = Number(row, "MapType");
            int typeStars = Table("outland").Where(other => Number(other, "MapType") == mapType)
                .Sum(other => StarCount(StarsOf(character, Number(other, "OutlandId"))));
            return mapType >= (uint)EOutlandType.MainMap && mapType <= (uint)EOutlandType.EOutlandType_Arena
                && Number(row, "UnlockByLevel") <= character.Level
                && (Number(row, "UnlockByBeforeId") == 0 || StarsOf(character, Number(row, "UnlockByBeforeId")) != 0)
                && typeStars >= Number(row, "UnlockByStar") && Number(row, "UnlockByMoney") == 0;
        }

        /// <summary>
        /// Lists the open map outlands with their stars, entries today and resets bought today (the
        /// time of the last entry is not kept); adds to the states Server.Modes.cs listed.
        /// </summary>
        private void FillMap(Character character, PlayerFullInfoPacket info)
        {
            List<SPlayerInfoOutStateNode> states = new List<SPlayerInfoOutStateNode>(info.MapStateInfo.mList);
            foreach (Dictionary<string, string> row in Table("outland").Where(row => IsOutlandOpen(character, row)))
            {
                ushort id = (ushort)Number(row, "OutlandId");
                states.RemoveAll(node => node.mOutlandId == id);
                SPlayerInfoOutStateNode state = new SPlayerInfoOutStateNode();
                state.mOutlandId = id;
                state.mStar = StarsOf(character, id);
                state.mDayEnterCount = (byte)EnteredToday(character, id);
                DayCount resets;
                state.mBuyDay = (byte)(character.OutlandResets.TryGetValue(id, out resets) ? resets.Value : 0);
                states.Add(state);
            }
            info.MapStateInfo.mList = states.ToArray();
            info.MapStateInfo.mCount = (ushort)states.Count;
        }

        /// <summary>
        /// Opens a star box (State its Index): refused for an unknown or taken box and when the stars
        /// won in the outlands of its Type and Group are short of its StarNum. Answers the taken box
        /// bits (MapId the box) and the items of its ItemPack row (GroupId the BoxId), then the info.
        /// </summary>
        private void OnStarBox(Connection connection, PlayerMapStateAckPacket packet)
        {
            Character character = connection.Character;
            Dictionary<string, string> box = Row("OutlandStarBox", "Index", packet.State);
            if (box == null)
            {
                Refuse(connection, EErrorCode.E_ECode_BoxGain_NotExist);
                return;
            }
            uint bit = 1u << (int)Number(box, "bitIndex");
            int stars = Table("outland").Where(row => Number(row, "MapType") == Number(box, "Type") && Number(row, "Group") == Number(box, "Group"))
                .Sum(row => StarCount(StarsOf(character, Number(row, "OutlandId"))));
            if ((character.StarBoxesTaken & bit) != 0 || stars < Number(box, "StarNum"))
            {
                Refuse(connection, EErrorCode.E_ECode_BoxOpen_NotExist);
                return;
            }
            character.StarBoxesTaken |= bit;
            Dictionary<string, string> pack = Row("ItemPack", "id", Number(box, "BoxId"));
            List<SPlayerUlidNode> items = new List<SPlayerUlidNode>();
            for (int slot = 1; slot <= 12; slot++)
            {
                if (Number(pack, "ItemULid" + slot) != 0)
                {
                    SPlayerUlidNode item = new SPlayerUlidNode();
                    item.mUlid = Number(pack, "ItemULid" + slot);
                    item.mCount = (ushort)Number(pack, "Count" + slot);
                    GiveItem(character, item.mUlid, item.mCount);
                    items.Add(item);
                }
            }
            PlayerMapStatePacket state = new PlayerMapStatePacket();
            state.State = (byte)character.StarBoxesTaken;
            state.MapId = packet.State;
            connection.Send(PlayerMapStatePacket.MessageId, state);
            PlayerEquipGroupPacket reply = new PlayerEquipGroupPacket();
            reply.GroupId = Number(box, "BoxId");
            reply.UlidList = items.ToArray();
            reply.Count = (ushort)items.Count;
            connection.Send(PlayerEquipGroupPacket.MessageId, reply);
            SendPlayerInfo(connection);
        }

        /// <summary>
        /// Gives an outland's entries of the day back once they are used up (Count the outland);
        /// refused before. No table gives a price for it: it is free.
        /// </summary>
        private void OnMapReset(Connection connection, PlayerRecordCountAckPacket packet)
        {
            Character character = connection.Character;
            Dictionary<string, string> outland = Row("outland", "OutlandId", packet.Count);
            if (outland == null)
            {
                Refuse(connection, EErrorCode.E_ECode_Outland_NoExist);
                return;
            }
            if (EnteredToday(character, packet.Count) < Number(outland, "EnterLimit"))
            {
                Refuse(connection, EErrorCode.E_ECode_Outland_SysLimit);
                return;
            }
            DayCount enters;
            if (character.OutlandEnters.TryGetValue(packet.Count, out enters))
            {
                enters.Clear();
            }
            DayCount resets;
            if (!character.OutlandResets.TryGetValue(packet.Count, out resets))
            {
                resets = new DayCount();
                character.OutlandResets[packet.Count] = resets;
            }
            resets.Add();
            PlayerRecordFlagPacket reply = new PlayerRecordFlagPacket();
            reply.Flags = packet.Count;
            reply.Count = (ushort)EnteredToday(character, packet.Count);
            connection.Send(PlayerRecordFlagPacket.MessageId, reply);
        }

        /// <summary>
        /// Sweeps an outland Kind times (Flags the outland): refused short of its stars (one an
        /// AchieveIds entry), past its EnterLimit less the entries today, short of CostEnergy a time,
        /// and more than once without VIP. Takes the energy, adds the entries and gives GetExp and
        /// GetCoin a time (the table gives no chance or count for DropItems: no items).
        /// </summary>
        private void OnSweep(Connection connection, PlayerRecordListAckPacket packet)
        {
            Character character = connection.Character;
            Dictionary<string, string> outland = Row("outland", "OutlandId", packet.Flags);
            uint times = packet.Kind;
            if (outland == null || times == 0)
            {
                Refuse(connection, EErrorCode.E_ECode_Outland_NoExist);
            }
            else if (StarCount(StarsOf(character, packet.Flags)) < outland["AchieveIds"].Split(';').Length)
            {
                Refuse(connection, EErrorCode.E_ECode_OutlandOpen_Locked);
            }
            else if (EnteredToday(character, packet.Flags) + times > Number(outland, "EnterLimit"))
            {
                Refuse(connection, EErrorCode.E_ECode_Outland_MainNoTime);
            }
            else if (character.Coins[(int)ECoinFamily.E_CoinFamily_Energy] < Number(outland, "CostEnergy") * times)
            {
                Refuse(connection, EErrorCode.E_ECode_OutlandArena_Energy);
            }
            else if (times > 1 && character.VipLevel == 0)
            {
                Refuse(connection, EErrorCode.E_ECode_Outland_SysLimit);
            }
            else
            {
                character.Coins[(int)ECoinFamily.E_CoinFamily_Energy] -= Number(outland, "CostEnergy") * times;
                GiveExp(character, Number(outland, "GetExp") * times);
                character.Coins[(int)ECoinFamily.E_CoinFamily_Coin] += Number(outland, "GetCoin") * times;
                DayCount enters;
                if (!character.OutlandEnters.TryGetValue(packet.Flags, out enters))
                {
                    enters = new DayCount();
                    character.OutlandEnters[packet.Flags] = enters;
                }
                for (uint i = 0; i < times; i++)
                {
                    enters.Add();
                }
                PlayerRecordPagePacket reply = new PlayerRecordPagePacket();
                reply.Flags = packet.Flags;
                reply.Count = (ushort)times;
                reply.Score = Number(outland, "GetExp") * times;
                reply.UlidList = new List<SPlayerUlidNode>();
                connection.Send(PlayerRecordPagePacket.MessageId, reply);
            }
        }

        /// <summary>
        /// The report a sweep's result window asks for (Value the outland): the outland and its
        /// entries today.
        /// </summary>
        private void OnSweepReport(Connection connection, PlayerScoreAckPacket packet)
        {
            PlayerRecordPacket reply = new PlayerRecordPacket();
            reply.Value = packet.Value;
            reply.Kind = (ushort)EnteredToday(connection.Character, packet.Value);
            connection.Send(PlayerRecordPacket.MessageId, reply);
        }
    }
}
