// Stand-in for the obfuscator's hidden-literal tables (ConstantTable, StringTable, Constants, CommonSdk).
// Their data is not in this source and is not decoded here: every lookup answers with its own key, so
// distinct keys stay distinct, loops that step by a hidden constant end, and nothing divides by zero.
namespace Gameplay
{
    public static class ConstantTable
    {
        public static int GetInt(long key) { return (int)key; }
        public static int ayn(long key) { return (int)key; }
        public static float GetFloat(long key) { return key; }
        public static float nif(long key) { return key; }
        public static double GetDouble(long key) { return key; }
    }

    public static class StringTable
    {
        public static string Get(long key) { return key.ToString(); }
        public static string GetString(long key) { return key.ToString(); }
        public static string ays(long key) { return key.ToString(); }
    }

    public static class Constants
    {
        public static int ayn(long key) { return (int)key; }
    }
}

// The hidden literals of the SDK layer: each field holds its own name, or, where the game reads it as a
// number, the number its name ends with.
public static class CommonSdk
{
    public static readonly string UI_ai_full = "UI_ai_full";
    public static readonly int adjust_tone_178 = 178;
    public static readonly string approach_sack_7 = "approach_sack_7";
    public static readonly string art_weak_7 = "art_weak_7";
    public static readonly string attach_module_64 = "attach_module_64";
    public static readonly string back_film_1 = "back_film_1";
    public static readonly string belt_melt_177 = "belt_melt_177";
    public static readonly string blend_far_77 = "blend_far_77";
    public static readonly string blend_signal_77 = "blend_signal_77";
    public static readonly string blend_sound_80 = "blend_sound_80";
    public static readonly string bond_help_43 = "bond_help_43";
    public static readonly string curve_total_170 = "curve_total_170";
    public static readonly string deal_smart_9 = "deal_smart_9";
    public static readonly string dedi_mean_208 = "dedi_mean_208";
    public static readonly string dedi_moon_207 = "dedi_moon_207";
    public static readonly string desk_golf_192 = "desk_golf_192";
    public static readonly int effect_free_105 = 105;
    public static readonly int even_nest_90 = 90;
    public static readonly string foot_past_158 = "foot_past_158";
    public static readonly int forth_soft_161 = 161;
    public static readonly int guess_vote_198 = 198;
    public static readonly string high_moon_206 = "high_moon_206";
    public static readonly string hope_plain_28 = "hope_plain_28";
    public static readonly string horn_tag_125 = "horn_tag_125";
    public static readonly string into_green_44 = "into_green_44";
    public static readonly string joy_signal_49 = "joy_signal_49";
    public static readonly string knot_rose_160 = "knot_rose_160";
    public static readonly string mean_attic_66 = "mean_attic_66";
    public static readonly string mean_true_52 = "mean_true_52";
    public static readonly string mind_past_66 = "mind_past_66";
    public static readonly string news_past_161 = "news_past_161";
    public static readonly string next_scack_194 = "next_scack_194";
    public static readonly string path_chart_170 = "path_chart_170";
    public static readonly string peace_turn_156 = "peace_turn_156";
    public static readonly int phase_male_178 = 178;
    public static readonly int public_mark_151 = 151;
    public static readonly string scale_tell_48 = "scale_tell_48";
    public static readonly int school_gear_161 = 161;
    public static readonly string sea_earth_39 = "sea_earth_39";
    public static readonly string sign_safe_176 = "sign_safe_176";
    public static readonly string skill_glass_176 = "skill_glass_176";
    public static readonly int space_eat_118 = 118;
    public static readonly int space_paint_173 = 173;
    public static readonly string team_oven_75 = "team_oven_75";
    public static readonly int view_model_166 = 166;
    public static readonly string weak_scale_6 = "weak_scale_6";
    public static readonly string well_sort_60 = "well_sort_60";
    public static readonly int when_war_133 = 133;
    public static readonly string year_film_17 = "year_film_17";
    public static readonly string yellow_fire_12 = "yellow_fire_12";
}
