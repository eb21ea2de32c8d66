// Stand-in for the game server's level runs: the start report (the outland's CostEnergy and an
// entry of the day), the exit report and the record a level's settlement sends (the stars its
// achievements report, GetExp and GetCoin), the items used in it, its counter events (tasks and
// achievements), the endless result (best score), the arena fight against the other character
// challenged, and the raid on the ship searched.
using System;
using System.Collections.Generic;
using GameBase;
using Gameplay;

namespace GameServer
{
    public sealed partial class Character
    {
        /// <summary>The outland of the level begun and not yet settled (0 none), and how it ended.</summary>
        public uint LevelOutland;
        public OutlandExitType LevelExit;

        /// <summary>The other character challenged in the arena, and the owner of the ship searched for a raid.</summary>
        public uint ArenaOpponent;
        public uint RaidTarget;
    }

    public sealed partial class Server
    {
        /// <summary>The last raid record's index (the records of both sides share it).</summary>
        private ulong mRaidRecords;

        private void RegisterLevel()
        {
            On<PlayerPointAckPacket>(OnLevelStart);
            On<PlayerFeedBackAckPacket>(OnLevelExit);
            On<PlayerRecordAckPacket>(OnLevelRecord);
            On<PlayerQuestAckPacket>(OnEndlessResult);
            On<PlayerMapAckPacket>((connection, packet) => CountEvent(connection.Character, (EEventId)packet.MapId, packet.Time));
            On<PlayerUpdatePacket>(OnPlayerUpdate);
        }

        /// <summary>
        /// A level begins (Value the outland): refused for an unknown outland, with its EnterLimit
        /// used today, or short of its CostEnergy; else the energy is taken and an entry counted.
        /// Answers the outland and its entries today.
        /// </summary>
        private void OnLevelStart(Connection connection, PlayerPointAckPacket packet)
        {
            Character character = connection.Character;
            Dictionary<string, string> outland = Row("outland", "OutlandId", (uint)packet.Value);
            if (outland == null)
            {
                Refuse(connection, EErrorCode.E_ECode_Outland_NoExist);
                return;
            }
            if (EnteredToday(character, (uint)packet.Value) >= Number(outland, "EnterLimit"))
            {
                Refuse(connection, EErrorCode.E_ECode_Outland_MainNoTime);
                return;
            }
            if (character.Coins[(int)ECoinFamily.E_CoinFamily_Energy] < Number(outland, "CostEnergy"))
            {
                Refuse(connection, EErrorCode.E_ECode_OutlandArena_Energy);
                return;
            }
            character.Coins[(int)ECoinFamily.E_CoinFamily_Energy] -= Number(outland, "CostEnergy");
            DayCount enters;
            if (!character.OutlandEnters.TryGetValue((ushort)packet.Value, out enters))
            {
                enters = new DayCount();
                character.OutlandEnters[(ushort)packet.Value] = enters;
            }
            enters.Add();
            character.LevelOutland = (uint)packet.Value;
            character.LevelExit = OutlandExitType.Invalid;
            PlayerTokenPacket reply = new PlayerTokenPacket();
            reply.Value = packet.Value;
            reply.Kind = (ushort)enters.Value;
            connection.Send(PlayerTokenPacket.MessageId, reply);
        }

        /// <summary>
        /// How the level begun ended (Time the outland, Result the OutlandExitType); refused for
        /// another outland. Main, elite and endless levels are settled on the record that follows;
        /// an arena fight, a raid and the other levels here: a win gives GetExp and GetCoin, then
        /// the info goes again.
        /// </summary>
        private void OnLevelExit(Connection connection, PlayerFeedBackAckPacket packet)
        {
            Character character = connection.Character;
            if (character.LevelOutland == 0 || character.LevelOutland != packet.Time)
            {
                Refuse(connection, EErrorCode.E_ECode_Outland_NoExist);
                return;
            }
            character.LevelExit = (OutlandExitType)packet.Result;
            PlayerActivityPacket reply = new PlayerActivityPacket();
            reply.Time = packet.Time;
            reply.ActivityId = packet.Result;
            connection.Send(PlayerActivityPacket.MessageId, reply);
            Dictionary<string, string> outland = Row("outland", "OutlandId", packet.Time);
            EOutlandType type = (EOutlandType)Number(outland, "MapType");
            if (type == EOutlandType.EOutlandType_Normal || type == EOutlandType.EOutlandType_Elite || type == EOutlandType.EOutlandType_Endless)
            {
                return;
            }
            bool won = character.LevelExit == OutlandExitType.OET_Success;
            if (type == EOutlandType.EOutlandType_Arena)
            {
                SettleArena(character, won);
            }
            else if (type == EOutlandType.EOutlandType_Rob)
            {
                SettleRaid(character, outland, won);
            }
            if (won)
            {
                GiveLevelRewards(character, outland);
            }
            character.LevelOutland = 0;
            SendPlayerInfo(connection);
        }

        /// <summary>
        /// Experience and coins of a won level: its outland's GetExp (GiveExp) and GetCoin.
        /// </summary>
        private void GiveLevelRewards(Character character, Dictionary<string, string> outland)
        {
            GiveExp(character, Number(outland, "GetExp"));
            character.Coins[(int)ECoinFamily.E_CoinFamily_Coin] += Number(outland, "GetCoin");
        }

