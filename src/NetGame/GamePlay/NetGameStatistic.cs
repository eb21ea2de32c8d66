/*
 * Keeps per-player match data: static character properties keyed by cid, kill/death/respawn counts
 * keyed by cid and statistic type, and the match rewards. Initialize registers the instance as a
 * static singleton, and Destroy clears both maps and the singleton. NetGameStatisticTeam adds the
 * victory camp index and builds the two settle-screen lists. It finds the local camp from the main
 * character, or else from the pawn whose cid matches the player command. It then walks every
 * NetPlayerPawn in the level, keeps pawns that have counts and belong to the wanted camp, and
 * sorts them by kills and then by deaths. Counts arrive through ReceivePlayerInfoStatistic, called
 * by PlayerInfoStatisticHelper.
 */
using System.Collections.Generic;
using Gameplay;
using Util;
using ShareCode;
using ShareCode.AC;
using System;

namespace NetGame.GamePlay
{
    public class NetGameStatistic
    {
        /// <summary>
        /// Set by Initialize and cleared by Destroy, so Instance is null outside that window.
        /// </summary>
        private static NetGameStatistic mInstance = null;

        /// <summary>
        /// Written directly by PlayerInfoStatisticHelper.Parse from the end-of-match stream.
        /// </summary>
        public int GameFeats, RankExp, DanPoints;
        public int PlayerInfoManagerCount;
        /// <summary>
        /// One entry per cid. AddCharPropertyStatic keeps the first data it receives for each cid.
        /// </summary>
        public Dictionary<uint, CharPropertyStatic> PropertyStaticManager = new Dictionary<uint, CharPropertyStatic>();
        /// <summary>
        /// The outer key is the cid; the inner map goes from statistic type to count, holding kill,
        /// death and respawn entries.
        /// </summary>
        public Dictionary<uint, Dictionary<StatisticType, int>> PlayerInfoManager = new Dictionary<uint, Dictionary<StatisticType, int>>();

        public NetGameStatistic()
        {

        }

        public static NetGameStatistic Instance
        {
            get
            {
                return mInstance;
            }
        }
        public virtual void Initialize()
        {
            mInstance = this;
        }

        public void AddCharPropertyStatic(uint cid, CharPropertyStatic data)
        {
            // A duplicate cid is ignored, so later data never replaces the first.
            if (!PropertyStaticManager.ContainsKey(cid))
            {
                PropertyStaticManager.Add(cid, data);
            }
        }

        /// <summary>
        /// Reads nothing from the stream, so NetGamePlayTeam's camp-score read starts right after
        /// the match times.
        /// </summary>
        public void OnSerializeProxy(RPCStreamParser serializer)
        {
        }

        public void ReceivePlayerInfoStatistic(uint Cid, int KillCount, int DeadCount, int RespawnCount)
        {
            // The first record for a cid makes its entry; a later record for the same cid
            // replaces the counts.
            if (!PlayerInfoManager.ContainsKey(Cid))
            {
                PlayerInfoManager.Add(Cid, new Dictionary<StatisticType, int>());
            }
            if (!PlayerInfoManager[Cid].ContainsKey((StatisticType)(byte)ConstantTable.GetInt(92148)))
            {
                PlayerInfoManager[Cid].Add((StatisticType)(byte)ConstantTable.GetInt(92152), KillCount);
            }
            else PlayerInfoManager[Cid][(StatisticType)(byte)ConstantTable.GetInt(92156)] = KillCount;

            if (!PlayerInfoManager[Cid].ContainsKey((StatisticType)(byte)ConstantTable.GetInt(92160)))
            {
                PlayerInfoManager[Cid].Add((StatisticType)(byte)ConstantTable.GetInt(92164), DeadCount);
            }
            else PlayerInfoManager[Cid][(StatisticType)(byte)ConstantTable.GetInt(92168)] = DeadCount;

            if (!PlayerInfoManager[Cid].ContainsKey((StatisticType)(byte)ConstantTable.GetInt(92172)))
            {
                PlayerInfoManager[Cid].Add((StatisticType)(byte)ConstantTable.GetInt(92176), RespawnCount);
            }
            else PlayerInfoManager[Cid][(StatisticType)(byte)ConstantTable.GetInt(92180)] = RespawnCount;
        }

