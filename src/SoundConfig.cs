/*
 * Keeps playback settings for each SoundType in a lookup table and sets spatial audio options on
 * Unity AudioSources according to a sound group. The first read of Instance creates the single
 * SoundConfig and fills the static dictionary through LoadStaticData. After that, GetSoundConfig
 * only reads from the table. Each entry is a SoundConfigItem holding loop and one-shot flags, a
 * volume and a SoundGroup, and that group is what InitAudioSource branches on. Any type with no
 * entry falls back to one shared default item.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Instances hold no settings of their own: the table lives in the static mConfigDic, so every
/// SoundConfig object reads the same data, and only the first read of Instance fills it.
/// </summary>
public class SoundConfig
{
    /// <summary>
    /// Set on the first read of Instance and never cleared, so the load runs at most once through
    /// that path.
    /// </summary>
    private static SoundConfig mInstance;
    /// <summary>
    /// Returns the single instance, creating it and filling mConfigDic on the first read; later
    /// reads return the same object without touching the table.
    /// </summary>
    public static SoundConfig Instance
    {
        get
        {
            // Lazy creation: nothing is built until the first read, and that first reader pays the
            // cost of adding every entry.
            if (mInstance == null)
            {
                // mInstance is assigned before LoadStaticData runs, so if loading throws partway
                // (for example on a duplicate key), later reads skip the load and return this
                // instance with only the entries added before the failure.
                mInstance = new SoundConfig();
                mInstance.LoadStaticData();
            }

            return mInstance;
        }
    }

    /// <summary>
    /// Mutable settings record with all fields public; GetSoundConfig hands out the stored object
    /// itself, so editing a returned item changes what every later lookup of that type, or of
    /// Default, sees.
    /// </summary>
    public class SoundConfigItem
    {
        public bool IsLoop;
        /// <summary>
        /// In LoadStaticData every entry sets exactly one of IsLoop and IsOneShot; only the default
        /// values leave both false.
        /// </summary>
        public bool IsOneShot;
        /// <summary>
        /// Playback volume for the sound; the entries in this file range from 0.15 for melee
        /// attacks up to 1 for UI pop sounds and one skill.
        /// </summary>
        public float Volum;
        /// <summary>
        /// Chooses which branch of InitAudioSource applies to a source playing this sound.
        /// </summary>
        public SoundGroup Group;
        /// <summary>
        /// Values used for unconfigured types: no loop, not one-shot, full volume 1.0, BACKGROUND
        /// group.
        /// </summary>
        public SoundConfigItem()
        {
            IsLoop = false;
            IsOneShot = false;
            Volum = 1.0f;
            Group = SoundGroup.BACKGROUND;

        }
        /// <summary>
        /// Arguments go in the order loop, one-shot, volume, group; in LoadStaticData the pair
        /// true,false marks looping background music and false,true marks one-shot effects.
        /// </summary>
        public SoundConfigItem(bool isLoop, bool isOneShot, float volume, SoundGroup group)
        {
            IsLoop = isLoop;
            IsOneShot = isOneShot;
            Volum = volume;
            Group = group;

        }

        /// <summary>
        /// Runs once before SoundConfigItem is first used and fills Default; its assignments give
        /// the same values the parameterless constructor sets, so Default matches new
        /// SoundConfigItem().
        /// </summary>
        static SoundConfigItem()
        {
            Default = new SoundConfigItem();
            Default.IsLoop = false;
            Default.IsOneShot = false;
            Default.Volum = 1.0f;
            Default.Group = SoundGroup.BACKGROUND;
        }

        /// <summary>
        /// The single shared fallback that GetSoundConfig returns for any SoundType without an
        /// entry; as a public mutable field, reassigning or editing it affects every unconfigured
        /// lookup.
        /// </summary>
        public static SoundConfigItem Default;
    }

    /// <summary>
    /// Static and shared by all SoundConfig objects; dictionary keys are unique, so each SoundType
    /// can be added only once.
    /// </summary>
    static Dictionary<SoundType, SoundConfigItem> mConfigDic = new Dictionary<SoundType, SoundConfigItem>();

    //-------------------public methods-------------------
    public SoundConfigItem GetSoundConfig(SoundType type)
    {
        // The ContainsKey check comes before the indexer so that a missing key never throws
        // KeyNotFoundException; for example, a SoundType absent from LoadStaticData yields
        // Default, with volume 1.0 and group BACKGROUND.
        if (!mConfigDic.ContainsKey(type))
        {
            // This is the same object on every miss, so a caller changing its fields changes the
            // fallback for all unlisted types.
            return SoundConfigItem.Default;
        }
        // Returns the stored item itself, not a copy.
        return mConfigDic[type];
    }

    /// <summary>
    /// Applies fixed spatial settings to source by group; source must be a live AudioSource, and
    /// any group other than BACKGROUND or UNIT leaves it unchanged. Properties not set here, such
    /// as maxDistance and volume, keep whatever values the source already had.
    /// </summary>
    public void InitAudioSource(SoundGroup type, AudioSource source)
    {
        // The two branches differ in rolloff curve, minDistance (10 against 6) and blend, while
        // spread is 360 in both.
        if (type == SoundGroup.BACKGROUND)
        {
            // Logarithmic rolloff keeps full volume up to minDistance and fades as distance grows
            // beyond it, so background sources stay at full level within 10 units.
            source.rolloffMode = AudioRolloffMode.Logarithmic;
            source.minDistance = 10f;
            source.spatialBlend = 3f;
            source.spread = 360f;
        }
        else if (type == SoundGroup.UNIT)
        {
            // Linear rolloff fades evenly from full volume at minDistance, 6 units here, to
            // silence at the source's maxDistance, which this method does not change.
            source.rolloffMode = AudioRolloffMode.Linear;
            source.minDistance = 6f;
            // A blend of 0.5 mixes the unpositioned 2D signal equally with the distance-attenuated
            // 3D one, so unit sounds keep part of their level even far away.
            source.spatialBlend = 0.5f;
            source.spread = 360f;
        }
    }
    ////////////////////////private method///////////////////////////
    void LoadStaticData()
    {
        // Each Add throws ArgumentException if its SoundType is already present, which stops the
        // load at that line, so every key must appear once. These first entries are one-shot
        // BACKGROUND sounds near full volume, with the spawn sound at 0.6.
        mConfigDic.Add(SoundType.PlayerBornRock, new SoundConfigItem(false, true, 0.6f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.Pop_Cancel, new SoundConfigItem(false, true, 1f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.Pop_MoveIn, new SoundConfigItem(false, true, 1f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.Pop_MoveOut, new SoundConfigItem(false, true, 1f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.Pop_Open, new SoundConfigItem(false, true, 1f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.Pop_ViewDrop, new SoundConfigItem(false, true, 1f, SoundGroup.BACKGROUND));
        // The three parry effects share a level of 0.7.
        mConfigDic.Add(SoundType.Battle_ParryJingFork, new SoundConfigItem(false, true, 0.7f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.Battle_ParryAttack, new SoundConfigItem(false, true, 0.7f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.Battle_ParryDedend, new SoundConfigItem(false, true, 0.7f, SoundGroup.BACKGROUND));
        
        // Skill effects in this block are one-shot BACKGROUND sounds, mostly at 0.5; a few
        // override the level, for example 1 for Circular, 0.8 for Thermobaric and Cross, and 0.3
        // for Halo.
        mConfigDic.Add(SoundType.SKill_Behavior_AttackMiddle, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_RoleShot, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Behavior_RockRaise, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Behavior_RockFall, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Behavior_ScreenFire, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Behavior_Circular, new SoundConfigItem(false, true, 1, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Behavior_Thermobaric, new SoundConfigItem(false, true, 0.8f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Behavior_Cross, new SoundConfigItem(false, true, 0.8f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Behavior_FireSprint, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Behavior_Halo, new SoundConfigItem(false, true, 0.3f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Behavior_AidFire, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Behavior_Frost, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Behavior_AidRevive, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Behavior_SkillReinForceSprint, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Behavior_SkillReinForceSprint2, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Behavior_Skill327, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Behavior_Skill2035, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Behavior_Skill5525, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Behavior_Skill1430, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Behavior_Skill1628, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Layout_20013, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Layout_20014, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Layout_202011, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Layout_202029, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Layout_202030, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Layout_202051, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Layout_202053, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Layout_3015, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Layout_4017, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Layout_5014, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Layout_5028, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));
        mConfigDic.Add(SoundType.SKill_Layout_6010, new SoundConfigItem(false, true, 0.5f, SoundGroup.BACKGROUND));

        // From here on, the skill-behavior effects use the UNIT group at 0.3, so InitAudioSource
        // gives their sources linear rolloff and a half 3D blend.
        mConfigDic.Add(SoundType.SKill_Behavior_203001, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_203002, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_203303, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_503501, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_403303, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_201002, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_202001, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_201001, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_503567, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_503800, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_402001, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_702535, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_102501, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_102536, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_403569, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_402564, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_702002, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_101001, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_502005, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_502008, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_501002, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_203544, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_103102, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_103508, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_103303, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_2025002, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_2027566, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_2014566, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1027565, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1027564, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1024566, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1024564, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1022566, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1022564, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1025566, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1025564, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1026566, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1026564, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1023566, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1023564, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1022565, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1022563, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1024565, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1024563, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1027563, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1025565, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1026565, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1023565, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1023563, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1026563, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_1025563, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_2011565, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_2011566, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_2012565, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_2012566, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_2025566, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_2025564, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_2011563, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_2012563, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_302502, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_302001, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_302521, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_502501, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_502511, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_502535, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_302535, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_302504, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_502505, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_502521, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_302511, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_302505, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_302501, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_302534, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_302533, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_302564, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_302566, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_3015044, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_3015041, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_4016061, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_4017059, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_4017063, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_4017066, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_5014042, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_5014037, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_5014033, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_5028029, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_6010050, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_2021541, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_2017540, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_2016541, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_2014541, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_2018541, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_2015541, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));
		mConfigDic.Add(SoundType.SKill_Behavior_2020541, new SoundConfigItem(false, true, 0.3f, SoundGroup.UNIT));


		// The melee normal attack is the quietest entry at 0.15 and is also in the UNIT group.
		mConfigDic.Add(SoundType.NormalAttack_Melee, new SoundConfigItem(false, true, 0.15f, SoundGroup.UNIT));
		// Background music tracks: looping, not one-shot, at 0.5 in the BACKGROUND group, so a
		// caller using InitAudioSource gives them logarithmic rolloff.
		mConfigDic.Add(SoundType.Bgm_Battle_Boss, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Boss1, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Boss2, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Boss3, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Boss4, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Boss5, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Normal, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Normal1, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Normal2, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Normal3, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Normal4, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Normal5, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Normal6, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Normal7, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Normal8, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Normal11, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Normal22, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Normal33, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Normal44, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Normal55, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Hom2, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Hom3, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));
		mConfigDic.Add(SoundType.Bgm_Battle_Hom8, new SoundConfigItem(true, false, 0.5f, SoundGroup.BACKGROUND));


    }
    
}
