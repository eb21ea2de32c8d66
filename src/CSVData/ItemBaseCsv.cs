/*
 * Reads the "item/ItemBase" table once into a dictionary of item records keyed by item id, behind
 * a lazily created singleton, and answers lookups over that dictionary. Most queries are linear
 * scans over every record, filtered by classId, order, family, genus or grade, and return the
 * first match or a filtered list. Several queries also ask GameContext's game center which items
 * the player owns or wears. CmpareEquip puts worn items before unworn ones and is the sort used
 * for the equipment lists.
 */
using System;
using System.Collections.Generic;
using Gameplay;

namespace CSVData
{
    public class ItemBaseCsv
    {
        /// <summary>
        /// Created and filled on the first read of Instance; every later read returns this same
        /// object.
        /// </summary>
        private static ItemBaseCsv mInstance;

        /// <summary>
        /// Holds one record per row, keyed by the parsed "id" column; all lookups below read only
        /// this map.
        /// </summary>
        private Dictionary<uint, ItemBaseData> mDic = new Dictionary<uint, ItemBaseData>();

        private const string tableName = "ItemBase";

        private ItemBaseCsv()
        {
        }

        /// <summary>
        /// The first access builds the instance and runs load() before returning, so callers always
        /// get a fully populated dictionary.
        /// </summary>
        public static ItemBaseCsv Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new ItemBaseCsv();

                    mInstance.load();
                }

