namespace CSVPath
{
    /// <summary>
    /// Names of the tables the level resource loader reads from the data bundle.
    /// </summary>
    public static class CSVPathUtil
    {
        public const string NpcTableUrl = "npc";
        public const string NpcResourceUrl = "npc_resource";
        public const string NpcAnimBundleUrl = "npc_anim";
        public const string MeleeWeaponInofUrl = "melee_weapon";
        public const string RangeWeaponInofUrl = "range_weapon";
        public const string WeaponInofUrl = "weapon_info";
        public const string SpecialItemInfoUrl = "special_item";
        public const string EffectInfoUrl = "effect_info";
        public const string WeaponSkillEffectUrl = "weapon_skill_effect";
        public const string effectfileUrl = "effect_file";
    }
}