        /// <summary>
        /// The settlement's record of the level begun (Kind: bit 0 finished, bit i+1 star i
        /// achieved; for an endless run the rounds). A won main or elite level keeps the stars
        /// reported (as many as the outland's AchieveIds) and gives GetExp and GetCoin; the table
        /// gives no chance or count for drops, so no items. Answers the outland (Flags), the exit
        /// (Kind), its star bits now (Time), the experience (Score) and coins (Value) given and its
        /// entries today (Count), then the info.
        /// </summary>
        private void OnLevelRecord(Connection connection, PlayerRecordAckPacket packet)
        {
            Character character = connection.Character;
            PlayerRecordListPacket reply = new PlayerRecordListPacket();
            reply.UlidList = new List<SPlayerUlidNode>();
            Dictionary<string, string> outland = Row("outland", "OutlandId", character.LevelOutland);
            if (outland == null)
            {
                connection.Send(PlayerRecordListPacket.MessageId, reply);
                return;
            }
            EOutlandType type = (EOutlandType)Number(outland, "MapType");
            if (character.LevelExit == OutlandExitType.OET_Success && type != EOutlandType.EOutlandType_Endless)
            {
                int stars = outland["AchieveIds"].Split(';').Length;
                character.OutlandStars[(ushort)character.LevelOutland] = (byte)(StarsOf(character, character.LevelOutland) | (packet.Kind >> 1) & ((1 << stars) - 1));
                GiveLevelRewards(character, outland);
                reply.Score = Number(outland, "GetExp");
                reply.Value = Number(outland, "GetCoin");
            }
            reply.Flags = (ushort)character.LevelOutland;
            reply.Kind = (byte)character.LevelExit;
            reply.Time = StarsOf(character, character.LevelOutland);
            reply.Count = (byte)EnteredToday(character, character.LevelOutland);
            character.LevelOutland = 0;
            connection.Send(PlayerRecordListPacket.MessageId, reply);
            SendPlayerInfo(connection);
        }

        /// <summary>
        /// An endless run's result (QuestId the rounds, Progress the score): the best score (the
        /// endless ranks' value) rises to it and the run gives its outland's GetExp and GetCoin.
        /// Answers the rounds (Count), the score (Progress) and the best score (Time); no table gives
        /// items for it.
        /// </summary>
        private void OnEndlessResult(Connection connection, PlayerQuestAckPacket packet)
        {
            Character character = connection.Character;
            Dictionary<string, string> outland = Row("outland", "OutlandId", character.LevelOutland);
            if (outland == null || (EOutlandType)Number(outland, "MapType") != EOutlandType.EOutlandType_Endless)
            {
                Refuse(connection, EErrorCode.E_ECode_Outland_NoExist);
                return;
            }
            character.NoEndScore = Math.Max(character.NoEndScore, packet.Progress);
            GiveLevelRewards(character, outland);
            PlayerQuestListPacket reply = new PlayerQuestListPacket();
            reply.Count = packet.QuestId;
            reply.Progress = packet.Progress;
            reply.Time = character.NoEndScore;
            reply.UlidList = new List<SPlayerUlidNode>();
            connection.Send(PlayerQuestListPacket.MessageId, reply);
        }

        /// <summary>
        /// An arena fight against the character challenged: a win over a better-ranked opponent
        /// swaps their ranks; each side gets a record (mMode bit 0 attacked, bit 1 won).
        /// </summary>
        private void SettleArena(Character character, bool won)
        {
            Character opponent;
            if (!mWorld.Characters.TryGetValue(character.ArenaOpponent, out opponent))
            {
                return;
            }
            uint mine = ArenaRank(character);
            uint theirs = ArenaRank(opponent);
            ushort up = 0;
            if (won && theirs < mine)
            {
                character.ArenaRank = theirs;
                opponent.ArenaRank = mine;
                up = (ushort)(mine - theirs);
            }
            uint time = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            character.ArenaRecords.Add(new SArenaRecord { mCid = opponent.Id, mMatchTime = time, mMode = (byte)(won ? 2 : 0), mUpRank = up });
            opponent.ArenaRecords.Add(new SArenaRecord { mCid = character.Id, mMatchTime = time, mMode = (byte)(won ? 1 : 3) });
        }

        /// <summary>
        /// A raid on the ship searched: each side gets a record whose award is the raid outland's
        /// GetCoin when the raid was won (0 when lost); the ship counts the raider.
        /// </summary>
        private void SettleRaid(Character character, Dictionary<string, string> outland, bool won)
        {
            Character owner;
            if (!mWorld.Characters.TryGetValue(character.RaidTarget, out owner) || owner.AirShip == null)
            {
                return;
            }
            owner.AirShip.Robbers.Add(character.Id);
            SPlayerInfoAirShipKillInfoNode record = new SPlayerInfoAirShipKillInfoNode();
            record.mIndex = ++mRaidRecords;
            record.mTime = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            record.mAirType = (byte)owner.AirShip.Type;
            record.mAwardCount = won ? Number(outland, "GetCoin") : 0;
            record.mWithCid = owner.Id;
            character.RaidAttacks.Add(record);
            record.mIndex = ++mRaidRecords;
            record.mWithCid = character.Id;
            owner.RaidDefences.Add(record);
        }

        /// <summary>
        /// A player-info update (Count the tag): the items a level used (ePlayerInfo_UseItems) leave
        /// the bag; the tag states are answered as they are. Answers the tag (Kind) and Flags.
        /// </summary>
        private void OnPlayerUpdate(Connection connection, PlayerUpdatePacket packet)
        {
            if (packet.Count == (byte)EPlayerInfoTag.ePlayerInfo_UseItems && packet.ItemUseUpdate.mList != null)
            {
                foreach (SPlayerUpdateItemUseNode item in packet.ItemUseUpdate.mList)
                {
                    TakeItem(connection.Character, item.mULid, item.mCount);
                }
            }
            PlayerMoneyPacket reply = new PlayerMoneyPacket();
            reply.Kind = packet.Count;
            reply.Flags = packet.Flags;
            connection.Send(PlayerMoneyPacket.MessageId, reply);
        }
    }
}