        /// <summary>
        /// Clears data before releasing the singleton. The team override adds nothing to this.
        /// </summary>
        public virtual void Destroy()
        {
            PlayerInfoManager.Clear();
            PropertyStaticManager.Clear();
            mInstance = null;
        }
    }

    public class NetGameStatisticPerson : NetGameStatistic
    {
        public NetGameStatisticPerson()
        {
        }
    }

    public class NetGameStatisticTeam : NetGameStatistic
    {
        // 胜利方
        public int VictoryCampIndex = ConstantTable.GetInt(92340);

        public NetGameStatisticTeam()
            : base()
        {
        }

        /// <summary>
        /// Index 0 is matched with CAMP_A, and a second configured index with a configured camp
        /// byte. Each return value comes from a constant table entry, including the fallback when
        /// neither pair matches.
        /// </summary>
        public bool IsCampSucceed(Camp camp)
        {
            if (VictoryCampIndex == 0 && camp == Camp.CAMP_A)
                return ConstantTable.GetInt(92184) != 0;

            if (VictoryCampIndex == ConstantTable.GetInt(92188) && (byte)camp == ConstantTable.GetInt(92192))
                return ConstantTable.GetInt(92196) != 0;

            return ConstantTable.GetInt(92200) != 0;
        }

        /// <summary>
        /// CAMP_A gets one configured camp, and every other camp gets a second one.
        /// </summary>
        public Camp GetReverseCamp(Camp camp)
        {
            if (camp == Camp.CAMP_A)
                return (Camp)(byte)ConstantTable.GetInt(92204);

            return (Camp)(byte)ConstantTable.GetInt(92208);
        }

        /// <summary>
        /// 阵营击杀数
        /// </summary>
        public int GetKillCountByCamp(Camp camp)
        {
            // The start value comes from the table. For each pawn in the given camp that has
            // counts, the kill entry is added. For example, two such pawns with 3 and 5 kills add
            // 8. Scanning all keys for each pawn costs pawns × keys comparisons.
            int count = ConstantTable.GetInt(92212);

            foreach (NetActor netA in NetGamePlay.Instance.GameLevel.NetActors.Values)
            {
                if (netA is NetGame.Player.NetPlayerPawn)
                {
                    NetGame.Player.NetPlayerPawn pawn = netA as NetGame.Player.NetPlayerPawn;

                    foreach (uint cid in PlayerInfoManager.Keys)
                    {
                        if (pawn.Cid == cid && pawn.Camp == camp)
                        {
                            count += PlayerInfoManager[pawn.Cid][(StatisticType)(byte)ConstantTable.GetInt(92216)];
                        }
                    }

                }
            }
            return count;
        }

