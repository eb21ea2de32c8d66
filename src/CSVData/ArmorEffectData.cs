namespace CSVData
{
    /// <summary>
    /// One row of the armor effect table (ArmorEffect). SkillName and SkillDesc hold localization
    /// keys and return the localized text.
    /// </summary>
    public class ArmorEffectData
    {
        public ArmorEffectType Type;
        public int Level;
        private string mSkillName;
        private string mSkillDesc;

        public string SkillName
        {
            get { return Localization.Get(mSkillName); }
            set { mSkillName = value; }
        }

        public string SkillDesc
        {
            get { return Localization.Get(mSkillDesc); }
            set { mSkillDesc = value; }
        }
    }
}
