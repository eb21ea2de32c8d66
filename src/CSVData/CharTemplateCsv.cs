using System.Collections.Generic;

namespace CSVData
{
    /// <summary>
    /// The character templates of the robot players: table "char_template", keyed by column "Id",
    /// with the URI of the mesh to download (column "MeshUrl").
    /// </summary>
    public class CharTemplateCsv : CSVBase<CharTemplateCsv>
    {
        public class CharTemplateData
        {
            public int Id;
            public string MeshUrl;
        }

        private Dictionary<int, CharTemplateData> mDic = new Dictionary<int, CharTemplateData>();

        protected override void Load()
        {
            CSVTable table = CSVTableBundle.Load("char_template");
            foreach (CSVTable.RowData row in table.Records)
            {
                CharTemplateData data = new CharTemplateData();
                data.Id = CastUtil.ParseInt(row["Id"], 0);
                data.MeshUrl = row["MeshUrl"];
                // A repeated Id makes Add throw.
                mDic.Add(data.Id, data);
            }
        }

        /// <summary>
        /// Returns null when the id is unknown.
        /// </summary>
        public CharTemplateData GetDataById(int id)
        {
            CharTemplateData data;
            return mDic.TryGetValue(id, out data) ? data : null;
        }
    }
}