        public List<PVPSettleVictoryData> GetLeftCampDataList()
        {
            List<PVPSettleVictoryData> DataList = new List<PVPSettleVictoryData>();
            // This table camp is used when neither the main character nor a pawn matching the
            // player command's cid is found.
            Camp MainCamp = (Camp)(byte)ConstantTable.GetInt(92220);
            NetGame.Player.NetPlayerPawnBase TheMainChar = NetShortcut.GetMainChar();
            if (TheMainChar != null)
            {
                MainCamp = TheMainChar.Camp;
            }
            else
            {
                // With no main character, the camp comes from the first pawn whose cid equals the
                // player command's cid.
                NetGame.Player.NetPlayerCmd TheMainPlayerCmd = NetShortcut.GetPlayerCmd();
                if (TheMainPlayerCmd != null)
                {
                    foreach (NetGame.Player.NetPlayerPawnBase pawnBase in GameFlow.GetInstance().GetNetActors<NetGame.Player.NetPlayerPawnBase>())
                    {
                        if (pawnBase.Cid == TheMainPlayerCmd.Cid)
                        {
                            MainCamp = pawnBase.Camp;
                            break;
                        }
                    }
                }
            }

            // Dictionary keys are unique, so each pawn matches at most one key and yields at most
            // one row.
            foreach (NetActor netA in NetGamePlay.Instance.GameLevel.NetActors.Values)
            {
                if (netA is NetGame.Player.NetPlayerPawn)
                {
                    NetGame.Player.NetPlayerPawn Player = netA as NetGame.Player.NetPlayerPawn;
                    foreach (uint Cid in PlayerInfoManager.Keys)
                    {
                        if (Player.Cid == Cid)
                        {
                            int KillCount = ConstantTable.GetInt(92224);
                            int DeadCount = ConstantTable.GetInt(92228);
                            string NickName = string.Empty;
                            uint HeadTypeId = (uint)ConstantTable.GetInt(92232);
                            uint WeaponId = (uint)ConstantTable.GetInt(92236);

                            // Name and head id are taken only when static data exists for the cid.
                            // Otherwise the row keeps an empty name and the table default head id.
                            foreach (uint CStaticId in PropertyStaticManager.Keys)
                            {
                                if (Player.Cid == CStaticId)
                                {
                                    if (Player.Camp == MainCamp)
                                    {
                                        NickName = PropertyStaticManager[Player.Cid].NickName;
                                        HeadTypeId = (uint)PropertyStaticManager[Player.Cid].HeadTypeId;
                                    }
                                }
                            }

                            foreach (uint PlayerInfoKey in PlayerInfoManager.Keys)
                            {
                                if (Player.Cid == PlayerInfoKey)
                                {
                                    if (Player.Camp == MainCamp)
                                    {
                                        KillCount = PlayerInfoManager[Player.Cid][(StatisticType)(byte)ConstantTable.GetInt(92240)];
                                        DeadCount = PlayerInfoManager[Player.Cid][(StatisticType)(byte)ConstantTable.GetInt(92244)];
                                    }
                                }
                            }

                            // When several carried weapons have SelectSequence 0, the last one in
                            // the list supplies the weapon id. The loop start and step come from
                            // the table.
                            for (int i = ConstantTable.GetInt(92248); i < Player.CarryWeapons.Count; i += ConstantTable.GetInt(92252))
                            {
                                if (Player.Camp == MainCamp)
                                {
                                    if (Player.CarryWeapons[i].SelectSequence == 0)
                                    {
                                        WeaponId = (uint)Player.CarryWeapons[i].PropertyStatic.WeaponBaseId.ItemTypeId;
                                    }
                                }
                            }

                            // Only pawns in the local camp are added, so this list holds the local
                            // player's side.
                            if (Player.Camp == MainCamp)
                            {
                                DataList.Add(new PVPSettleVictoryData(HeadTypeId, NickName, KillCount, DeadCount, WeaponId, Player.Cid));
                            }
                        }
                    }

                }
            }

            // Kill count is compared first and death count second; rows equal on both get the tie
            // value. The final order depends on the signs of the table return values, and Reverse
            // then flips it. List.Sort is not stable, so the relative order of tied rows is not
            // fixed.
            DataList.Sort((x, y) => {
                if (x.KillCount > y.KillCount)
                {
                    return ConstantTable.GetInt(92300);
                }

                if (x.KillCount < y.KillCount)
                {
                    return ConstantTable.GetInt(92304);
                }

                if (x.DeadCount < y.DeadCount)
                {
                    return ConstantTable.GetInt(92308);
                }

                if (x.DeadCount > y.DeadCount)
                {
                    return ConstantTable.GetInt(92312);
                }

                return ConstantTable.GetInt(92316);
            });

            // Reversal flips the whole sorted list, tied rows included.
            DataList.Reverse();
            return DataList;
        }

