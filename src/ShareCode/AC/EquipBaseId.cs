/*
 * A value type that names a piece of equipment by its item type id, together with its item level,
 * star level, extra level and six hole levels. The three constructors fill in progressively more
 * fields and set the rest to zero. ToString prints all ten values.
 */
namespace ShareCode.AC
{
    public struct EquipBaseId
    {
        public int ItemTypeId;      // TID_Subdivision || TID_Equipment || TID_Weapon
        public int ItemLevel;       // ItemLevel
        public int StarLevel;       // 星级
        public int ExtraLevel;      // 追加级别
        public HoleLevel HoleLevel; // 孔位

        public EquipBaseId(int itemTypeId)
        {
            this.ItemTypeId = itemTypeId;
            this.ItemLevel = 0;
            this.StarLevel = 0;
            this.ExtraLevel = 0;
            // HoleLevel is a struct, so this assignment copies Default's six zeros. Changing them
            // here leaves Default unchanged.
            this.HoleLevel = ShareCode.AC.HoleLevel.Default;
        }

        public EquipBaseId(int itemTypeId, int itemLevel, int starLevel)
        {
            this.ItemTypeId = itemTypeId;
            this.ItemLevel = itemLevel;
            this.StarLevel = starLevel;
            this.ExtraLevel = 0;
            this.HoleLevel = ShareCode.AC.HoleLevel.Default;
        }

        public EquipBaseId(int itemTypeId, int itemLevel, int starLevel,
            int extraLevel, int[] holeLevels)
        {
            this.ItemTypeId = itemTypeId;
            this.ItemLevel = itemLevel;
            this.StarLevel = starLevel;
            this.ExtraLevel = extraLevel;
            // Starts from all zeros, so any hole the array does not supply stays at 0.
            this.HoleLevel = ShareCode.AC.HoleLevel.Default;
            if (null != holeLevels)
            {
                // Copies at most six entries. A longer array is cut off, while a shorter or null
                // array leaves the remaining holes at 0; e.g. {3,5} gives 3,5,0,0,0,0.
                for (int i = 0; i < HoleLevel.Length && i < holeLevels.Length; ++i)
                {
                    this.HoleLevel[i] = holeLevels[i];
                }
            }
        }

        public override string ToString()
        {
            return string.Format("EquipBaseId[ItemType={0},ItemLevel={1}," +
                "StarLevel={2},ExtraLevel={3},HoleLevel={4},{5},{6},{7},{8},{9}]",
                ItemTypeId, ItemLevel, StarLevel, ExtraLevel,
                this.HoleLevel.HoleLevel0, this.HoleLevel.HoleLevel1, this.HoleLevel.HoleLevel2,
                this.HoleLevel.HoleLevel3, this.HoleLevel.HoleLevel4, this.HoleLevel.HoleLevel5);
        }
    }
}
