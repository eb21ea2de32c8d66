/*
 * Loads the GameData/PVPArena table into PvpArenaData rows keyed by RankSec, through a single
 * instance that is created lazily, and maps a score to its rank row using each row's rankEndValue.
 * The lookups index the dictionary with numbers built from 1 and Dic.Count, so they depend on
 * which keys the table provides.
 */
namespace CSVData {
    using System.Collections.Generic;

    public class PvpArenaData {
        private string RankName;
        public uint dayGradeLimit;
        public uint dayPvpPCardLimit;
        public uint dayRankLimit;
        public uint extraValue;
        public uint loseFloatValue;
        public uint loseHideValue;
        public uint loseValue;
        public uint MVPValue;
        public string rankIcon;
        public uint rankEndValue;
        public int rankSec;
        public uint winFloatValue;
        public uint winHideValue;
        public uint winValue;

        /// <summary>
        /// Each read passes the stored key through Localization.Get. Each write, such as the one in
        /// load, keeps the raw key.
        /// </summary>
        public string rankName {
            get {
                return Localization.Get(this.RankName);
            }
            set {
                this.RankName = value;
            }
        }
    }

    public class PvpArenaCsv {
        private const string tableName = "PVPArena";
        private static PvpArenaCsv mInstance;
        private Dictionary<int, PvpArenaData> mDic = new Dictionary<int, PvpArenaData>();

        private PvpArenaCsv() {
        }

        public static PvpArenaCsv Instance {
            get {
                if (mInstance == null) {
                    mInstance = new PvpArenaCsv();
                    mInstance.load();
                }
                return mInstance;
            }
        }

        public Dictionary<int, PvpArenaData> Dic {
            get {
                return mDic;
            }
        }

        private void load() {
            CSVTable table = CSVTableBundle.Load("GameData/PVPArena");
            foreach (CSVTable.RowData data in table.Records) {
                PvpArenaData item = new PvpArenaData();
                item.rankSec = CastUtil.ParseInt(data["RankSec"], 0);
                item.rankName = data["rankName"];
                item.rankEndValue = CastUtil.ParseUint(data["RankEndValue"], 0);
                item.winValue = CastUtil.ParseUint(data["WinValue"], 0);
                item.winFloatValue = CastUtil.ParseUint(data["WinFloatValue"], 0);
                item.loseValue = CastUtil.ParseUint(data["LoseValue"], 0);
                item.loseFloatValue = CastUtil.ParseUint(data["LoseFloatValue"], 0);
                item.extraValue = CastUtil.ParseUint(data["ExtraValue"], 0);
                item.MVPValue = CastUtil.ParseUint(data["MVPValue"], 0);
                item.winHideValue = CastUtil.ParseUint(data["WinHideValue"], 0);
                item.loseHideValue = CastUtil.ParseUint(data["LoseHideValue"], 0);
                item.dayRankLimit = CastUtil.ParseUint(data["DayRankLimit"], 0);
                item.dayGradeLimit = CastUtil.ParseUint(data["DayGradeLimit"], 0);
                item.rankIcon = data["RankIcon"];
                // dayPvpPCardLimit is read from the PVPAwardCardTimes column.
                item.dayPvpPCardLimit = CastUtil.ParseUint(data["PVPAwardCardTimes"], 0);
                this.mDic.Add(item.rankSec, item);
            }
        }

        /// <summary>
        /// Needs rows keyed 1 and Dic.Count - 1; if either is missing, the indexer throws
        /// KeyNotFoundException. A score at or below row 1's end value gives row 1, and a score at
        /// or above the end value of row Count - 1 gives that row. Any score in between returns the
        /// first row, counting up from key 1, whose end value is not below the score. With keys 0
        /// to 3 and end values 100, 300 and 600 for keys 1 to 3, a score of 250 passes key 1 and
        /// returns key 2.
        /// </summary>
        public PvpArenaData GetDataByExp(uint _exp) {
            if (_exp <= Dic[1].rankEndValue) {
                return Dic[1];
            }
            if (_exp >= Dic[Dic.Count - 1].rankEndValue) {
                return Dic[Dic.Count - 1];
            }
            for (int i = 1; i < Dic.Count; i++) {
                if (_exp > Dic[i].rankEndValue) {
                    continue;
                }
                return Dic[i];
            }
            return null;
        }

        /// <summary>
        /// A plain lookup by the RankSec key, which returns null when the key is absent.
        /// </summary>
        public PvpArenaData GetNextRankDataByExp(int id) {
            if (Dic.ContainsKey(id)) {
                return Dic[id];
            }
            return null;
        }

        /// <summary>
        /// Reads the end value of the row keyed Dic.Count - 1, and throws when that key is absent.
        /// </summary>
        public uint GetMaxScore() {
            return Dic[Dic.Count - 1].rankEndValue;
        }
    }
}
