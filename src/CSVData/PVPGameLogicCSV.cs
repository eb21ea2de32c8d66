/*
 * Loads the GameData/PVPGameLogic table into PVPGameLogicItem rows keyed by Id, and returns a row
 * by its id; the singleton access comes from the CSVBase base class.
 */
namespace CSVData {
    using System.Collections.Generic;

    public class PVPGameLogicCSV : CSVBase<PVPGameLogicCSV> {
        private Dictionary<int, PVPGameLogicItem> mDic = new Dictionary<int, PVPGameLogicItem>();

        protected override void Load() {
            CSVTable table = CSVTableBundle.Load("GameData/PVPGameLogic");
            foreach (CSVTable.RowData data in table.Records) {
                PVPGameLogicItem item = new PVPGameLogicItem();
                item.Id = CastUtil.ParseInt(data["Id"], 0);
                // BattleTime is read from the BattleTimeLength column as a float, with 0 as the
                // fallback.
                item.BattleTime = CastUtil.ParseFloat(data["BattleTimeLength"], 0f);
                item.TargetCount = CastUtil.ParseInt(data["TargetCount"], 0);
                item.WeaponLimit = CastUtil.ParseInt(data["WeaponLimit"], 0);
                this.mDic.Add(item.Id, item);
            }
        }

        /// <summary>
        /// Returns null for an id that has no row, so callers must check the result before using
        /// it.
        /// </summary>
        public PVPGameLogicItem GetItem(int id) {
            if (mDic.ContainsKey(id)) {
                return this.mDic[id];
            }
            return null;
        }

        public class PVPGameLogicItem {
            public float BattleTime;
            public int Id;
            public int TargetCount;
            public int WeaponLimit;
        }

    }
}
