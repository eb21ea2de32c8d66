using System.Collections.Generic;
using Gameplay;

/// <summary>
/// The mercenaries: table "mercenary_info", keyed by the mercenary's item type id (column "Tid"),
/// with its texts, its body shape row (MeshId) and the type id of its default armour.
/// </summary>
public class MercenaryInfoCsv
{
    public class MercenaryInfo
    {
        public uint Tid;
        public int MeshId;
        public uint DefautArmorTypeId;
        public string MercenaryIcon;
        private string mName;
        private string mSpecial;
        private string mMercenaryDesc;

        /// <summary>
        /// Name, Special and MercenaryDesc hold localization keys and return the localized text.
        /// </summary>
        public string Name
        {
            get { return Localization.Get(mName); }
            set { mName = value; }
        }

        public string Special
        {
            get { return Localization.Get(mSpecial); }
            set { mSpecial = value; }
        }

        public string MercenaryDesc
        {
            get { return Localization.Get(mMercenaryDesc); }
            set { mMercenaryDesc = value; }
        }

        /// <summary>
        /// A new item of the default armour type on every read.
        /// </summary>
        public EquipItem DefautArmor
        {
            get { return EquipItem.Create(DefautArmorTypeId); }
        }
    }

    private static MercenaryInfoCsv mInstance;
    private Dictionary<uint, MercenaryInfo> mDic = new Dictionary<uint, MercenaryInfo>();

    public static MercenaryInfoCsv Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new MercenaryInfoCsv();
                mInstance.Load();
            }
            return mInstance;
        }
    }

    private void Load()
    {
        CSVTable table = CSVTableBundle.Load("mercenary_info");
        foreach (CSVTable.RowData row in table.Records)
        {
            MercenaryInfo info = new MercenaryInfo();
            info.Tid = CastUtil.ParseUint(row["Tid"], 0);
            info.MeshId = CastUtil.ParseInt(row["MeshId"], 0);
            info.DefautArmorTypeId = CastUtil.ParseUint(row["DefautArmorTypeId"], 0);
            info.MercenaryIcon = row["MercenaryIcon"];
            info.Name = row["Name"];
            info.Special = row["Special"];
            info.MercenaryDesc = row["MercenaryDesc"];
            // A repeated Tid makes Add throw.
            mDic.Add(info.Tid, info);
        }
    }

    /// <summary>
    /// Returns null when the type id is unknown.
    /// </summary>
    public MercenaryInfo GetMercenaryDataByTid(uint tid)
    {
        MercenaryInfo info;
        return mDic.TryGetValue(tid, out info) ? info : null;
    }
}
