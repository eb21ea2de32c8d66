/*
 * Loads the "OutlandStarBox" table once, when Instance is first read, into a dictionary keyed by
 * each row's Index. Both lookups then scan every stored row and compare the outland type and
 * group, plus the star count for a single-row lookup. Loading happens only inside Instance, so
 * rows are present before any lookup runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CSVData
{
    public class StarBoxData
    {
        public int Index;
        public EOutlandType Type;
        public int Group;
        public int StarNum;
        public uint BoxId;
        public int bitIndex;
    }

    public class OutlandStarBoxCsv
    {
        public OutlandStarBoxCsv() { }

        private static OutlandStarBoxCsv mInstance = null;
        public static OutlandStarBoxCsv Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new OutlandStarBoxCsv();
                    mInstance.Load();
                }
                return mInstance;
            }
        }

        private Dictionary<int, StarBoxData> mDic = new Dictionary<int, StarBoxData>();
        /// <summary>
        /// Returns the live dictionary rather than a copy, so any change a caller makes is seen by
        /// both lookup methods.
        /// </summary>
        public Dictionary<int, StarBoxData> Dic { get { return mDic; } }

        private void Load()
        {
            var csv = CSVTableBundle.Load("OutlandStarBox");
            foreach (var record in csv.Records)
            {
                var data = new StarBoxData();
                data.Index = CastUtil.ParseInt(record["Index"], -1);
                data.Type = (EOutlandType)CastUtil.ParseInt(record["Type"]);
                data.Group = CastUtil.ParseInt(record["Group"]);
                data.StarNum = CastUtil.ParseInt(record["StarNum"]);
                data.BoxId = CastUtil.ParseUint(record["BoxId"]);
                data.bitIndex = CastUtil.ParseInt(record["bitIndex"]);
                // Dictionary.Add throws on a repeated key, so two rows with the same Index stop
                // the load partway.
                mDic.Add(data.Index, data);

            }
        }

        /// <summary>
        /// Returns the first row matching type, group and star count in the dictionary's
        /// enumeration order, or null if none matches. For example, type T, group 2 and star 3
        /// returns only a row holding exactly those three values.
        /// </summary>
        public StarBoxData GetBoxDataBy(EOutlandType type, int group, int star)
        {
            foreach (var item in mDic.Values)
            {
                if (item.Type == type && item.Group == group && item.StarNum == star)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a new list on each call, so it is empty rather than null when no row has this
        /// type and group.
        /// </summary>
        public List<StarBoxData> GetInfo(EOutlandType type, int group)
        {
            List<StarBoxData> list = new List<StarBoxData>();
            foreach (var item in mDic.Values)
            {
                if (item.Type == type && item.Group == group)
                {
                    list.Add(item);
                }
            }
            return list;
        }
    }
}