                return mInstance;
            }
        }

        public Dictionary<uint, ItemBaseData> Dic
        {
            get { return mDic; }
        }

        //load all
        void load()
        {
            // Each record is read by column name, and each column is turned into one field of
            // ItemBaseData; the numeric columns go through CastUtil with a fallback argument.
            CSVTable table = CSVTableBundle.Load("item/ItemBase");
            foreach (var v in table.Records)
            {
                ItemBaseData data = new ItemBaseData();
                data.id = CastUtil.ParseUint(v["id"], 1);
                data.Name(v["name"]);
                data.BaseDescribe(v["BaseDescribe"]);
                data.classId = CastUtil.ParseUint(v["type"], 0);
                data.order = CastUtil.ParseUint(v["typefamily"], 0);
                data.family = CastUtil.ParseUint(v["family"], 0);
                data.genus = CastUtil.ParseUint(v["genus"], 0);
                data.starLev = CastUtil.ParseUint(v["starLev"], 0);
                data.minLevel = CastUtil.ParseUint(v["minLevel"], 0);
                data.grade = CastUtil.ParseUint(v["grade"], 0);
                data.maxLevel = CastUtil.ParseUint(v["maxLevel"], 0);
                data.maxStackCount = CastUtil.ParseUint(v["StackSize"], 0);
                data.caraPrice = CastUtil.ParseUint(v["CaraPrice"], 0);
                data.icon = v["icon"];
                data.IconBig = v["IconBig"];
                data.ItemType = v["ItemType"];
                data.Icon = v["Icon"];
                data.Style(v["Style"]);

                // SellID is scaled only for ids that ItemTypeUtil classes as property items, so a
                // cell of 250 becomes 2.5 for them and stays 250 for every other item.
                if (ItemTypeUtil.IsPropertyItem(data.id))
                {
                    data.SellID = CastUtil.ParseFloat(v["SellID"], 0) / 100.0f;
                }
                else
                {
                    data.SellID = CastUtil.ParseFloat(v["SellID"], 0);
                }

                data.BuyID = CastUtil.ParseFloat(v["BuyID"], 0);
                data.ItemShow = CastUtil.ParseUint(v["ItemShow"], 0);
                data.StrengthPre = CastUtil.ParseUint(v["StrengthPre"], 0);
                // Skin holds a model and an optional level split by a comma: "12,3" gives Model 12
                // and ModelLevel 3, while "12" sets only Model and leaves ModelLevel as it was.
                data.Model = CastUtil.ParseInt(v["Skin"].Split(',')[0], 0);

                if (v["Skin"].Split(',').Length > 1)
                {
                    data.ModelLevel = CastUtil.ParseInt(v["Skin"].Split(',')[1], 0);
                }

                data.SexReq = CastUtil.ParseInt(v["SexReq"], 0);
                data.TyreReq = CastUtil.ParseInt(v["TyreReq"], 0);
                data.UseLevelTerm = CastUtil.ParseFloat(v["UseLevelTerm"], 0);

                // AIReq is a semicolon list with an optional trailing semicolon; an empty cell
                // still produces a one-element array holding 0, so nAIReq is never null after
                // loading.
                if (!string.IsNullOrEmpty(v["AIReq"]))
                {
                    string aiReq = v["AIReq"];
                    // The trailing separator is cut first so that "5;7;9;" splits into three parts
                    // rather than four with an empty last part.
                    if (aiReq.EndsWith(";"))
                    {
                        aiReq = aiReq.Substring(0, aiReq.Length - 1);
                    }

                    string[] td1 = aiReq.Split(';');

                    if (td1.Length > 1)
                    {
                        data.nAIReq = new UInt32[td1.Length];
                        // The loop steps by two, so for "5;7;9" the array has length 3 with [0]=5
                        // and [2]=9, while [1] keeps its default 0.
                        for (int i = 0; i < td1.Length; i = i + 2)
                        {
                            data.nAIReq[i] = CastUtil.ParseUint(td1[i], 0);
                        }
                    }
                    else
                    {
                        data.nAIReq = new UInt32[1];
                        {
                            data.nAIReq[0] = CastUtil.ParseUint(td1[0], 0);
                        }
                    }
                }
                else
                {
                    data.nAIReq = new UInt32[1];
                }

                data.Icon2 = v["Icon2"];
                data.btd = v["btd"];
                data.bsl = CastUtil.ParseUint(v["bsl"], 0);
                data.ValidSeconds = CastUtil.ParseUint(v["ValidSeconds"], 0);
                data.FullPathUri = v["FullPathUri"];
                data.ImageAnim = CastUtil.ParseInt(v["ImageAnim"], 0);
                data.LWeaponID = CastUtil.ParseInt(v["LWeaponID"], 0);
                data.RWeaponID = CastUtil.ParseInt(v["RWeaponID"], 0);
                data.Param1 = CastUtil.ParseFloat(v["Param1"], 0);
                data.Param2 = CastUtil.ParseFloat(v["Param2"], 0);
                data.wEquipType = CastUtil.ParseInt(v["wEquipType"], 0);
                data.GradeSprite = v["GradeSprite"];
                data.Back = v["Back"];
                data.PinZhiName = v["PinZhiName"];
                data.bte = v["bte"];
                data.ItemEffectId = CastUtil.ParseInt(v["ItemEffectId"], 0);
                data.CoolDown = CastUtil.ParseFloat(v["CoolDown"], 0);
                data.SuitType = CastUtil.ParseUint(v["SuitType"], 0);
                data.IsSuit = CastUtil.ParseInt(v["IsSuit"], 0);
                data.nnsText = v["nns"];
                data.nnuText = v["nnu"];

                // Dictionary.Add throws on a repeated id, so a duplicate row stops loading at that
                // row.
                mDic.Add(data.id, data);
            }
        }

        /// <summary>
        /// Matches on order alone, across all classIds, then sorts the matches with CmpareEquip.
        /// That comparer returns 0 for ties and List.Sort is not stable, so the order among equal
        /// items is not fixed.
        /// </summary>
        public List<ItemBaseData> GetSpecialArmor(EEquipOrder _Order)
        {
            List<ItemBaseData> list = new List<ItemBaseData>();
            foreach (ItemBaseData data in mDic.Values)
            {
                if (data.order == ((uint) _Order))
                {
                    list.Add(data);
                }
            }
            list.Sort((a, b) => new CmpareEquip().Compare(a, b));
            return list;
        }

        //获得图鉴类装备列表
        public List<ItemBaseData> GetAllImage()
        {
            // Applies the same filter and sort as GetSpecialArmor, with the order fixed to
            // EQUIP_ORDER_XIANGQING.
            List<ItemBaseData> list = new List<ItemBaseData>();
            foreach (ItemBaseData data in mDic.Values)
            {
                if (data.order == (uint) EEquipOrder.EQUIP_ORDER_XIANGQING)
                {
                    list.Add(data);
                }
            }
            list.Sort((a, b) => new CmpareEquip().Compare(a, b));
            return list;
        }

        public ItemBaseData GetItemData(uint itemTypeId)
        {
            // Returns null for an id with no row, so callers must check the result before using
            // it.
            if (mDic.ContainsKey(itemTypeId))
            {
                return mDic[itemTypeId];
            }
            return null;
        }

        public ItemBaseData GetHeadByGenus(EEquipOrder _order, uint _itemGenus)
        {
            // Returns the first armor record whose order and genus both match, in dictionary
            // enumeration order, or null if none does.
            foreach (ItemBaseData data in mDic.Values)
            {
                if (data.classId == (uint) ClassId.Armor)
                {
                    if (data.order == ((uint) _order) && data.genus == _itemGenus)
                    {
                        return data;
                    }
                }
            }

            return null;
        }

        //获得没拥有的头厢或者头像框所有数据
        public List<ItemBaseData> GetNotHaveHeadOrFrame(EEquipOrder _order)
        {
            List<ItemBaseData> list = new List<ItemBaseData>();
            // The owned list is chosen by order: head items or border items from the game center;
            // for any other order it stays null.
            List<EquipItem> have = null;
            if (_order == EEquipOrder.EQUIP_ORDER_SPIRIT_HEAD)
            {
                have = GameContext.GetGameCenter().GetMePKHeadDataList();
            }
            else if (_order == EEquipOrder.EQUIP_ORDER_SPIRIT_BORDER)
            {
                have = GameContext.GetGameCenter().GetMePKBorderDataList();
            }

            // Keeps armor records of the requested order whose id appears in no owned EquipItem.
            // Each candidate is compared against the whole owned list.
            foreach (ItemBaseData data in mDic.Values)
            {
                if (data.classId != (uint) ClassId.Armor || data.order != ((uint) _order))
                {
                    continue;
                }

                bool flag = true;
                foreach (EquipItem data2 in have)
                {
                    if (data.id == data2.itemTypeId)
                    {
                        flag = false;
                        break;
                    }
                }

                if (flag)
                {
                    // Owned-check survivors are then dropped when VIP is not open and the item's
                    // biz entry has a positive VipLimit.
                    ItemBizTemplate.ItemBizData ibd = ItemBizTemplate.Instance.GetBizIdByItemTypeId(data.id);
                    //非VIP不可显示VIP头框
                    if (!GameContext.GetGameCenter().VipIsOpen && ibd.VipLimit > 0)
                    {
                        continue;
                    }

                    list.Add(data);
                }
            }
            return list;
        }

        //获得没拥有的图鉴装备列表
        public List<ItemBaseData> GetNotHaveImageIcom(EEquipOrder _order)
        {
            List<ItemBaseData> list = new List<ItemBaseData>();

            List<EquipItem> have = null;
            // The owned list is loaded only for EQUIP_ORDER_XIANGQING; for any other order it
            // stays null.
            if (_order == EEquipOrder.EQUIP_ORDER_XIANGQING)
            {
                have = GameContext.GetGameCenter().GetImageIcomData();
            }

            // Keeps armor records of the requested order that the owned list does not contain,
            // with no VIP filter and no sorting.
            foreach (ItemBaseData data in mDic.Values)
            {
                if (data.classId != (uint) ClassId.Armor || data.order != ((uint) _order))
                {
                    continue;
                }

                bool flag = true;
                foreach (EquipItem data2 in have)
                {
                    if (data.id == data2.itemTypeId)
                    {
                        flag = false;
                        break;
                    }
                }

                if (flag)
                {
                    list.Add(data);
                }
            }

            return list;
        }

        //获得挂机卡片数据
        public ItemBaseData GetSweepCardData()
        {
            // Rows with classId 0 are the same group the coin lookups below search; this returns
            // the first one whose family is ExpCoinSS.
            foreach (ItemBaseData data in mDic.Values)
            {
                if (data.classId == 0)
                {
                    if (data.family == (uint) EEXPCoinType.ExpCoinSS)
                    {
                        return data;
                    }
                }
            }

            return null;
        }

        public List<ItemBaseData> GetWeaponData(EIllustrationsType type)
        {
            List<ItemBaseData> list = new List<ItemBaseData>();
            // Collects every weapon-class record whose order is 0 or one of the listed EQUIP_ORDER
            // values, in dictionary enumeration order.
            foreach (ItemBaseData data in mDic.Values)
            {
                if (data.classId == (uint) ClassId.Weapon)
                {
                    if (data.order == 0 || data.order == (uint) EQUIP_ORDER.Xianqiong ||
                        data.order == (uint) EQUIP_ORDER.Zhushi ||
                        data.order == (uint) EQUIP_ORDER.Lingying || data.order == (uint) EQUIP_ORDER.Xiaoao ||
                        data.order == (uint) EQUIP_ORDER.Xianqiong || data.order == (uint) EQUIP_ORDER.Lingdi ||
                        data.order == (uint) EQUIP_ORDER.Qiyuan)
                    {
                        list.Add(data);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// A general first-match lookup on classId, order and family together; it returns null when
        /// no record matches.
        /// </summary>
        public ItemBaseData GetItem(uint classId, uint order, uint family)
        {
            foreach (ItemBaseData data in mDic.Values)
            {
                if (data.classId == classId)
                {
                    if (data.order == order && data.family == family)
                    {
                        return data;
                    }
                }
            }

            return null;
        }


        ///<summary>
        ///获得固定强化材料
        ///</summary>
        public ItemBaseData GetCompUpMaterials(EEquipOrder equipOrder, EEquipHole hole, int grade)
        {
            // Material records match on order, on the hole cast as the family, and on grade. grade
            // is compared as long against the uint field, so a negative argument never matches.
            foreach (ItemBaseData data in mDic.Values)
            {
                if (data.classId == (uint) ClassId.Metarial)
                {
                    if (data.order == ((uint) equipOrder) && data.family == ((uint) hole) &&
                        data.grade == grade)
                    {
                        return data;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the icon of the first classId-0 record whose family equals the coin family, and
        /// returns an empty string when there is none.
        /// </summary>
        public string GetMoneyIconName(ECoinFamily _coinFamily)
        {
            foreach (ItemBaseData data in mDic.Values)
            {
                if (data.classId == 0)
                {
                    if (data.family == ((uint) _coinFamily))
                    {
                        return data.icon;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Same search as GetMoneyIconName, but it returns the record's Name() instead of its icon.
        /// </summary>
        public string GetMoneyName(ECoinFamily _coinFamily)
        {
            foreach (ItemBaseData data in mDic.Values)
            {
                if (data.classId == 0)
                {
                    if (data.family == ((uint) _coinFamily))
                    {
                        return data.Name();
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the count of the treasure-box item from the player's worn-item data and converts
        /// it from SecureUInt to a plain uint. It yields 0 when the player has no such entry.
        /// </summary>
        public uint GetTreasureBoxNumber()
        {
            uint itemId = GetTreasureBoxUniqueId();
            EquipItem id = GameContext.GetGameCenter().GetWearData().GetMeWearItemData(itemId);
            SecureUInt td;
            if (id != null)
            {
                td = id.itemValue;
            }
            else
            {
                td = SecureUInt.MakeUInt32_t(0);
            }
            return SecureUInt.UInt32_t_TO_UInt32(td);
        }

        /// <summary>
        /// Returns null if the table has no row for the composed treasure-box id.
        /// </summary>
        public ItemBaseData GetTreasureBoxData()
        {
            uint itemId = GetTreasureBoxUniqueId();
            return GetItemData(itemId);
        }

        /// <summary>
        /// Builds the id from material class, expend type, GOZZ_EXP family, star EES1 and item
        /// XYZP_LING, so GetTreasureBoxNumber and GetTreasureBoxData always agree on which item
        /// they mean.
        /// </summary>
        public uint GetTreasureBoxUniqueId()
        {
            return ItemTypeUtil.MakeItemUniqueId((uint)ClassId.Metarial, (uint)MATERIAL_TYPE.EXPEND,
                (uint)MATERIAL_FAMILY.GOZZ_EXP, 0, EEquipStar.EES1, (uint)MATERIAL_ITEM.XYZP_LING);
        }

        /// <summary>
        /// The parameterless overload runs the same search as GetMoneyIconName(ECoinFamily) with
        /// the family fixed to QIXIACOIN.
        /// </summary>
        public string GetMoneyIconName()
        {
            foreach (KeyValuePair<uint, ItemBaseData> item in mDic)
            {
                if (item.Value.classId == 0)
                {
                    if (item.Value.family == ((uint) ECoinFamily.QIXIACOIN))
                    {
                        return item.Value.icon;
                    }
                }
            }

            return string.Empty;
        }

        //根据ID获得图标名称
        public string GetIconByItemId(uint itemId, bool isWide = false)
        {
            // isWide selects IconBig instead of icon. An unknown id gives an empty string, not
            // null.
            if (mDic.ContainsKey(itemId))
            {
                if (isWide)
                {
                    return mDic[itemId].IconBig;
                }
                return mDic[itemId].icon;
            }

            return string.Empty;
        }

        //装备排列规则
        //    有继承关系：主将标记>已装备>未拥有
        //无继承关系：已装备>未拥有
        public class CmpareEquip : IComparer<ItemBaseData>
        {
            public int Compare(ItemBaseData a, ItemBaseData b)
            {
                EquipItem newa = new EquipItem(a.id);
                EquipItem newb = new EquipItem(b.id);

                if (GameContext.GetGameCenter().GetWearData().GetMeWearItemData(newa.itemTypeId) != null)
                {
                    if (GameContext.GetGameCenter().GetWearData().GetMeWearItemData(newb.itemTypeId) != null)
                    {
                        // When both are worn, an item flagged new comes first. If both or neither
                        // are new, they rank equal.
                        return newa.IsNewItem() == newb.IsNewItem() ? 0 : newa.IsNewItem() ? -1 : 1;
                    }
                }

                // Reached unless both items are worn: a worn item ranks before an unworn one, and
                // two unworn items rank equal.
                return GameContext.GetGameCenter().GetWearData().GetMeWearItemData(newa.itemTypeId) != null
                    ? -1
                    : (GameContext.GetGameCenter().GetWearData().GetMeWearItemData(newb.itemTypeId) != null ? 1 : 0);
            }
        }
    }
}
