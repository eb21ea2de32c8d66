// Stand-in for the game server's mode screens: the arena (opponents near the character's rank, a
// challenge with the day's chances, the day's reset), the hunting outlands' day resets and the airships
// (sent out, collected when back, searched for a raid, help asked of the friends); the outland
// states, arena rank and records and airships of the player info. Rules from the outland and airship
// tables and the client's protocol constants (ConstData, AppConst, char_vip).
using System;
using System.Collections.Generic;
using System.Linq;
using Gameplay;

namespace GameServer
{
    /// <summary>A count that starts again each day.</summary>
    public sealed class DayCount
    {
        private DateTime mDay;
        private uint mCount;

        public uint Value
        {
            get { return mDay == DateTime.Today ? mCount : 0; }
        }

        public void Add()
        {
            if (mDay != DateTime.Today)
            {
                Clear();
            }
            mCount++;
        }

        public void Clear()
        {
            mDay = DateTime.Today;
            mCount = 0;
        }
    }

    /// <summary>An airship out: its type, when it left, the seconds it needs and who raided it.</summary>
    public sealed class AirShipVoyage
    {
        public EAirShipType Type;
        public DateTime Sent;
        public uint Seconds;
        public List<uint> Robbers = new List<uint>();

        public uint LeftSeconds
        {
            get { return (uint)Math.Max(0, Seconds - (DateTime.UtcNow - Sent).TotalSeconds); }
        }
    }

    public sealed partial class Character
    {
        /// <summary>Entries today by outland (raised where a level starts) and the resets bought for them.</summary>
        public Dictionary<ushort, DayCount> OutlandEnters = new Dictionary<ushort, DayCount>();
        public Dictionary<ushort, DayCount> OutlandResets = new Dictionary<ushort, DayCount>();

        /// <summary>The arena rank (0 until first ranked), the day's challenges and resets, the last challenge and the fights' records.</summary>
        public uint ArenaRank;
        public DayCount ArenaChallenges = new DayCount();
        public DayCount ArenaResets = new DayCount();
        public DateTime ArenaLastChallenge;
        public List<SArenaRecord> ArenaRecords = new List<SArenaRecord>();

        /// <summary>The airship out (null when none), the day's sends and helps asked, and the raids done and suffered.</summary>
        public AirShipVoyage AirShip;
        public DayCount AirShipSends = new DayCount();
        public DayCount AirShipHelps = new DayCount();
        public List<SPlayerInfoAirShipKillInfoNode> RaidAttacks = new List<SPlayerInfoAirShipKillInfoNode>();
        public List<SPlayerInfoAirShipKillInfoNode> RaidDefences = new List<SPlayerInfoAirShipKillInfoNode>();
    }

    public sealed partial class Server
    {
        private void RegisterModes()
        {
            On<ArenaStartPacket>(OnArenaOpponents);
            On<ArenaCountPacket>(OnArenaChallenge);
            On<ArenaBanPacket>(OnArenaReset);
            On<PlayerCounterAckPacket>(OnOutlandReset);
            On<PlayerAirShipStateAckPacket>(OnAirShipSend);
            On<PlayerAirShipKillAckPacket>(OnAirShipCollect);
            On<PlayerDiamondAckPacket>(OnAirShipSearch);
            On<PlayerAirShipAckPacket>(OnAirShipHelp);
            Info(FillModes);
        }

        /// <summary>The first outland row of a map type (and airship type, for a raid), or null.</summary>
        private Dictionary<string, string> OutlandOf(EOutlandType mapType, int airShipType = 0)
        {
            return Table("outland").FirstOrDefault(row => row["MapType"] == ((int)mapType).ToString()
                && (airShipType == 0 || row["AirShipType"] == airShipType.ToString()));
        }

        private static uint Cell(Dictionary<string, string> row, string column)
        {
            return row == null ? 0 : uint.Parse(row[column]);
        }

        /// <summary>The character's arena rank; a character first seen takes the place after the last.</summary>
        private uint ArenaRank(Character character)
        {
            if (character.ArenaRank == 0)
            {
                character.ArenaRank = (uint)mWorld.Characters.Values.Count(c => c.ArenaRank > 0) + 1;
            }
            return character.ArenaRank;
        }

