/*
 * Extends team play with two camp scores, read after the base state in every proxy update, and an
 * RPC that shows a round result for a camp index. PlayerInfoStatisticHelper reads the end-of-match
 * stream into the team statistics and then opens the settle view.
 */
using Gameplay;
using ShareCode.AC;
using System;
using UnityEngine;
using Util;

namespace NetGame.GamePlay
{
    public class NetGamePlayTeam : NetGamePlay
    {
        /// <summary>
        /// The array length comes from the constant table. ReadCampScores writes two slots at
        /// table-given indices, and both indices must fall inside that length.
        /// </summary>
        private int[] campValues = new int[ConstantTable.GetInt(92136)]; public int[] CampValue { get { return campValues; } }

        public NetGamePlayTeam()
        {
        }

        protected void ReadCampScores(RPCStreamParser parser, SerializeState state)
        {
            parser
                .Out(out campValues[ConstantTable.GetInt(92128)])
                .Out(out campValues[ConstantTable.GetInt(92132)])
                ;
        }

        public override void OnSerializeProxy(RPCStreamParser serializer, SerializeState state)
        {
            base.OnSerializeProxy(serializer, state);
            // Camp scores follow the base state and statistics data in the stream, so
            // base.OnSerializeProxy must run first.
            ReadCampScores(serializer, state);
        }

        public void RPC_AC_NotifyRoundResultTeam(int succeedCampIndex)
        {
            BehaviourLocator<PvpResultNotifyView, PVPResultNotifyBhvr>.GetInstance().Show(succeedCampIndex);
        }
    }
}

namespace NetGame.GamePlay
{
    public class PlayerInfoStatisticHelper
    {
        int StatisticLength;

        public PlayerInfoStatisticHelper()
        {
        }

        public void Parse(RPCStreamParser serializer)
        {
            // When no statistics instance exists, or it is not the team type, the method returns
            // without reading anything from the stream.
            NetGameStatisticTeam mNetGameStatistic = NetGameStatistic.Instance as NetGameStatisticTeam;
            if (mNetGameStatistic == null)
            {
                return;
            }

            serializer.Out(out mNetGameStatistic.VictoryCampIndex);
            // The stream layout is the victory camp index, a record count, then per record a uint
            // cid followed by kill, death and respawn ints, and finally feats, rank exp and dan
            // points. The loop start and step come from the constant table.
            serializer.Out(out StatisticLength);

            for (int i = ConstantTable.GetInt(92140); i < StatisticLength; i += ConstantTable.GetInt(92144))
            {
                serializer.Out(out System.UInt32 Cid);
                serializer.Out(out int KillCount);
                serializer.Out(out int DeadCount);
                serializer.Out(out int RespawnCount);
                mNetGameStatistic.ReceivePlayerInfoStatistic(Cid, KillCount, DeadCount, RespawnCount);
            }

            serializer.Out(out mNetGameStatistic.GameFeats);
            serializer.Out(out mNetGameStatistic.RankExp);
            serializer.Out(out mNetGameStatistic.DanPoints);
            // The settle view opens only after every field has been filled.
            BehaviourLocator<PvpSettleView, PVPSettleBhvr>.GetInstance().Show();
        }
    }
}
