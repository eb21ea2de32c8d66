/*
 * Builds shop item records from the "Shop_UShop_list" CSV table when Load runs, parsing each row's
 * numeric columns and its item list, and indexes the records by shop item id. Lookups go by id, by
 * the item type id derived from a record's first item, or by collecting the first-item ids whose
 * item order is 201.
 */
using System;
using System.Collections.Generic;


namespace CSVData
{
    public class ShopItemCSV:CSVBase<ShopItemCSV>
    {
        public class ShopItemData
        {
            public int                                          ShopItemId;
            public List<KeyValuePair<uint, int>>                ItemList;
            public ECoinFamily                                  CoinType;
            public int                                          Price;
            //连续购买天数限制
            public int                                          LimitDay;
            //总共次数限制
            public int                                          LimitAll;
            //VIP等级限制
            public int                                          VipLimit;

            /// <summary>
            /// Uses the key of the first pair as the record's item id; a null or empty list gives
            /// 0.
            /// </summary>
            public uint ULId
            {
                get 
                {
                    if (ItemList != null)
                    {
                        if (ItemList.Count > 0)
                        {
                            return ItemList[0].Key;
                        }
                    }
                    return 0;
                }
            }
            /// <summary>
            /// Gives the count of the first pair, or 0 when the list is null or empty.
            /// </summary>
            public int Count
            {
                get 
                {
                    if (ItemList != null)
                    {
                        if (ItemList.Count > 0)
                        {
                            return ItemList[0].Value;
                        }
                    }
                    return 0;
                }
            }
        }

        Dictionary<int, ShopItemData>       mDic = new Dictionary<int, ShopItemData>();

        public ShopItemCSV()
            : base()
        { 
        }

        protected override void Load()
        {
            var table = CSVTableBundle.Load("Shop_UShop_list");
            foreach (var it in table.Records)
            {
                ShopItemData data = new ShopItemData();
                // Each numeric column is parsed with 0 passed as the fallback value.
                data.ShopItemId = CastUtil.ParseInt(it["商品ID"], 0);
                data.CoinType = (ECoinFamily)CastUtil.ParseInt(it["消费类型"], 0);
                data.Price = CastUtil.ParseInt(it["明码价格"], 0);
                data.LimitDay = CastUtil.ParseInt(it["连续购买天限制"], 0);
                data.LimitAll = CastUtil.ParseInt(it["总共购买次数限制"], 0);
                data.VipLimit = CastUtil.ParseInt(it["VIP等级限制"], 0);

                data.ItemList = new List<KeyValuePair<uint, int>>();
                // The item list cell holds entries separated by '#', each either "id:count" or a
                // bare id; for example "1001:3#1002" gives (1001, 3) and (1002, 1).
                var ss = it["物品列表"].Split('#');
                foreach (var sss in ss)
                {
                    uint id = 0;
                    int count = 0;
                    var par = sss.Split(':');
                    if (par.Length > 1)
                    {
                        id = CastUtil.ParseUint(par[0], 0);
                        count = CastUtil.ParseInt(par[1], 0);
                    }
                    else
                    {
                        // A bare id with no ':' counts as one item.
                        id = CastUtil.ParseUint(par[0], 0);
                        count = 1;
                    }

                    data.ItemList.Add(new KeyValuePair<uint, int>(id, count));
                }

                // Dictionary.Add throws on a duplicate shop item id, so each id must appear only
                // once in the table.
                mDic.Add(data.ShopItemId, data);
            }
        }
        public ShopItemData GetItem(int shopItemId)
        {
            // Returns null for an unknown id rather than throwing.
            if (mDic.ContainsKey(shopItemId))
            {
                return mDic[shopItemId];
            }
            return null;
        }
        public ShopItemData GetItem(uint shopItemId)
        {
            return GetItem((int)shopItemId);
        }
        public ShopItemData GetItemByItemTypeId(uint itemTypeId)
        {
            // Scans the records in dictionary order and returns the first one whose first item
            // maps to the requested type id, or null if none does.
            foreach (var it in mDic.Values)
            {
                if (ItemTypeUtil.ItemULidToTypeId(it.ULId) == itemTypeId)
                {
                    return it;
                }
            }
            return null;
        }
        public List<uint> GetHeadULIdList()
        {
            List<uint> il = new List<uint>();
            foreach (var it in mDic.Values)
            {
                var ulId = it.ULId;
                var typeId = ItemTypeUtil.ItemULidToTypeId(ulId);
                // Keeps only the ids whose item order equals 201.
                if ( (int)ItemTypeUtil.ParseItemOrder(typeId) == 201)
                {
                    il.Add(ulId);
                }
            }
            return il;
        }
    }
}