        /// <summary>
        /// The DEFAULT_ARENA_OF_FIGHT_SHOWCOUNT other characters nearest the caller's rank (the higher
        /// first at the same distance); slots no character fills are empty (mCid 0). Then the caller's
        /// rank (ArenaRankPacket, the reply the client waits on).
        /// </summary>
        private void OnArenaOpponents(Connection connection, ArenaStartPacket packet)
        {
            uint rank = ArenaRank(connection.Character);
            List<Character> near = mWorld.Characters.Values.Where(c => c != connection.Character)
                .OrderBy(c => Math.Abs((long)ArenaRank(c) - rank)).ThenBy(c => c.ArenaRank).Take((int)ConstData.DEFAULT_ARENA_OF_FIGHT_SHOWCOUNT).ToList();
            ArenaPlayerListPacket reply = new ArenaPlayerListPacket();
            reply.PlayerInfos = new SArenaPlayerInfoNode[ConstData.DEFAULT_ARENA_OF_FIGHT_SHOWCOUNT];
            for (int i = 0; i < reply.PlayerInfos.Length; i++)
            {
                reply.PlayerInfos[i] = new SArenaPlayerInfoNode();
                if (i < near.Count)
                {
                    reply.PlayerInfos[i].mCid = near[i].Id;
                    reply.PlayerInfos[i].mRankNum = near[i].ArenaRank;
                }
            }
            connection.Send(ArenaPlayerListPacket.MessageId, reply);
            ArenaRankPacket self = new ArenaRankPacket();
            self.Rank = (ushort)rank;
            connection.Send(ArenaRankPacket.MessageId, self);
        }

        /// <summary>
        /// Challenges another character in the arena outland: refused for an unknown opponent, with the
        /// day's chances used (char_vip's arena limit, else AppConst's), while cooling down, or short of
        /// the outland's energy. The join (its outland) is followed by ArenaSlotPacket, the reply the
        /// client waits on: the outland and the day's challenges used.
        /// </summary>
        private void OnArenaChallenge(Connection connection, ArenaCountPacket packet)
        {
            Character character = connection.Character;
            Dictionary<string, string> outland = OutlandOf(EOutlandType.EOutlandType_Arena);
            // No VIP level is kept here: the VIP 0 row's limit applies.
            uint chances = Cell(Row("char_vip", "VIP", 0), "EnterLimit" + (int)WelfareTab.WelfareTabType.ArenaChange);
            if (!mWorld.Characters.ContainsKey(packet.Cid) || packet.Cid == character.Id)
            {
                Refuse(connection, EErrorCode.E_ECode_Arena_PvpPlayerNotExist);
            }
            else if (outland == null)
            {
                Refuse(connection, EErrorCode.E_ECode_Outland_NoExist);
            }
            else if (character.ArenaChallenges.Value >= (chances == 0 ? AppConst.ArenaMaxDailyChllengeTimes : chances))
            {
                Refuse(connection, EErrorCode.E_ECode_OutlandArena_NoTime);
            }
            else if ((DateTime.UtcNow - character.ArenaLastChallenge).TotalSeconds < AppConst.ArenaChallengeColdDownTime)
            {
                Refuse(connection, EErrorCode.E_ECode_Arena_Wait);
            }
            else if (character.Coins[(int)ECoinFamily.E_CoinFamily_Energy] < Cell(outland, "CostEnergy"))
            {
                Refuse(connection, EErrorCode.E_ECode_OutlandArena_Energy);
            }
            else
            {
                character.ArenaChallenges.Add();
                character.ArenaLastChallenge = DateTime.UtcNow;
                character.ArenaOpponent = packet.Cid;
                ArenaJoinPacket reply = new ArenaJoinPacket();
                reply.Cid = packet.Cid;
                reply.outlandId = (int)Cell(outland, "OutlandId");
                connection.Send(ArenaJoinPacket.MessageId, reply);
                ArenaSlotPacket slot = new ArenaSlotPacket();
                slot.RoomId = (uint)reply.outlandId;
                slot.SlotIndex = (ushort)character.ArenaChallenges.Value;
                connection.Send(ArenaSlotPacket.MessageId, slot);
            }
        }

