using System.Collections.Generic;
using GameBase;

namespace CSVData
{
    /// <summary>
    /// The drops: table "drop_table", one row per entry, with the drop group (column
    /// "DropGroupId"), the DropType value (column "DropType") and the entry's fields (columns
    /// "dropItemType", "dropItemId", "pickupType" as the PickupObj.PickupType value, "count").
    /// </summary>
    public class DropTable : CSVBase<DropTable>
    {
        private Dictionary<int, Dictionary<DropType, List<DropEntry>>> mDic = new Dictionary<int, Dictionary<DropType, List<DropEntry>>>();

        protected override void Load()
        {
            CSVTable table = CSVTableBundle.Load("drop_table");
            foreach (CSVTable.RowData row in table.Records)
            {
                int groupId = CastUtil.ParseInt(row["DropGroupId"], 0);
                DropType type = (DropType)CastUtil.ParseInt(row["DropType"], 0);
                DropEntry entry = new DropEntry();
                entry.dropItemType = row["dropItemType"];
                entry.dropItemId = row["dropItemId"];
                entry.pickupType = (PickupObj.PickupType)CastUtil.ParseInt(row["pickupType"], 0);
                entry.count = CastUtil.ParseFloat(row["count"], 0);
                if (!mDic.ContainsKey(groupId))
                {
                    mDic.Add(groupId, new Dictionary<DropType, List<DropEntry>>());
                }
                if (!mDic[groupId].ContainsKey(type))
                {
                    mDic[groupId].Add(type, new List<DropEntry>());
                }
                mDic[groupId][type].Add(entry);
            }
        }

        /// <summary>
        /// The entries of a drop group for a drop type, in table order; empty when there are none.
        /// </summary>
        public List<DropEntry> GetDropItems(int dropGroupId, DropType dropType)
        {
            Dictionary<DropType, List<DropEntry>> types;
            List<DropEntry> entries;
            if (mDic.TryGetValue(dropGroupId, out types) && types.TryGetValue(dropType, out entries))
            {
                return new List<DropEntry>(entries);
            }
            return new List<DropEntry>();
        }
    }
}
