/*
 * Loads the "ItemLevelExp" table once into rows keyed by Level and counts them in count. It maps a
 * level to its coin cost or needed experience, and experience back to a level. Level lookups above
 * the top are clamped to a last row. The experience search indexes mDic by level numbers directly,
 * so it expects contiguous levels whose NeedExp rises with Level.
 */
using System.Collections.Generic;
using CSVData;

namespace CSVData
{
    public class ItemLevelExp
    {
        public class ItemLevelExpData
        {
            public uint Level;
            public uint NeedExp;
            public uint CostCoin;
        }

        private static ItemLevelExp mInstance;
        /// <summary>
        /// Number of rows loaded, used as the top level by the clamps below.
        /// </summary>
        public uint count;

        private Dictionary<uint, ItemLevelExpData> mDic = new Dictionary<uint, ItemLevelExpData>();

        public static ItemLevelExp Instance
        {
            get
            {
                if (null == mInstance)
                {
                    mInstance = new ItemLevelExp();
                    mInstance.Load();
                }
                return mInstance;
            }
        }

        private void Load()
        {
            CSVTable exp = CSVTableBundle.Load("ItemLevelExp");
            count = 0;

            foreach (CSVTable.RowData csvRow in exp.Records)
            {
                ItemLevelExpData exp_data = new ItemLevelExpData()
                {
                    Level = CastUtil.ParseUint(csvRow["Level"], 0),
                    NeedExp = CastUtil.ParseUint(csvRow["NeedExp"], 0),
                    CostCoin = CastUtil.ParseUint(csvRow["CostCoin"], 0)
                };
                ++count;
                mDic.Add(exp_data.Level, exp_data);
            }
        }

        /// <summary>
        /// Levels above count use the row keyed count, so with 60 rows level 75 costs the same as
        /// level 60. Other levels without a row give 0.
        /// </summary>
        public uint GetUnitMaterialCostByLevel(uint level)
        {
            if (level > count)
            {
                return mDic[count].CostCoin;
            }

            if (mDic.ContainsKey(level))
                return mDic[level].CostCoin;

            return 0;
        }

        /// <summary>
        /// Coins a card without experience is worth, as EquipItem.ItemMoneyValue prices a card.
        /// </summary>
        public uint DefaultCardCoinValue { get { return GetUnitMaterialCostByLevel(GetItemLevelByExp(0)); } }

        /// <summary>
        /// Clamps one level lower than the cost lookup: any level above count - 1 returns the
        /// NeedExp of the row keyed count - 1.
        /// </summary>
        public uint GetItemExpByLevel(uint level)
        {
            if (level > count - 1)
            {
                return mDic[count - 1].NeedExp;
            }

            if (mDic.ContainsKey(level))
                return mDic[level].NeedExp;

            return 0;
        }

        /// <summary>
        /// Finds the highest level whose NeedExp is at most exp. Within five levels of middle it
        /// scans linearly; otherwise it recurses on the upper or lower range. With 60 rows, middle
        /// is 30, l is 25 and r is 35. An exp between NeedExp of levels 32 and 33 scans 30 to 32
        /// and returns 32. An exp at or above NeedExp of 35 recurses with begin 30, middle 44 and
        /// end 59.
        /// </summary>
        public uint GetItemLevelByExp(uint exp, int begin = 1, int middle = -1, int end = 59)
        {
            if (middle == -1)
            {
                middle = (int)count / 2;
            }

            if (exp >= mDic[(uint)end].NeedExp)
                return (uint)end;

            int mul = middle - 5;
            int mur = middle + 5;
            int l = mul <= 1 ? 1 : mul;
            int r = mur > count ? (int)count : mur;
            begin = begin <= 1 ? 1 : begin;
            end = end <= 1 ? 1 : end;

            if (exp == mDic[(uint)middle].NeedExp)
                return (uint)middle;

            if (exp > mDic[(uint)middle].NeedExp)
            {
                if (exp < mDic[(uint)r].NeedExp)
                {
                    int lv = middle;
                    while (lv + 1 < r && exp >= mDic[(uint)(lv + 1)].NeedExp)
                        ++lv;
                    return (uint)lv;
                }

                return GetItemLevelByExp(exp, middle, (end - middle) / 2 + middle, end);
            }
            else
            {
                if (exp > mDic[(uint)l].NeedExp)
                {
                    int lv = l;
                    while (lv + 1 < middle && exp >= mDic[(uint)(lv + 1)].NeedExp)
                        ++lv;
                    return (uint)lv;
                }

                return GetItemLevelByExp(exp, begin, middle / 2, middle);
            }
        }
    }
}
