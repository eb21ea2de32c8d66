/*
 * Declares two lazily created singletons for military-rank tables, each created and loaded on the
 * first read of its Instance property. PKMiliRankExpScoreCsv reads the "PKMilitaryRankExpScorened"
 * table into a private dictionary keyed by id. PKMiliRankExpCSV hides its constructor, so Instance
 * is the only way to get one.
 */
using System.Collections.Generic;

namespace CSVData
{
    public class PKMiliRankExpScoreData
    {
        public uint id;
        public uint name;
        public uint exp;
    }

    public class PKMiliRankExpScoreCsv
    {
        private static PKMiliRankExpScoreCsv mInstance = null;

        public static PKMiliRankExpScoreCsv Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new PKMiliRankExpScoreCsv();
                    mInstance.Load();
                }
                return mInstance;
            }
        }

        private Dictionary<uint, PKMiliRankExpScoreData> mDic = new Dictionary<uint, PKMiliRankExpScoreData>();

        private void Load()
        {
            var csv = CSVTableBundle.Load("PKMilitaryRankExpScorened");
            foreach (var record in csv.Records)
            {
                var data = new PKMiliRankExpScoreData();

                data.id = CastUtil.ParseUint(record["id"]);
                data.name = CastUtil.ParseUint(record["Name"]);
                // The exp field is filled from the "DailyExpLimit" column, not from a column named
                // after the field.
                data.exp = CastUtil.ParseUint(record["DailyExpLimit"]);

                // Dictionary.Add throws on a repeated id, so duplicate rows stop the load.
                mDic.Add(data.id, data);
            }
        }
    }



    public class PKMiliRankExpData
    {
        public uint id;
        public uint name;
        public uint exp;
        public uint dailyExpLimit;
        public uint Icon;
    }
    public class PKMiliRankExpCSV
    {
        private const string tableName = "PKMilitaryRankEXP";

        /// <summary>
        /// The private constructor leaves Instance as the only place that creates this object, and
        /// Instance calls load right after creating it.
        /// </summary>
        private PKMiliRankExpCSV() { }
        private static PKMiliRankExpCSV mInstance = null;

        public static PKMiliRankExpCSV Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new PKMiliRankExpCSV();
                    mInstance.load();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Returns the live dictionary, so a caller's changes are shared with every later reader of
        /// Instance.
        /// </summary>
        public Dictionary<uint, PKMiliRankExpData> Dic { get { return mDic; } }
        Dictionary<uint, PKMiliRankExpData> mDic = new Dictionary<uint, PKMiliRankExpData>();

        void load()
        {
            var csv = CSVTableBundle.Load("PKMilitaryRankEXP");
            foreach (var record in csv.Records)
            {
            }
        }
    }
}
