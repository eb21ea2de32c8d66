/*
 * Loads the GameData/PVPArenaGrade table once, on first access to Instance, into PVPArenaGradeData
 * rows keyed by rankGrade, and maps a grade to its icon name.
 */
namespace CSVData {
    using System.Collections.Generic;

    public class PVPArenaGradeData {
        public uint rankGrade;
        public uint gradeName;
        public uint exp;
        public string Icon;
    }

    public class PvpArenaGradeCsv {
        private const string tableName = "PVPArenaGrade";
        private static PvpArenaGradeCsv mInstance;
        private Dictionary<uint, PVPArenaGradeData> mDic = new Dictionary<uint, PVPArenaGradeData>();

        private PvpArenaGradeCsv() {
        }

        public static PvpArenaGradeCsv Instance {
            get {
                if (mInstance == null) {
                    mInstance = new PvpArenaGradeCsv();
                    mInstance.load();
                }
                return mInstance;
            }
        }

        public Dictionary<uint, PVPArenaGradeData> Dic {
            get {
                return mDic;
            }
        }

        /// <summary>
        /// Grade, name and experience columns are parsed as unsigned numbers with 0 as the
        /// fallback, and Icon keeps the raw string. A repeated RankGrade makes Dictionary.Add
        /// throw.
        /// </summary>
        private void load() {
            CSVTable table = CSVTableBundle.Load("GameData/PVPArenaGrade");
            foreach (CSVTable.RowData data in table.Records) {
                PVPArenaGradeData item = new PVPArenaGradeData();
                item.rankGrade = CastUtil.ParseUint(data["RankGrade"], 0);
                item.gradeName = CastUtil.ParseUint(data["GradeName"], 0);
                item.exp = CastUtil.ParseUint(data["Exp"], 0);
                item.Icon = data["Icon"];
                this.mDic.Add(item.rankGrade, item);
            }
        }

        /// <summary>
        /// When the dictionary has rows and value is one of its keys, returns that row's Icon.
        /// Otherwise it returns string.Empty, so a missing grade gives an empty string and not
        /// null.
        /// </summary>
        public string GetMilitaryIconByGrade(uint value) {
            foreach (KeyValuePair<uint, PVPArenaGradeData> pair in mDic) {
                if (mDic.ContainsKey(value)) {
                    return mDic[value].Icon;
                }
            }
            return string.Empty;
        }
    }
}