        /// <summary>
        /// Builds the same kind of rows as GetLeftCampDataList, but for the camp opposed to the
        /// local one.
        /// </summary>
        public List<PVPSettleFailData> GetRightCampDataList()
        {
            List<PVPSettleFailData> DataList = new List<PVPSettleFailData>();

            Camp MainCamp = (Camp)(byte)ConstantTable.GetInt(92256);
            NetGame.Player.NetPlayerPawnBase TheMainChar = NetShortcut.GetMainChar();
            if (TheMainChar != null)
            {
                MainCamp = TheMainChar.Camp;
            }
            else
            {
                NetGame.Player.NetPlayerCmd TheMainPlayerCmd = NetShortcut.GetPlayerCmd();
                if (TheMainPlayerCmd != null)
                {
                    foreach (NetGame.Player.NetPlayerPawnBase pawnBase in GameFlow.GetInstance().GetNetActors<NetGame.Player.NetPlayerPawnBase>())
                    {
                        if (pawnBase.Cid == TheMainPlayerCmd.Cid)
                        {
                            MainCamp = pawnBase.Camp;
                            break;
                        }
                    }
                }
            }

            // CAMP_A gets one configured enemy camp, and any other local camp gets a second one.
            Camp EnemyCamp = MainCamp == Camp.CAMP_A ? (Camp)(byte)ConstantTable.GetInt(92260) : (Camp)(byte)ConstantTable.GetInt(92264);

            foreach (NetActor netA in NetGamePlay.Instance.GameLevel.NetActors.Values)
            {
                if (netA is NetGame.Player.NetPlayerPawn)
                {
                    NetGame.Player.NetPlayerPawn Player = netA as NetGame.Player.NetPlayerPawn;
                    foreach (uint Cid in PlayerInfoManager.Keys)
                    {
                        if (Player.Cid == Cid)
                        {
                            int KillCount = ConstantTable.GetInt(92268);
                            int DeadCount = ConstantTable.GetInt(92272);
                            string NickName = string.Empty;
                            uint HeadTypeId = (uint)ConstantTable.GetInt(92276);
                            uint WeaponId = (uint)ConstantTable.GetInt(92280);

                            foreach (uint CStaticId in PropertyStaticManager.Keys)
                            {
                                if (Player.Cid == CStaticId)
                                {
                                    if (Player.Camp == EnemyCamp)
                                    {
                                        NickName = PropertyStaticManager[Player.Cid].NickName;
                                        HeadTypeId = (uint)PropertyStaticManager[Player.Cid].HeadTypeId;
                                    }
                                }
                            }

                            foreach (uint PlayerInfoKey in PlayerInfoManager.Keys)
                            {
                                if (Player.Cid == PlayerInfoKey)
                                {
                                    if (Player.Camp == EnemyCamp)
                                    {
                                        KillCount = PlayerInfoManager[Player.Cid][(StatisticType)(byte)ConstantTable.GetInt(92284)];
                                        DeadCount = PlayerInfoManager[Player.Cid][(StatisticType)(byte)ConstantTable.GetInt(92288)];
                                    }
                                }
                            }

                            for (int i = ConstantTable.GetInt(92292); i < Player.CarryWeapons.Count; i += ConstantTable.GetInt(92296))
                            {
                                if (Player.Camp == EnemyCamp)
                                {
                                    if (Player.CarryWeapons[i].SelectSequence == 0)
                                    {
                                        WeaponId = (uint)Player.CarryWeapons[i].PropertyStatic.WeaponBaseId.ItemTypeId;
                                    }
                                }
                            }

                            // Only enemy-camp pawns with counts are added.
                            if (Player.Camp == EnemyCamp)
                            {
                                DataList.Add(new PVPSettleFailData(HeadTypeId, NickName, KillCount, DeadCount, WeaponId, Player.Cid));
                            }
                        }

                    }

                }
            }

            DataList.Sort((x, y) => {
                if (x.KillCount > y.KillCount)
                {
                    return ConstantTable.GetInt(92320);
                }

                if (x.KillCount < y.KillCount)
                {
                    return ConstantTable.GetInt(92324);
                }

                if (x.DeadCount < y.DeadCount)
                {
                    return ConstantTable.GetInt(92328);
                }

                if (x.DeadCount > y.DeadCount)
                {
                    return ConstantTable.GetInt(92332);
                }

                return ConstantTable.GetInt(92336);
            });

            DataList.Reverse();
            return DataList;
        }

        /// <summary>
        /// Adds nothing to the base teardown.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
        }
    }
}
