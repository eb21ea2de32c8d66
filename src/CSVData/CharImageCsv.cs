using System.Collections.Generic;

namespace CSVData
{
    /// <summary>
    /// The character images: table "char_image_item", keyed by the image item's type id (column
    /// "Tid"), with the body shape row (shapeTid, table "charImage") and the skin row (skinTid,
    /// table "charSkin") it uses.
    /// </summary>
    public class CharImageCsv : CSVBase<CharImageCsv>
    {
        public class CharImageData
        {
            public uint Tid;
            public uint shapeTid;
            public uint skinTid;
        }

        private Dictionary<uint, CharImageData> mDic = new Dictionary<uint, CharImageData>();

        protected override void Load()
        {
            CSVTable table = CSVTableBundle.Load("char_image_item");
            foreach (CSVTable.RowData row in table.Records)
            {
                CharImageData data = new CharImageData();
                data.Tid = CastUtil.ParseUint(row["Tid"], 0);
                data.shapeTid = CastUtil.ParseUint(row["shapeTid"], 0);
                data.skinTid = CastUtil.ParseUint(row["skinTid"], 0);
                // A repeated Tid makes Add throw.
                mDic.Add(data.Tid, data);
            }
        }

        /// <summary>
        /// Returns null when the type id is unknown.
        /// </summary>
        public CharImageData GetCharImageData(uint tid)
        {
            CharImageData data;
            return mDic.TryGetValue(tid, out data) ? data : null;
        }
    }
}
