using UnityEngine;
using System.Collections.Generic;
using Gameplay;
namespace CSVData
{
    public class NoEndTemplate
    {
        public class NoEndCsvInfo
        {
            public uint Limit;
            public uint ItemTypeId;
            public uint ItemCount;
        }

        private static NoEndTemplate mInstance;
        public NoEndTemplate()
        { }
        public static NoEndTemplate Instance
        {
            get
            {
                if (null == mInstance)
                {
                    mInstance = new NoEndTemplate();
                    mInstance.Load();
                }
                return mInstance;
            }
        }
        private Dictionary<uint, NoEndCsvInfo> mDic = new Dictionary<uint, NoEndCsvInfo>();
        public Dictionary<uint, NoEndCsvInfo> Dic
        {
            get { return mDic; }
        }
        private void Load()
        {
            CSVTable table = CSVTableBundle.Load("cm_zhollymas.csv");
            foreach (CSVTable.RowData data in table.Records)
            {
                NoEndCsvInfo info = new NoEndCsvInfo();
                uint iId = CastUtil.ParseUint(data["ID"], 0U);
                info.Limit = CastUtil.ParseUint(data["limit"], 0U);
                info.ItemTypeId = CastUtil.ParseUint(data["item_id"], 0U);
                info.ItemCount = CastUtil.ParseUint(data["item_count"], 0U);
                mDic.Add(iId, info);
            }
        }

        public string GetItemIconNameByItemUniqueId(uint itemUniqueId)
        {
            string itemIconName = string.Empty;
            ItemBaseData info = ItemBaseCsv.Instance.GetItemData(itemUniqueId);
            if (null != info)
            {
                itemIconName = info.iconID;
            }
            return itemIconName;
        }

        public NoEndCsvInfo GetRewardInfoByIndex(int index)
        {
            foreach (KeyValuePair<uint, NoEndCsvInfo> pair in mDic)
            {
                if (pair.Key == index)
                {
                    return pair.Value;
                }
            }
            return null;
        }
    }
}
