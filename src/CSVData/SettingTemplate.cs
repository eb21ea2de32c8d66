using Gameplay;

namespace CSVData
{
    /// <summary>
    /// Game settings: table "setting_template", one row whose columns are named after the fields.
    /// </summary>
    public class SettingTemplate : CSVBase<SettingTemplate>
    {
        public int IntervalGeneraNumBossHp;
        public int AddScoreRoundBegin;
        public int AddScoreRoundEnd;
        public int AddScorePlus;

        protected override void Load()
        {
            CSVTable table = CSVTableBundle.Load("setting_template");
            foreach (CSVTable.RowData row in table.Records)
            {
                IntervalGeneraNumBossHp = CastUtil.ParseInt(row["IntervalGeneraNumBossHp"], 0);
                AddScoreRoundBegin = CastUtil.ParseInt(row["AddScoreRoundBegin"], 0);
                AddScoreRoundEnd = CastUtil.ParseInt(row["AddScoreRoundEnd"], 0);
                AddScorePlus = CastUtil.ParseInt(row["AddScorePlus"], 0);
                break;
            }
        }

        /// <summary>
        /// The round number (from 1) of the game's round counter (from 0).
        /// </summary>
        public int RoundCounter(SecureInt roundCounter)
        {
            return SecureInt.GetValue(roundCounter) + 1;
        }
    }
}