        /// <summary>
        /// Gives the day's challenges back. No table gives a price or a limit for it.
        /// </summary>
        private void OnArenaReset(Connection connection, ArenaBanPacket packet)
        {
            Character character = connection.Character;
            character.ArenaChallenges.Clear();
            character.ArenaResets.Add();
            ArenaVotePacket reply = new ArenaVotePacket();
            reply.Target = character.ArenaChallenges.Value;
            reply.VoteType = (ushort)character.ArenaResets.Value;
            connection.Send(ArenaVotePacket.MessageId, reply);
        }

        /// <summary>
        /// Starts an outland's entries of the day again, DEFAULT_DAYHUNTING_REFRESH times a day; an
        /// outland not of the map type sent is refused.
        /// </summary>
        private void OnOutlandReset(Connection connection, PlayerCounterAckPacket packet)
        {
            Character character = connection.Character;
            Dictionary<string, string> outland = Row("outland", "OutlandId", (uint)packet.Value);
            if (outland == null || Cell(outland, "MapType") != packet.Kind)
            {
                Refuse(connection, EErrorCode.E_ECode_Outland_NoExist);
                return;
            }
            DayCount resets;
            if (!character.OutlandResets.TryGetValue((ushort)packet.Value, out resets))
            {
                resets = new DayCount();
                character.OutlandResets[(ushort)packet.Value] = resets;
            }
            if (resets.Value >= ConstData.DEFAULT_DAYHUNTING_REFRESH)
            {
                Refuse(connection, EErrorCode.E_ECode_OutlandRepa_DayMax);
                return;
            }
            resets.Add();
            DayCount enters;
            if (character.OutlandEnters.TryGetValue((ushort)packet.Value, out enters))
            {
                enters.Clear();
            }
            PlayerHuntingPacket reply = new PlayerHuntingPacket();
            reply.Level = (ushort)packet.Value;
            connection.Send(PlayerHuntingPacket.MessageId, reply);
        }

        /// <summary>
        /// Sends out an airship the chosen way (0 free, 1 coins, 2 money): the day's n-th send of a
        /// way takes the n-th airship_template type of its family (Free01.., Coin01.., Money01..). The
        /// voyage lasts DEFAULT_TIME_OF_AIRSHIPFINISHLOCK (no table gives a ship's time). Refused while
        /// a ship is out, for a way with no template types, and past the family's types for the day.
        /// </summary>
        private void OnAirShipSend(Connection connection, PlayerAirShipStateAckPacket packet)
        {
            Character character = connection.Character;
            if (character.AirShip != null)
            {
                Refuse(connection, EErrorCode.E_ECode_AirShipOpen_Already);
                return;
            }
            if (packet.Kind > 2)
            {
                Refuse(connection, EErrorCode.E_ECode_AirShip_NoShip);
                return;
            }
            EAirShipType first = packet.Kind == 0 ? EAirShipType.E_AirShipType_Free01 : packet.Kind == 1 ? EAirShipType.E_AirShipType_Coin01 : EAirShipType.E_AirShipType_Money01;
            List<int> types = Table("airship_template").Select(row => int.Parse(row["Type"]))
                .Where(type => type >= (int)first && type < (int)first + 4).OrderBy(type => type).ToList();
            if (types.Count == 0)
            {
                Refuse(connection, EErrorCode.E_ECode_AirShip_NoShip);
                return;
            }
            if (character.AirShipSends.Value >= types.Count)
            {
                Refuse(connection, EErrorCode.E_ECode_AirShipOpen_MaxCount);
                return;
            }
            AirShipVoyage ship = new AirShipVoyage();
            ship.Type = (EAirShipType)types[(int)character.AirShipSends.Value];
            ship.Sent = DateTime.UtcNow;
            ship.Seconds = ConstData.DEFAULT_TIME_OF_AIRSHIPFINISHLOCK;
            character.AirShip = ship;
            character.AirShipSends.Add();
            PlayerLinkPacket reply = new PlayerLinkPacket();
            reply.Flags = (ushort)ship.Type;
            reply.Time = ship.Seconds;
            connection.Send(PlayerLinkPacket.MessageId, reply);
        }

