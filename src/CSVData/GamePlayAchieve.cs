using System.Collections.Generic;

namespace CSVData
{
    /// <summary>
    /// The in-level achievements: table "gameplay_achieve", keyed by column "Id", with the
    /// localization key of the achievement's text (column "Intro").
    /// </summary>
    public class GamePlayAchieve : CSVBase<GamePlayAchieve>
    {
        public class AchieveData
        {
            public int Id;
            private string mIntro;

            public string Intro
            {
                get { return Localization.Get(mIntro); }
                set { mIntro = value; }
            }
        }

        private Dictionary<int, AchieveData> mDic = new Dictionary<int, AchieveData>();

        protected override void Load()
        {
            CSVTable table = CSVTableBundle.Load("gameplay_achieve");
            foreach (CSVTable.RowData row in table.Records)
            {
                AchieveData data = new AchieveData();
                data.Id = CastUtil.ParseInt(row["Id"], 0);
                data.Intro = row["Intro"];
                // A repeated Id makes Add throw.
                mDic.Add(data.Id, data);
            }
        }

        /// <summary>
        /// Returns null when the id is unknown.
        /// </summary>
        public AchieveData GetAchieveDataById(int id)
        {
            AchieveData data;
            return mDic.TryGetValue(id, out data) ? data : null;
        }
    }
}
