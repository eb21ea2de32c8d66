using System.Collections.Generic;

namespace CSVData
{
    /// <summary>
    /// Star-up steps of equipment: table "equip_star_up", keyed by star level (column "StarLevel"),
    /// with the highest equipment level that star allows.
    /// </summary>
    public class EquipStarUpCsv : CSVBase<EquipStarUpCsv>
    {
        public class EquipStarUpData
        {
            public uint StarLevel;
            public uint EquipLevelLimit;
            /// <summary>
            /// Pieces a mercenary spends to reach this star (column "StarUpPieces").
            /// </summary>
            public uint StarUpPieces;
        }

        private Dictionary<uint, EquipStarUpData> mDic = new Dictionary<uint, EquipStarUpData>();

        protected override void Load()
        {
            CSVTable table = CSVTableBundle.Load("equip_star_up");
            foreach (CSVTable.RowData row in table.Records)
            {
                EquipStarUpData data = new EquipStarUpData();
                data.StarLevel = CastUtil.ParseUint(row["StarLevel"], 0);
                data.EquipLevelLimit = CastUtil.ParseUint(row["EquipLevelLimit"], 0);
                data.StarUpPieces = CastUtil.ParseUint(row["StarUpPieces"], 0);
                // A repeated StarLevel makes Add throw.
                mDic.Add(data.StarLevel, data);
            }
        }

        /// <summary>
        /// Returns null when the star level is unknown.
        /// </summary>
        public EquipStarUpData GetEquipStarUpData(uint starLevel)
        {
            EquipStarUpData data;
            return mDic.TryGetValue(starLevel, out data) ? data : null;
        }
    }
}
