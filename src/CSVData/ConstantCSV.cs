/*
 * Loads the Constant table into a map from numeric id to the raw string value, which callers such
 * as ConfigConstant parse later.
 */
using System.Collections.Generic;
using CSVData;

namespace CSVData
{
    public class ConstantCSV : CSVBase<ConstantCSV>
    {
        #region base member

        Dictionary<int, ConstantItem> mDic = new Dictionary<int, ConstantItem>();

        #endregion

        #region override method

        protected override void Load()
        {
            CSVTable csv = CSVTableBundle.Load("Constant");

            foreach (var row in csv.Records)
            {
                ConstantItem item = new ConstantItem();
                item.ConstantId = CastUtil.ParseInt(row["id"]);
                item.Value = row["Value"];
                // A repeated id makes Dictionary.Add throw while loading.
                mDic.Add(item.ConstantId, item);
            }
        }

        #endregion

        /// <summary>
        /// Returns null for an unknown id rather than throwing, and leaves the value unparsed.
        /// </summary>
        public ConstantItem GetItem(int constantId)
        {
            if (mDic.ContainsKey(constantId))
                return mDic[constantId];
            return null;
        }

        #region ConstantItem

        public class ConstantItem
        {
            public int ConstantId;
            public string Value;
        }

        #endregion
    }
}
