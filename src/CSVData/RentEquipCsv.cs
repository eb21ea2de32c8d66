/*
 * Loads the RentEquip table once into a list in file order and answers rental lookups on it: all
 * rows for an item, the Index for an item id, the item id for an Index, and the gold or ticket
 * cost of an item. Instance creates and loads the table on first access. Each lookup is a linear
 * scan, and the methods that return a single result take the first matching row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CSVData;
using UnityEngine;

namespace CSVData
{
    public class RentEquipCsv
    {
        private static RentEquipCsv mInstance;

        public static RentEquipCsv Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new RentEquipCsv();
                    mInstance.Load();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Rows keep table order, which decides which row wins when an item id or Index repeats.
        /// </summary>
        private List<RentEquipInfo> RentEquipData = new List<RentEquipInfo>();

        private void Load()
        {
            var csv = CSVTableBundle.Load("RentEquip");
            foreach (var row in csv.Records)
            {
                RentEquipInfo info = new RentEquipInfo();
                info.Index = CastUtil.ParseInt(row["Index"], 0);
                info.ItemId = CastUtil.ParseInt(row["ItemId"], 0);
                info.Cost1 = CastUtil.ParseInt(row["Cost1"], 0);
                info.Cost2 = CastUtil.ParseInt(row["Cost2"], 0);
                RentEquipData.Add(info);
            }
        }

        /// <summary>
        /// Returns a new list of every row whose ItemId equals ulid, or an empty list when none
        /// match; the row objects themselves are shared with the table.
        /// </summary>
        public List<RentEquipInfo> BuyInfo(uint ulid)
        {
            List<RentEquipInfo> buyInfo = new List<RentEquipInfo>();
            foreach (var data in RentEquipData)
            {
                if (data.ItemId == ulid)
                {
                    buyInfo.Add(data);
                }
            }                
            return buyInfo;
        }

        /// <summary>
        /// A row whose own Index is 0 cannot be told apart from a miss.
        /// </summary>
        public uint GetRentEquipIndex(uint ulid)
        {
            //index = 0，小表没找到此ulid
            for (int i = 0; i < RentEquipData.Count; ++i)
            {
                if (ulid == RentEquipData[i].ItemId)
                {
                    return (uint)RentEquipData[i].Index;
                }
            }
            return 0;
        }

        /// <summary>
        /// A row whose own ItemId is 0 cannot be told apart from a miss.
        /// </summary>
        public uint GetRentEquipUlid(uint index)
        {
            //ulid = 0，小表没找到此index
            for (int i = 0; i < RentEquipData.Count; ++i)
            {
                if (index == RentEquipData[i].Index)
                {
                    return (uint)RentEquipData[i].ItemId;
                }
            }
            return 0;
        }

        /// <summary>
        /// Gold reads Cost1 and Ticket reads Cost2; any other coin type skips the scan and returns
        /// 0.
        /// </summary>
        public int RentEquipCost(uint ulid, ECoinFamily type)
        {
            //Cost = 0，小表没找到此物品
            if (type == ECoinFamily.ECF_Gold)
            {
                for (int i = 0; i < RentEquipData.Count; ++i)
                {
                    if (ulid == RentEquipData[i].ItemId)
                    {
                        return RentEquipData[i].Cost1;
                    }
                }
            }
            else if (type == ECoinFamily.ECF_Ticket)
            {
                for (int i = 0; i < RentEquipData.Count; ++i)
                {
                    if (ulid == RentEquipData[i].ItemId)
                    {
                        return RentEquipData[i].Cost2;
                    }
                }
            }
            return 0;
        }

        public class RentEquipInfo : IEndlessDataProvider
        {
            public int Index;
            public int ItemId;
            public int Cost1;
            public int Cost2;
            /// <summary>
            /// Hands the row itself to IEndlessDataProvider consumers.
            /// </summary>
            public object GetData()
            {
                return this;
            }
        }
    }
  }