        /// <summary>
        /// The coins a ship brings home: the GetCoin of the raid outland of its type.
        /// </summary>
        private uint AirShipReward(AirShipVoyage ship)
        {
            return Cell(OutlandOf(EOutlandType.EOutlandType_Rob, (int)ship.Type), "GetCoin");
        }

        /// <summary>
        /// Takes a finished ship's coins; refused with no ship out or one still on its way.
        /// </summary>
        private void OnAirShipCollect(Connection connection, PlayerAirShipKillAckPacket packet)
        {
            Character character = connection.Character;
            if (character.AirShip == null)
            {
                Refuse(connection, EErrorCode.E_ECode_AirShip_NoShip);
                return;
            }
            if (character.AirShip.LeftSeconds > 0)
            {
                Refuse(connection, EErrorCode.E_ECode_AirShipCoin_NoFinish);
                return;
            }
            uint reward = AirShipReward(character.AirShip);
            character.AirShip = null;
            character.Coins[(int)ECoinFamily.E_CoinFamily_Coin] += reward;
            PlayerAirShipStatePacket reply = new PlayerAirShipStatePacket();
            reply.Count = (ushort)reward;
            connection.Send(PlayerAirShipStatePacket.MessageId, reply);
            PlayerCoinPacket coins = new PlayerCoinPacket();
            coins.Kind = (ushort)ECoinFamily.E_CoinFamily_Coin;
            coins.Amount = character.Coins[(int)ECoinFamily.E_CoinFamily_Coin];
            connection.Send(PlayerCoinPacket.MessageId, coins);
        }

        /// <summary>
        /// Finds a ship to raid: with Amount 0 another character's ship on its way that this character
        /// has not raided and fewer than MAX_COUNT_OF_AIRSHIPBEATTACK raided; with a defence record's
        /// index the ship of the character who raided this one (revenge).
        /// </summary>
        private void OnAirShipSearch(Connection connection, PlayerDiamondAckPacket packet)
        {
            Character character = connection.Character;
            Character owner;
            if (packet.Amount == 0)
            {
                owner = mWorld.Characters.Values.FirstOrDefault(c => c != character && c.AirShip != null && c.AirShip.LeftSeconds > 0
                    && !c.AirShip.Robbers.Contains(character.Id) && c.AirShip.Robbers.Count < ConstData.MAX_COUNT_OF_AIRSHIPBEATTACK);
                if (owner == null)
                {
                    Refuse(connection, EErrorCode.E_ECode_AirShip_NoShip);
                    return;
                }
            }
            else
            {
                int record = character.RaidDefences.FindIndex(node => node.mIndex == packet.Amount);
                if (record < 0)
                {
                    Refuse(connection, EErrorCode.E_ECode_AirShipRevenge_NoOpen);
                    return;
                }
                if (character.RaidDefences[record].mRevengeType != (byte)ERevengeType.E_RevengeType_Null)
                {
                    Refuse(connection, EErrorCode.E_ECode_AirShipRevenge_Already);
                    return;
                }
                mWorld.Characters.TryGetValue(character.RaidDefences[record].mWithCid, out owner);
                if (owner == null || owner.AirShip == null)
                {
                    Refuse(connection, EErrorCode.E_ECode_AirShipRevenge_Attack);
                    return;
                }
                if (owner.AirShip.LeftSeconds == 0)
                {
                    Refuse(connection, EErrorCode.E_ECode_AirShipRevenge_Finish);
                    return;
                }
            }
            character.RaidTarget = owner.Id;
            Dictionary<string, string> raid = OutlandOf(EOutlandType.EOutlandType_Rob, (int)owner.AirShip.Type);
            PlayerAirShipPacket reply = new PlayerAirShipPacket();
            reply.AirShipInfo = new SAirShipInfo();
            reply.AirShipInfo.mCid = owner.Id;
            reply.AirShipInfo.mPowerEx = Cell(raid, "Power");
            reply.AirShipInfo.mLeftTime = (ushort)owner.AirShip.LeftSeconds;
            reply.AirShipInfo.mAirType = (byte)owner.AirShip.Type;
            reply.AirShipInfo.mAwardCount = AirShipReward(owner.AirShip);
            connection.Send(PlayerAirShipPacket.MessageId, reply);
        }

