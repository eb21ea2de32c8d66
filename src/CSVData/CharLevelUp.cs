using System.Collections.Generic;

namespace CSVData
{
    /// <summary>
    /// The character levels: table "char_level_up", keyed by level (column "Level"), with the base
    /// move speed, the daily help limit and the coin limit of that level.
    /// </summary>
    public class CharLevelUp : CSVBase<CharLevelUp>
    {
        private Dictionary<uint, CharLevelUpData> mDic = new Dictionary<uint, CharLevelUpData>();

        protected override void Load()
        {
            CSVTable table = CSVTableBundle.Load("char_level_up");
            foreach (CSVTable.RowData row in table.Records)
            {
                CharLevelUpData data = new CharLevelUpData();
                data.Level = CastUtil.ParseUint(row["Level"], 0);
                data.Speed = CastUtil.ParseFloat(row["Speed"], 0);
                data.MaxHelp = CastUtil.ParseUint(row["MaxHelp"], 0);
                data.CoinMax = CastUtil.ParseUint(row["CoinMax"], 0);
                // A repeated Level makes Add throw.
                mDic.Add(data.Level, data);
            }
        }

        /// <summary>
        /// Returns null when the level is unknown.
        /// </summary>
        public CharLevelUpData GetLevelData(uint level)
        {
            CharLevelUpData data;
            return mDic.TryGetValue(level, out data) ? data : null;
        }
    }
}
