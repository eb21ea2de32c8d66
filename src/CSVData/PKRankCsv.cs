/*
 * Loads the GameData/PKRank table once into a dictionary of PKRankData rows keyed by id. The
 * Instance getter creates the object and runs load on first access, and every later access returns
 * that same object and its dictionary.
 */
namespace CSVData {
    using System.Collections.Generic;

    public class PKRankCsv {
        private const string tableName = "PKRank";
        private static PKRankCsv mInstance;
        private Dictionary<uint, PKRankData> mDic = new Dictionary<uint, PKRankData>();

        private PKRankCsv() {
        }

        public static PKRankCsv Instance {
            get {
                if (mInstance == null) {
                    mInstance = new PKRankCsv();
                    mInstance.load();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so changes a caller makes are seen by every
        /// other user of the instance.
        /// </summary>
        public Dictionary<uint, PKRankData> Dic {
            get {
                return mDic;
            }
        }

        /// <summary>
        /// Each table row becomes one PKRankData, and numeric columns go through CastUtil.ParseUint
        /// with 0 as the fallback value.
        /// </summary>
        private void load() {
            CSVTable table = CSVTableBundle.Load("GameData/PKRank");
            foreach (CSVTable.RowData data in table.Records) {
                PKRankData item = new PKRankData();
                item.id = CastUtil.ParseUint(data["id"], 0);
                item.rankName = data["rankName"];
                item.winHideRank = CastUtil.ParseUint(data["WinHideRank"], 0);
                item.LoseHideRank = CastUtil.ParseUint(data["LoseHideRank"], 0);
                item.rankFloor = CastUtil.ParseUint(data["RankFloor"], 0);
                item.rankCeiling = CastUtil.ParseUint(data["RankCeiling"], 0);
                item.winAdd = CastUtil.ParseUint(data["WinAdd"], 0);
                item.addDelta = CastUtil.ParseUint(data["AddDelta"], 0);
                item.loseReduce = CastUtil.ParseUint(data["LoseReduce"], 0);
                item.reduceDelta = CastUtil.ParseUint(data["ReduceDelta"], 0);
                item.threeWindAdd = CastUtil.ParseUint(data["ThreeWindAdd"], 0);
                item.mvpAdd = CastUtil.ParseUint(data["MVPAdd"], 0);
                item.dailyRankLimit = CastUtil.ParseUint(data["DailyRankLimit"], 0);
                item.dailyFeatsLimit = CastUtil.ParseUint(data["DailyFeatsLimit"], 0);
                item.weekAwardName = CastUtil.ParseUint(data["WeekAwardName"], 0);
                // The loop count comes from the length of item.weekAward, while column names are
                // numbered from 1, so index 0 reads WeekAward1 and WeekAwardCnt1.
                for (int i = 0; i < item.weekAward.Length; i++) {
                    item.weekAward[i] = CastUtil.ParseUint(data["WeekAward" + (i + 1)], 0);
                    item.weekAwardCnt[i] = CastUtil.ParseUint(data["WeekAwardCnt" + (i + 1)], 0);
                }
                // Dictionary.Add throws ArgumentException on a repeated id, so each id may appear
                // only once in the table.
                this.mDic.Add(item.id, item);
            }
        }
    }
}
