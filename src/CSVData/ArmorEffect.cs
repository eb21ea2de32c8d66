using System.Collections.Generic;

namespace CSVData
{
    /// <summary>
    /// The armor effects: table "armor_effect", one row per effect type (column "Type") and level
    /// (column "Level"), with the skill's name and description keys.
    /// </summary>
    public class ArmorEffect : CSVBase<ArmorEffect>
    {
        private Dictionary<ArmorEffectType, Dictionary<int, ArmorEffectData>> mDic = new Dictionary<ArmorEffectType, Dictionary<int, ArmorEffectData>>();

        protected override void Load()
        {
            CSVTable table = CSVTableBundle.Load("armor_effect");
            foreach (CSVTable.RowData row in table.Records)
            {
                ArmorEffectData data = new ArmorEffectData();
                data.Type = (ArmorEffectType)CastUtil.ParseInt(row["Type"], 0);
                data.Level = CastUtil.ParseInt(row["Level"], 0);
                data.SkillName = row["SkillName"];
                data.SkillDesc = row["SkillDesc"];
                if (!mDic.ContainsKey(data.Type))
                {
                    mDic.Add(data.Type, new Dictionary<int, ArmorEffectData>());
                }
                // A repeated (Type, Level) makes Add throw.
                mDic[data.Type].Add(data.Level, data);
            }
        }

        /// <summary>
        /// Returns null when the type has no row of this level.
        /// </summary>
        public ArmorEffectData GetData(ArmorEffectType type, int level)
        {
            Dictionary<int, ArmorEffectData> levels;
            ArmorEffectData data;
            return mDic.TryGetValue(type, out levels) && levels.TryGetValue(level, out data) ? data : null;
        }
    }
}
