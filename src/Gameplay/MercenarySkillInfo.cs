using System.Collections.Generic;

namespace Gameplay
{
    /// <summary>
    /// The mercenary skills: table "mercenary_skill", one row per skill of a mercenary (column
    /// "MercenaryTid", the mercenary's item type id, and "Index", 0 for its first skill and 1 for
    /// its second), with the skill's type, name, description and icon, and two parameters that
    /// grow with the star: base plus star times delta, as the equipment table's properties grow
    /// with the level.
    /// </summary>
    public class MercenarySkillInfo
    {
        public class SkillItem
        {
            /// <summary>
            /// The passive skills that add to a property, numbered as the server's
            /// EMercenarySkillType numbers them; other values are the weapon damage skills.
            /// </summary>
            public enum SkillType
            {
                DMG = EMercenarySkillType.E_MST_Property_AddDamage,
                ARMOR = EMercenarySkillType.E_MST_Property_AddArmor,
                CRIT = EMercenarySkillType.E_MST_Property_AddCritical,
                LIFESTEAL = EMercenarySkillType.E_MST_Property_AddHeal
            }

            public uint MercenaryTid;
            public int Index;
            public SkillType type;
            public string skillIcon;
            public float Param1Base;
            public float Param1Delta;
            public float Param2Base;
            public float Param2Delta;
            private string mName;
            private string mDesc;

            /// <summary>
            /// Name and Desc hold localization keys and return the localized text.
            /// </summary>
            public string Name
            {
                get { return Localization.Get(mName); }
                set { mName = value; }
            }

            public string Desc
            {
                get { return Localization.Get(mDesc); }
                set { mDesc = value; }
            }

            public float GetParam1ByStar(uint star)
            {
                return star * Param1Delta + Param1Base;
            }

            public float GetParam2ByStar(uint star)
            {
                return star * Param2Delta + Param2Base;
            }
        }

        private static MercenarySkillInfo mInstance;
        private Dictionary<uint, SkillItem[]> mDic = new Dictionary<uint, SkillItem[]>();

        public static MercenarySkillInfo Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new MercenarySkillInfo();
                    mInstance.Load();
                }
                return mInstance;
            }
        }

        private void Load()
        {
            CSVTable table = CSVTableBundle.Load("mercenary_skill");
            foreach (CSVTable.RowData row in table.Records)
            {
                SkillItem skill = new SkillItem();
                skill.MercenaryTid = CastUtil.ParseUint(row["MercenaryTid"], 0);
                skill.Index = CastUtil.ParseInt(row["Index"], 0);
                skill.type = (SkillItem.SkillType)CastUtil.ParseInt(row["Type"], 0);
                skill.skillIcon = row["SkillIcon"];
                skill.Name = row["Name"];
                skill.Desc = row["Desc"];
                skill.Param1Base = CastUtil.ParseFloat(row["Param1Base"], 0);
                skill.Param1Delta = CastUtil.ParseFloat(row["Param1Delta"], 0);
                skill.Param2Base = CastUtil.ParseFloat(row["Param2Base"], 0);
                skill.Param2Delta = CastUtil.ParseFloat(row["Param2Delta"], 0);
                SkillItem[] skills;
                if (!mDic.TryGetValue(skill.MercenaryTid, out skills))
                {
                    skills = new SkillItem[2];
                    mDic.Add(skill.MercenaryTid, skills);
                }
                skills[skill.Index] = skill;
            }
        }

        /// <summary>
        /// A mercenary's first (index 0) or second (index 1) skill, or null when it has none.
        /// </summary>
        public SkillItem GetSkill(uint mercenaryTid, int index)
        {
            SkillItem[] skills;
            return mDic.TryGetValue(mercenaryTid, out skills) ? skills[index] : null;
        }
    }
}
