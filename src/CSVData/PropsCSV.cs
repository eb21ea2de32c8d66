/*
 * Loads the GameData/PropsCSV table into PropsData rows keyed by their Tid, through a single
 * instance that is created lazily. It then filters those rows for the PVP list and for each
 * outland type. PropsData sorts by SortKey, so the type-filtered list comes back in ascending
 * SortKey order. The PVP list keeps the dictionary's enumeration order.
 */
namespace CSVData {
    using System;
    using System.Collections.Generic;

    public class PropsData : IComparable<PropsData> {
        public uint ItemTypeId;
        public int BuyCoin;
        public int BuyMoney;
        public int MinOutlandId;
        public bool IsNoEndRandom;
        public bool IsPVPRandom;
        public bool IsMain;
        public bool IsElite;
        public bool IsNoEnd;
        public bool IsPVP;
        public int SortKey;
        public int PVPTickInCount;
        public int PVETickInCount;

        /// <summary>
        /// Compares by SortKey in ascending order, which list.Sort in GetPropsDataById relies on.
        /// Rows with equal keys have no fixed order, because List.Sort is not a stable sort.
        /// </summary>
        public int CompareTo(PropsData other) {
            return this.SortKey.CompareTo(other.SortKey);
        }
    }

    public class PropsCsv {
        private static PropsCsv mInstance;
        private Dictionary<uint, PropsData> mDic = new Dictionary<uint, PropsData>();

        public static PropsCsv Instance {
            get {
                if (mInstance == null) {
                    mInstance = new PropsCsv();
                    mInstance.Load();
                }
                return mInstance;
            }
        }

        private void Load() {
            CSVTable table = CSVTableBundle.Load("GameData/PropsCSV");
            foreach (CSVTable.RowData rowData in table.Records) {
                // Each flag is true only when its column parses to exactly 1. The MinGoodguyId
                // column supplies MinOutlandId.
                PropsData item = new PropsData {
                    ItemTypeId = CastUtil.ParseUint(rowData["Tid"], 0),
                    BuyCoin = CastUtil.ParseInt(rowData["CoinCost"], 0),
                    BuyMoney = CastUtil.ParseInt(rowData["CashCost"], 0),
                    MinOutlandId = CastUtil.ParseInt(rowData["MinGoodguyId"], 0),
                    IsNoEndRandom = CastUtil.ParseInt(rowData["IsNoEndRandom"], 0) == 1
                };
                item.IsNoEndRandom = CastUtil.ParseInt(rowData["IsNoEndRandom"], 0) == 1;
                item.IsMain = CastUtil.ParseUint(rowData["IsMain"], 0) == 1;
                item.IsElite = CastUtil.ParseInt(rowData["IsElite"], 0) == 1;
                item.IsNoEnd = CastUtil.ParseInt(rowData["IsNoEnd"], 0) == 1;
                item.IsPVP = CastUtil.ParseInt(rowData["IsPVP"], 0) == 1;
                item.SortKey = CastUtil.ParseInt(rowData["SortKey"], 0);
                item.PVPTickInCount = CastUtil.ParseInt(rowData["PVPTickInCount"], 0);
                item.PVETickInCount = CastUtil.ParseInt(rowData["PVETickInCount"], 0);
                // ItemTypeId is the dictionary key, so a repeated Tid makes Add throw.
                this.mDic.Add(item.ItemTypeId, item);
            }
        }

        public List<PropsData> GetPvpProps() {
            List<PropsData> list = new List<PropsData>();
            foreach (PropsData data in this.mDic.Values) {
                if (data.IsPVP) {
                    list.Add(data);
                }
            }
            return list;
        }

        /// <summary>
        /// Keeps rows whose MinOutlandId is at most _outlandId, then selects them by type.
        /// StoryChallenge needs IsNoEnd, Multiplayer and Pvp need IsMain, and EliteCopy needs
        /// IsElite; any other type returns an empty list. For example, with _outlandId 3, a row
        /// with MinOutlandId 5 is dropped even when its flag matches.
        /// </summary>
        public List<PropsData> GetPropsDataById(int _outlandId, EOutlandType _type) {
            List<PropsData> list = new List<PropsData>();
            foreach (PropsData data in this.mDic.Values) {
                if (data.MinOutlandId <= _outlandId) {
                    // Each branch either ends with continue or is the last check, so a row is
                    // added at most once per call.
                    if (_type == EOutlandType.StoryChallenge && data.IsNoEnd) {
                        list.Add(data);
                        continue;
                    }
                    if (_type == EOutlandType.Multiplayer && data.IsMain) {
                        list.Add(data);
                        continue;
                    }
                    if (_type == EOutlandType.EliteCopy && data.IsElite) {
                        list.Add(data);
                        continue;
                    }
                    if (_type == EOutlandType.Pvp && data.IsMain) {
                        list.Add(data);
                    }
                }
            }
            list.Sort();
            return list;
        }

        /// <summary>
        /// Scans every value for a matching ItemTypeId and returns null when none matches.
        /// </summary>
        public PropsData GetPropsDataByTid(uint Tid) {
            foreach (PropsData data in this.mDic.Values) {
                if (data.ItemTypeId == Tid) {
                    return data;
                }
            }
            return null;
        }
    }
}
