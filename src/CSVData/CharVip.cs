using System.Collections.Generic;

namespace CSVData
{
    /// <summary>
    /// The VIP levels: table "char_vip", keyed by VIP level (column "VIP"), with the level's icon,
    /// the localization key of its feature text (column "VipDesc") and, per welfare tab type t,
    /// the daily entry limit in column "EnterLimit" + t.
    /// </summary>
    public class CharVip : CSVBase<CharVip>
    {
        public class VipInfo : IEndlessDataProvider
        {
            public int VIP;
            public string Icon;
            private string mVipDesc;

            public string VipDesc
            {
                get { return Localization.Get(mVipDesc); }
                set { mVipDesc = value; }
            }

            public object GetData()
            {
                return this;
            }
        }

        private CSVTable mTable;
        private Dictionary<int, VipInfo> mDic = new Dictionary<int, VipInfo>();

        protected override void Load()
        {
            mTable = CSVTableBundle.Load("char_vip");
            foreach (CSVTable.RowData row in mTable.Records)
            {
                VipInfo info = new VipInfo();
                info.VIP = CastUtil.ParseInt(row["VIP"], 0);
                info.Icon = row["Icon"];
                info.VipDesc = row["VipDesc"];
                // A repeated VIP level makes Add throw.
                mDic.Add(info.VIP, info);
            }
        }

        /// <summary>
        /// Returns null when the level is unknown.
        /// </summary>
        public VipInfo GetVIPInfoByVipLevel(int vipLevel)
        {
            VipInfo info;
            return mDic.TryGetValue(vipLevel, out info) ? info : null;
        }

        /// <summary>
        /// The entry limit of a welfare tab type at a VIP level; 0 when the level or the column is
        /// missing or empty.
        /// </summary>
        public int GetEnterLimit(int tabType, int vipLevel)
        {
            if (!mTable.IsExistKey(vipLevel))
            {
                return 0;
            }
            return CastUtil.ParseInt(mTable[vipLevel]["EnterLimit" + tabType], 0);
        }
    }
}