        /// <summary>
        /// Asks help for the ship out, MAX_COUNT_OF_AIRSHIPHELP times a day: the ask joins each
        /// friend's help requests (once while the friend has not agreed to it), sent to the friend
        /// playing now.
        /// </summary>
        private void OnAirShipHelp(Connection connection, PlayerAirShipAckPacket packet)
        {
            Character character = connection.Character;
            if (character.AirShip == null || character.AirShip.LeftSeconds == 0)
            {
                Refuse(connection, EErrorCode.E_ECode_AirShip_NoOpen);
                return;
            }
            if (character.AirShipHelps.Value >= ConstData.MAX_COUNT_OF_AIRSHIPHELP)
            {
                Refuse(connection, EErrorCode.E_ECode_AirShipFind_DayMax);
                return;
            }
            character.AirShipHelps.Add();
            foreach (Character friend in Find(character.Friends.Keys.ToList()))
            {
                if (!friend.HelpRequests.Any(request => request.mCid == character.Id))
                {
                    friend.HelpRequests.Add(new SPlayerInfoAirShipHelpNode { mAirType = (byte)character.AirShip.Type, mCid = character.Id });
                    SendPlayerInfo(friend, EPlayerInfoTag.E_PlayerInfoTag_Limit);
                }
            }
            PlayerAirShipHelpPacket reply = new PlayerAirShipHelpPacket();
            reply.Count = (ushort)character.AirShipHelps.Value;
            connection.Send(PlayerAirShipHelpPacket.MessageId, reply);
        }

        private void FillModes(Character character, PlayerFullInfoPacket info)
        {
            info.MapStateInfo = info.MapStateInfo ?? new SPlayerInfoMapState();
            List<SPlayerInfoOutStateNode> states = new List<SPlayerInfoOutStateNode>(info.MapStateInfo.mList ?? new SPlayerInfoOutStateNode[0]);
            foreach (KeyValuePair<ushort, DayCount> enters in character.OutlandEnters)
            {
                int at = states.FindIndex(node => node.mOutlandId == enters.Key);
                SPlayerInfoOutStateNode state = at < 0 ? new SPlayerInfoOutStateNode() : states[at];
                state.mOutlandId = enters.Key;
                state.mDayEnterCount = (byte)enters.Value.Value;
                if (at < 0)
                {
                    states.Add(state);
                }
                else
                {
                    states[at] = state;
                }
            }
            info.MapStateInfo.mList = states.ToArray();
            info.MapStateInfo.mCount = (ushort)states.Count;
            info.ArenaPlayerInfo.mSelf = new SArenaPlayerInfoNode();
            info.ArenaPlayerInfo.mSelf.mCid = character.Id;
            info.ArenaPlayerInfo.mSelf.mRankNum = ArenaRank(character);
            info.ArenaRecordSet = new SArenaRecordSet();
            info.ArenaRecordSet.mList = character.ArenaRecords.ToArray();
            info.ArenaRecordSet.mCount = (ushort)character.ArenaRecords.Count;
            info.AirShipInfo = new SPlayerInfoAirShip();
            info.AirShipInfo.mList = new SPlayerInfoAirShipNode[character.AirShip == null ? 0 : 1];
            if (character.AirShip != null)
            {
                info.AirShipInfo.mList[0].mAirType = (byte)character.AirShip.Type;
                info.AirShipInfo.mList[0].mLeftTime = (ushort)character.AirShip.LeftSeconds;
            }
            info.AirShipInfo.mCount = (byte)info.AirShipInfo.mList.Length;
            info.AirShipKillInfo = new SPlayerInfoAirShipKillInfo();
            info.AirShipKillInfo.mInfo = character.RaidAttacks.Concat(character.RaidDefences).ToArray();
            info.AirShipKillInfo.mAttackCount = (byte)character.RaidAttacks.Count;
            info.AirShipKillInfo.mBeAttackCount = (byte)character.RaidDefences.Count;
        }
    }
}
