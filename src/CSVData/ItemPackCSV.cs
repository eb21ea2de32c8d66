/*
 * Loads the ItemPack table, turning each row into a pack with parallel lists of item ids, their
 * type ids and their counts, and serves packs by id.
 */
using System.Collections.Generic;
using CSVData;

namespace CSVData
{
    public class ItemPackCSV : CSVBase<ItemPackCSV>
    {
        #region base members

        private Dictionary<uint, ItemPackData> mDic = new Dictionary<uint, ItemPackData>();

        #endregion


        #region load

        protected override void Load()
        {
            CSVTable csv = CSVTableBundle.Load("ItemPack");

            foreach (CSVTable.RowData row in csv.Records)
            {
                ItemPackData data = new ItemPackData();

                data.GiftId = CastUtil.ParseUint(row["id"]);

                // Scans the fixed column pairs ItemULid1 to ItemULid12 and Count1 to Count12 and
                // skips any slot whose id is 0. The three lists therefore keep only the filled
                // slots, in column order. For example, ids 5, 0, 7 give two entries, 5 then 7,
                // each with its own count.
                for (int i = 0; i < 12; i++)
                {
                    uint id = CastUtil.ParseUint(row["ItemULid" + (i + 1)]);
                    uint count = CastUtil.ParseUint(row["Count" + (i + 1)]);
                    if (id > 0)
                    {
                        data.IdList.Add(id);
                        data.TypeIdList.Add(ItemTypeUtil.ItemULidToTypeId(id));
                        data.CountList.Add(count);
                    }
                }

                data.GiftGroupId = CastUtil.ParseInt(row["GiftGroupId"]);
                // A repeated pack id makes Dictionary.Add throw while loading.
                mDic.Add(data.GiftId, data);
            }
        }

        //------------------------------------------------------------
        #endregion


        #region interface

        public ItemPackData GetItem(uint packTypeId)
        {
            // Returns null when packTypeId has no row.
            if (mDic.ContainsKey(packTypeId))
            {
                return mDic[packTypeId];
            }
            return null;
        }

        //------------------------------------------------------------
        #endregion


        #region class_data

        public class ItemPackData
        {
            public uint GiftId = 0;

            public int GiftGroupId = 0;
            /// <summary>
            /// IdList, TypeIdList and CountList are index-aligned, so entry i of each describes the
            /// same item.
            /// </summary>
            public List<uint> IdList = new List<uint>();
            public List<uint> TypeIdList = new List<uint>();
            public List<uint> CountList = new List<uint>();
        }

        //------------------------------------------------------------
        #endregion
    }
}
