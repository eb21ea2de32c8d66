/*
 * Maps UI effect ids to asset bundle URLs read from the UIEffectCSV table, using a loader built on
 * CSVBase.
 */
using UnityEngine;
using System.Collections.Generic;
namespace CSVData
{
    public class UIEffectCSV : CSVBase<UIEffectCSV>
    {
        public class UIEffectItem
        {
            public int Id;
            public string BundleURL;
            
        }

        private Dictionary<int, UIEffectItem> mDic = new Dictionary<int, UIEffectItem>();

        protected override void Load()
        {
            CSVTable table = CSVTableBundle.Load("UIEffectCSV");
            foreach (CSVTable.RowData dr in table.Records)
            {
                UIEffectItem item = new UIEffectItem();
                // An unparsable id becomes 0, and a repeated id makes Dictionary.Add throw.
                item.Id = CastUtil.ParseInt(dr["id"],0);
                item.BundleURL = dr["url"];
                mDic.Add(item.Id,item);
            }
        }

        public UIEffectItem GetItem(int id)
        {
            // Returns null for an unknown id.
            if (mDic.ContainsKey(id))
            {
                return mDic[id];
            }
            return null;
        }
    }
}
