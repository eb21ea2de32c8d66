/*
 * Loads every shop row from the csv/ItemBiz table into one lazily built instance and answers
 * lookups over it. The first read of Instance runs Load, which parses each row into an
 * ItemBizData, splits the Item cell into a main item and extra items, attaches the item-table
 * entry and stores the result under its BizId. Every query after that scans or indexes the same
 * dictionary, and none of them change it, so results depend only on what Load read.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Gameplay;
namespace CSVData
{
    public class ItemBizTemplate
    {
        private static ItemBizTemplate mInstance = null;
        /// <summary>
        /// The first read builds the object and runs Load before returning it; every later read
        /// returns that same instance.
        /// </summary>
        public static ItemBizTemplate Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new ItemBizTemplate();
                    mInstance.Load();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// One parsed shop row; it returns itself as its data so it can be handed straight to an
        /// IEndlessDataProvider consumer.
        /// </summary>
        public class ItemBizData : IEndlessDataProvider
        {
            public uint BizIndex;
            public uint ItemULid;
            public uint ItemTypeId;
            public uint ItemStar;
            public uint ItemLevel;
            public int ItemCount;
            public int Week;
            public uint Cost;
            public ECoinFamily CostType;
            public uint Coin;
            public uint Money;
            public uint Ticket;
            public EItemBizType ItemBizType;
            public int MaxBuyNumPerDay;
            public int VipLimit;
            public string ADIconName;
            public int TimeLimit;
            public int DetailType;
            /// <summary>
            /// Filled in parallel with ExtraItemCount: each extra item adds one uid and one count,
            /// and a single id with no '_' gets a count of 1.
            /// </summary>
            public List<uint> ExtraItemUid = new List<uint>();
            public List<uint> ExtraItemCount = new List<uint>();
            /// <summary>
            /// Names and icons are added only when the item table finds the extra item, so these
            /// lists can be shorter than ExtraItemUid. Their indices match it only when every
            /// lookup succeeds.
            /// </summary>
            public List<string> ExtraItemName = new List<string>();
            /// <summary>
            /// 其他道具的路劲
            /// </summary>
            public List<string> ExtraItemIcon = new List<string>();

            public ItemBaseData ItemData;

            object IEndlessDataProvider.GetData()
            {
                return this;
            }
        }
        /// <summary>
        /// Keyed by BizIndex, which makes each BizId the row's identity.
        /// </summary>
        private Dictionary<uint, ItemBizData> mDic = new Dictionary<uint, ItemBizData>();

        public Dictionary<uint, ItemBizData> Dic
        {
            get { return mDic; }
        }

        private void Load()
        {
            string fileName = "csv/ItemBiz";
            var table = CSVTableBundle.Load(fileName);

            foreach (var row in table.Records)
            {
                var data = new ItemBizData();
                data.BizIndex = CastUtil.ParseUint(row["BizId"], 0);
                data.Week = CastUtil.ParseInt(row["Week"], 1);
                data.Cost = CastUtil.ParseUint(row["Cost"], 0);
                data.CostType = (ECoinFamily)CastUtil.ParseUint(row["CostType"], (uint)ECoinFamily.Gold);
                data.Coin = CastUtil.ParseUint(row["Cost"], 0);
                data.Money = CastUtil.ParseUint(row["Cost"], 0);
                data.Ticket = CastUtil.ParseUint(row["Cost"], 0);
                data.ItemBizType = (EItemBizType)CastUtil.ParseInt(row["ItemBizType"]);
                data.MaxBuyNumPerDay = CastUtil.ParseInt(row["MaxBuyNumPerDay"], (int)ECoinFamily.Gold);
                data.VipLimit = CastUtil.ParseInt(row["VipLimit"]);
                data.ADIconName = row["ADIconName"];

                data.DetailType = CastUtil.ParseInt(row["detailType"]);
                // The first ';' segment is the main item, and only the text before its first '_'
                // is read as its id.
                var items = row["Item"].Split(';');
                int arrayLength = items.Length;
                var itemInfo = items[0].Split('_');
                var itemId = CastUtil.ParseUint(itemInfo[0]);
                data.ItemULid = itemId;
                data.ItemTypeId = ItemTypeUtil.ItemULidToTypeId(data.ItemULid);
                data.ItemStar = ItemTypeUtil.GetStarByItemULid(data.ItemULid);
                data.ItemLevel = ItemTypeUtil.GetLevelByItemULid(data.ItemULid);

                data.TimeLimit = CastUtil.ParseInt(row["TimeLimit"]);

                // With exactly two segments, the second sets ItemCount rather than adding an extra
                // item. For "1001;2002_1:5", "2002" is nonzero, so ItemCount is taken from after
                // ':' and becomes 5. Without ':' it is 1, and a zero id leaves it 0. With one
                // segment the loop below does nothing and ItemCount also stays 0.
                if (arrayLength == 2)
                {
                    var item0 = items[1].Split('_');
                    if (CastUtil.ParseUint(item0[0]) != 0)
                    {
                        var item01 = items[1].Split(':');
                        if (item01.Length > 1)
                        {
                            data.ItemCount = CastUtil.ParseInt(items[1].Split(':')[1]);
                        }
                        else
                        {
                            data.ItemCount = 1;
                        }
                    }

                }
                else
                {
                    //额外增加的道具
                    for (int index = 1; index < arrayLength; index++)
                    {
                        var strTempItemInfo = items[index];
                        uint itemUid;
                        uint itemCount;
                        // For "1001;2002_1:3;3003", the extras become uids 2002 and 3003 with
                        // counts 3 and 1. A segment that has '_' but no ':' makes valInfoStr[1]
                        // throw.
                        if (strTempItemInfo.Contains('_'))//使用"_"
                        {
                            var itemInfoStr = strTempItemInfo.Split('_');
                            itemUid = CastUtil.ParseUint(itemInfoStr[0]);
                            var valInfoStr = strTempItemInfo.Split(':');
                            itemCount = CastUtil.ParseUint(valInfoStr[1]);
                            data.ExtraItemUid.Add(itemUid);
                            data.ExtraItemCount.Add(itemCount);
                        }
                        else
                        {
                            itemUid = CastUtil.ParseUint(strTempItemInfo);
                            data.ExtraItemUid.Add(itemUid);
                            data.ExtraItemCount.Add(1);
                        }
                        //获取额外定义的道具信息
                        var dataExtra = ItemBaseCsv.Instance.GetItemData(ItemTypeUtil.ItemULidToTypeId(itemUid));
                        if (dataExtra != null)
                        {
                            data.ExtraItemName.Add( dataExtra.szName);
                            data.ExtraItemIcon.Add(dataExtra.szIcon);
                        }

                    }
                }

                // ItemData may be null when the item table has no such type id; callers that read
                // order or bsl then throw.
                data.ItemData = ItemBaseCsv.Instance.GetItemData(data.ItemTypeId);
                // Dictionary.Add throws ArgumentException on a repeated BizId, so a duplicate row
                // stops the load.
                mDic.Add(data.BizIndex, data);
            }
        }

        /// <summary>
        /// Collects the rows whose item is a head piece in enumeration order and returns the one at
        /// position Count. A Count outside that list throws ArgumentOutOfRangeException.
        /// </summary>
        public ItemBizData GetHeadInRegisterUid(int Count)
        {
            List<ItemBizData> data = new List<ItemBizData>();
            foreach (var item in mDic.Values)
            {
                if (item.ItemData.order == (uint)EEquipOrder.EEO_Head)
                {
                    data.Add(item);
                }
            }
            return data[Count];
        }


        /// <summary>
        /// Scans the pairs linearly instead of indexing by key, and returns the row's Money, or 0
        /// when no row has that BizId.
        /// </summary>
        public uint GetPriceByBizId(uint bizId)
        {
            foreach (var data in mDic)
            {
                if (data.Key == bizId)
                {
                    return data.Value.Money;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns null for an unknown BizId instead of throwing.
        /// </summary>
        public ItemBizData GetItemBizDataByBizId(uint bizId)
        {
            if (mDic.ContainsKey(bizId))
            {
                return mDic[bizId];
            }
            return null;
        }

        /// <summary>
        /// Returns the first row in enumeration order whose item type matches, or null. Several
        /// rows can share a type, and only one of them is returned.
        /// </summary>
        public ItemBizData GetBizIdByItemTypeId(uint itemTypeId)
        {
            foreach (var data in mDic.Values)
            {
                if (data.ItemTypeId == itemTypeId)
                {
                    return data;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns 0 when no row matches, so the result cannot tell an absent item apart from a
        /// real BizId of 0.
        /// </summary>
        public uint GetBizIdByItemULid(uint itemULid)
        {
            foreach (var data in mDic.Values)
            {
                if (data.ItemULid == itemULid)
                {
                    return data.BizIndex;
                }
            }
            return 0;
        }
        /// <summary>
        /// 获取商城道具
        /// </summary>
        public List<ItemBizData> GetShopItems(EItemBizType bizType = EItemBizType.E_ItemBiz_ShopGreatValue)
        {
            List<ItemBizData> ShopItems = new List<ItemBizData>();
            foreach (var customer in mDic)
            {
                if (customer.Value.ItemBizType == bizType)
                {
                    ShopItems.Add(customer.Value);
                }
            }
            return ShopItems;
        }
        /// <summary>
        /// 获取商城道具
        /// </summary>
        public List<ItemBizData> GetShopItems(EEquipOrder[] _order, EItemBizType bizType = EItemBizType.E_ItemBiz_ShopGreatValue)
        {
            // A row is kept when its item's order equals any entry in _order and its bsl equals 4.
            // The break adds a row only once even if _order repeats a value, and an empty _order
            // returns an empty list.
            List<ItemBizData> ShopItems = new List<ItemBizData>();
            foreach (var customer in mDic.Values)
            {
                if (customer.ItemBizType == bizType)
                {
                    for (int i = 0; i < _order.Length; ++i)
                    {
                        if (customer.ItemData.order == (uint)_order[i] && customer.ItemData.bsl == 4)
                        {
                            ShopItems.Add(customer);
                            break;
                        }
                    }
                }
            }
            return ShopItems;
        }
        /// <summary>
        /// 商城属性物品
        /// </summary>
        public List<ItemBizData> GetShopPropItems(EItemBizType bizType = EItemBizType.E_ItemBiz_ShopGreatValue)
        {
            List<ItemBizData> ShopPropItems = new List<ItemBizData>();
            // Matches on E_ItemBiz_Shop and the prop detail type.
            foreach (var customer in mDic.Values)
            {
                if (customer.ItemBizType == EItemBizType.E_ItemBiz_Shop)
                {
                    if (customer.DetailType == (int)EShopItemType.EShopItem_Prop)
                    {
                        ShopPropItems.Add(customer);
                    }
                }
            }
            return ShopPropItems;
        }
        public List<ItemBizData> GetGiftBagItems(EItemGiftBagTpye type)
        {
            List<ItemBizData> giftBagItems = new List<ItemBizData>();

            // E_ItemBiz_AllType returns every gift-bag row. The four named kinds also require
            // DetailType to equal the enum's int value, and any other value returns an empty list.
            switch (type)
            {
            case EItemGiftBagTpye.E_ItemBiz_AllType:
                foreach (var customer in mDic.Values)
                {
                    if (customer.ItemBizType == EItemBizType.E_ItemBiz_GiftBag)
                    {
                        giftBagItems.Add(customer);
                    }
                }
                break;
            case EItemGiftBagTpye.E_ItemBiz_EquipMent:
            case EItemGiftBagTpye.E_ItemBiz_Parts:
            case EItemGiftBagTpye.E_ItemBiz_Experience:
            case EItemGiftBagTpye.E_ItemBiz_Choiceness:
                foreach (var customer in mDic.Values)
                {
                    if (customer.ItemBizType == EItemBizType.E_ItemBiz_GiftBag && customer.DetailType == (int)type)
                    {
                        giftBagItems.Add(customer);
                    }
                }
                break;
            }

            return giftBagItems;
        }

        public List<ItemBizData> GetDailyShopItems(int _week, EItemBizType bizType = EItemBizType.E_ItemBiz_ShopGreatValue)
        {
            // A week of 0 is read as 1, the same value Load passes as the default for the Week
            // column.
            int week = _week == 0 ? 1 : _week;
            List<ItemBizData> DailyShopItems = new List<ItemBizData>();
            foreach (var customer in mDic)
            {
                if (customer.Value.ItemBizType == bizType)
                {
                    if (customer.Value.Week == week)
                    {
                        DailyShopItems.Add(customer.Value);
                    }
                }
            }
            return DailyShopItems;
        }
    }
}
