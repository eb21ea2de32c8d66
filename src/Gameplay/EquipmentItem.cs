namespace Gameplay
{
    /// <summary>
    /// A mercenary the character owns: an item of the mercenary type (ItemType.Pet), with its row
    /// of the mercenary table and its two skills from the mercenary skill table.
    /// </summary>
    public class EquipmentItem : EquipItem
    {
        public EquipmentItem(uint ulid) : base(ulid)
        {
        }

        public EquipmentItem(SPlayerInfoEquipNode node) : base(node)
        {
        }

        /// <summary>
        /// True for the ULid of an item with a row in the mercenary table (the 10-bit item type
        /// field can never hold ItemType.Pet).
        /// </summary>
        public static bool IsMercenary(uint ulid)
        {
            return MercenaryInfoCsv.Instance.GetMercenaryDataByTid(ItemTypeUtil.ItemULidToTypeId(ulid)) != null;
        }

        /// <summary>
        /// The mercenary's row of the mercenary table, or null.
        /// </summary>
        public MercenaryInfoCsv.MercenaryInfo GetMercenaryInfo()
        {
            return MercenaryInfoCsv.Instance.GetMercenaryDataByTid(ItemTypeId);
        }

        public MercenaryInfoCsv.MercenaryInfo GetMer() { return GetMercenaryInfo(); }

        /// <summary>
        /// The mercenary's first and second skills, or null.
        /// </summary>
        public MercenarySkillInfo.SkillItem GetFirstSkill()
        {
            return MercenarySkillInfo.Instance.GetSkill(ItemTypeId, 0);
        }

        public MercenarySkillInfo.SkillItem GetSecondSkill()
        {
            return MercenarySkillInfo.Instance.GetSkill(ItemTypeId, 1);
        }

        public MercenarySkillInfo.SkillItem GetSkill0() { return GetFirstSkill(); }
        public MercenarySkillInfo.SkillItem GetSkillItem() { return GetFirstSkill(); }
        public MercenarySkillInfo.SkillItem GetMercenarySkill() { return GetFirstSkill(); }
        public new MercenarySkillInfo.SkillItem GetSkill1() { return GetSecondSkill(); }
        public MercenarySkillInfo.SkillItem GetMercenarySkill2() { return GetSecondSkill(); }

        public string GetPetSkillName(MercenarySkillInfo.SkillItem skill)
        {
            return skill.Name;
        }

        /// <summary>
        /// The descriptions of the first and the second skill.
        /// </summary>
        public string GetPropertyDesc() { return GetFirstSkill().Desc; }
        public string GetDesc() { return GetSecondSkill().Desc; }

        public uint GetQuality() { return GetCurrentQuality(); }

        /// <summary>
        /// A new item of the mercenary's default armour.
        /// </summary>
        public EquipItem GetArmorEquip()
        {
            return GetMercenaryInfo().DefautArmor;
        }
    }
}
