/*
 * Caches EffectBox objects for muzzle, weapon, hit and player effects, each in its own static
 * dictionary under a key built from the request. On a miss, a getter loads a CSV table and picks
 * column names for the effect and texture type. It reads resource paths from the row, starts an
 * EffectBox download and stores the box. ReleaseEffectBox empties all four caches. Camera effects
 * are registered MonoBehaviours that are switched on or off, subject to the filter-effects
 * setting.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;

/**
 *	特效数据库，方便从来调用
 *  数据缓存， 避免不停的下载数据
 */
public class EffectDatabase : ObNPMemberBase
{
//----------------------------------------
// Muzzle部分
//----------------------------------------
    private static Dictionary<long, EffectBox> muzzleEffectCache = new Dictionary<long, EffectBox>();

    /**
     * 获取MuzzleEffect
     * 需要itemUniqueId，effect type， 和texture type三个参数
     */
	public static EffectBox GetMuzzleEffect(int itemUniqueId, EffectType type, TextureType texType)
    {
        // 以itemUniqueId， effect type，和 texture type的组合作为一个key
        long key = (long)itemUniqueId * 100 + (int)texType * 10 + (byte)type;

        // 如果数据库没有这个效果， 尝试创建一个
        if (!muzzleEffectCache.ContainsKey(key))
        {
            // The "effect item data" table is reloaded on every cache miss, and its rows are
            // looked up by item id.
            CSVTable table = CSVTableBundle.Load("effect item data");
            List<string> effectStr = new List<string>();
            try
            {
                // For muzzle effects the names depend only on the effect type: MuzzleSmoke and
                // MuzzleFlash give one column each, and every other type gives none.
                string[] names = GetMuzzleEffectName(type, texType);
                if (names.Length == 0)
                {
                    // 以default保底
                    if (texType != TextureType.Default && texType != TextureType.Default_1P)
                    {
                        // The box found this way is cached only under the Default key, so every
                        // later call with the original texture type misses its own key and
                        // recurses again.
                        return GetMuzzleEffect(itemUniqueId, type, TextureType.Default);
                    }
                }
                else
                {
                    foreach (string name in names)
                    {
                        // A missing row or column throws, and the catch returns null without
                        // caching anything, so the next call reads the table again.
                        effectStr.Add(table[itemUniqueId][name]);
                    }
                }
            }
            catch (System.Exception ex)
            {
                return null;
            }

            // This is also reached with an empty list when no names exist and the texture type is
            // Default or Default_1P; that empty box is cached like any other.
            EffectBox effect = new EffectBox();
            // The box is stored right after StartDownload is called, without waiting for it to
            // finish.
            effect.StartDownload(effectStr.ToArray(), ResKit.ObjCache.CacheType.ECT_On);
            muzzleEffectCache.Add(key, effect);
        }

        // The key packs the item id, texture type and effect type in decimal: item 7, texture 2,
        // effect 5 gives 700 + 20 + 5 = 725. Keys stay distinct only while both types are below
        // 10.
        return muzzleEffectCache[key];
    }



//----------------------------------------
// Weapon Effect部分
//----------------------------------------
    private static Dictionary<long, EffectBox> weaponEffectCache = new Dictionary<long, EffectBox>();

    public static EffectBox GetWeaponEffect(int itemUniqueId, EffectType type, TextureType texType)
    {
        // Texture type is scaled by 100 here, unlike the muzzle key, which scales it by 10.
        // Example: item 7, texture type 2, effect type 5 gives 7*3000 + 2*100 + 5 = 21205.
        // Keys stay distinct only while the effect type is below 100 and the texture type is below
        // 30.
        long key = (long)itemUniqueId * 3000 + (int)texType * 100 + (byte)type;

        if (!weaponEffectCache.ContainsKey(key))
        {
            // Unknown items return null here, before any names are computed; nothing is logged and
            // nothing is cached.
            CSVTable table = CSVTableBundle.Load("item resource");
            if (!table.IsExistKey(itemUniqueId))
            {
                return null;
            }

            List<string> effectStr = new List<string>();
            try
            {
                // For BulletShell, HitWeapon and SkillRelease the columns depend on the texture
                // type; for the other cases they do not.
                string[] names = GetWeaponEffectName(type, texType);
                if (names.Length == 0)
                {
                    // 以default保底
                    if (texType != TextureType.Default && texType != TextureType.Default_1P)
                    {
                        // As with muzzle effects, the result is cached only under the Default key,
                        // so calls with this texture type recurse each time.
                        return GetWeaponEffect(itemUniqueId, type, TextureType.Default);
                    }
                }
                else
                {
                    foreach (string name in names)
                    {
                        // Every listed column must exist in the item's row, or the lookup throws
                        // and the whole request fails; partial path lists are never cached.
                        effectStr.Add(table[itemUniqueId][name]);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Unlike the other getters, this one logs the exception before returning null.
                Debug.LogError("effect data: " + ex);
                return null;
            }

            EffectBox effect = new EffectBox();
            // If the names were empty at Default or Default_1P, an empty path array is passed and
            // that box is cached.
            effect.StartDownload(effectStr.ToArray(), ResKit.ObjCache.CacheType.ECT_On);
            weaponEffectCache.Add(key, effect);
        }

        return weaponEffectCache[key];
    }

    /// <summary>
    /// Maps an effect type and texture type to column names in the item resource table; the order
    /// of names becomes the order of paths given to the EffectBox.
    /// </summary>
    private static string[] GetWeaponEffectName(EffectType type, TextureType texType)
    {
        List<string> strs = new List<string>();
        switch (type)
        {
            // MuzzleSmoke and BulletHit share the same single column.
            case EffectType.MuzzleSmoke:
            case EffectType.BulletHit:
                strs.Add("effpath");
                break;
            case EffectType.MuzzleFlash:
                strs.Add("muteffect2");
                break;
            case EffectType.Magazine:
                strs.Add("headeffect1");
                break;
            // BulletShell, HitWeapon and SkillRelease each give three columns for Default, White,
            // Blue, Yellow and Red; any other texture type, Default_1P included, gives none. For
            // example, BulletShell with Blue gives texture3, newhot7 and newhot8.
            case EffectType.BulletShell:
                if (texType == TextureType.Default)
                {
                    strs.Add("effpath");
                    strs.Add("newhot1");
                    strs.Add("newhot2");
                }
                else if (texType == TextureType.White)
                {
                    strs.Add("texture4");
                    strs.Add("newhot4");
                    strs.Add("newhot5");
                }
                else if (texType == TextureType.Blue)
                {
                    strs.Add("texture3");
                    strs.Add("newhot7");
                    strs.Add("newhot8");
                }
                else if (texType == TextureType.Yellow)
                {
                    strs.Add("texture5");
                    strs.Add("newhot10");
                    strs.Add("newhot11");
                }
                else if (texType == TextureType.Red)
                {
                    strs.Add("texture2");
                    strs.Add("newhot13");
                    strs.Add("newhot14");
                }
                break;
            // HitWeapon reuses BulletShell's texture column for each coloured texture type, but
            // pairs it with its own newskill columns.
            case EffectType.HitWeapon:
                if (texType == TextureType.Default)
                {
                    strs.Add("skillpath");
                    strs.Add("newskill1");
                    strs.Add("newskill2");
                }
                else if (texType == TextureType.White)
                {
                    strs.Add("texture4");
                    strs.Add("newskill4");
                    strs.Add("newskill5");
                }
                else if (texType == TextureType.Blue)
                {
                    strs.Add("texture3");
                    strs.Add("newskill7");
                    strs.Add("newskill8");
                }
                else if (texType == TextureType.Yellow)
                {
                    strs.Add("texture5");
                    strs.Add("newskill10");
                    strs.Add("newskill11");
                }
                else if (texType == TextureType.Red)
                {
                    strs.Add("texture2");
                    strs.Add("newskill13");
                    strs.Add("newskill14");
                }
                break;
            // SkillRelease uses its own skillturn columns for every texture type.
            case EffectType.SkillRelease:
                if (texType == TextureType.Default)
                {
                    strs.Add("skillturnpath");
                    strs.Add("newskillturn1");
                    strs.Add("newskillturn2");
                }
                else if (texType == TextureType.White)
                {
                    strs.Add("skillturnpath2");
                    strs.Add("newskillturn4");
                    strs.Add("newskillturn5");
                }
                else if (texType == TextureType.Blue)
                {
                    strs.Add("skillturnpath3");
                    strs.Add("newskillturn7");
                    strs.Add("newskillturn8");
                }
                else if (texType == TextureType.Yellow)
                {
                    strs.Add("skillturnpath5");
                    strs.Add("newskillturn10");
                    strs.Add("newskillturn11");
                }
                else if (texType == TextureType.Red)
                {
                    strs.Add("skillturnpath2");
                    strs.Add("newskillturn13");
                    strs.Add("newskillturn14");
                }
                break;
            default:
                // Types without a case of their own are compared with values from ConstantTable,
                // and their column names come from StringTable, with one literal exception; a type
                // matching none of them gives no names.
                if ((byte)type == ConstantTable.ayn(22684))
                {
                    // For this type, the texture type selects one of thirteen columns; a texture
                    // type that matches none gives an empty result, which the caller handles like
                    // any other empty result.
                    if ((int)texType == ConstantTable.ayn(22688))
                    {
                        strs.Add(StringTable.ays(19860));
                    }
                    else if ((int)texType == ConstantTable.ayn(22692))
                    {
                        strs.Add(StringTable.ays(19895));
                    }
                    else if ((int)texType == ConstantTable.ayn(22696))
                    {
                        strs.Add(StringTable.ays(19924));
                    }
                    else if ((int)texType == ConstantTable.ayn(22700))
                    {
                        strs.Add(StringTable.ays(19955));
                    }
                    else if ((int)texType == ConstantTable.ayn(22704))
                    {
                        strs.Add(StringTable.ays(19986));
                    }
                    else if ((int)texType == ConstantTable.ayn(22708))
                    {
                        strs.Add(StringTable.ays(20017));
                    }
                    else if ((int)texType == ConstantTable.ayn(22712))
                    {
                        strs.Add(StringTable.ays(20058));
                    }
                    else if ((int)texType == ConstantTable.ayn(22716))
                    {
                        strs.Add(StringTable.ays(20099));
                    }
                    else if ((int)texType == ConstantTable.ayn(22720))
                    {
                        strs.Add(StringTable.ays(20140));
                    }
                    else if ((int)texType == ConstantTable.ayn(22724))
                    {
                        strs.Add(StringTable.ays(20181));
                    }
                    else if ((int)texType == ConstantTable.ayn(22728))
                    {
                        strs.Add(StringTable.ays(20222));
                    }
                    else if ((int)texType == ConstantTable.ayn(22732))
                    {
                        strs.Add(StringTable.ays(20263));
                    }
                    else if ((int)texType == ConstantTable.ayn(22736))
                    {
                        strs.Add(StringTable.ays(20294));
                    }
                }
                else if ((byte)type == ConstantTable.ayn(22740))
                {
                    strs.Add(StringTable.ays(20323));
                }
                else if ((byte)type == ConstantTable.ayn(22744))
                {
                    // The same literal column serves HitBodyArmor in GetPlayerEffectName.
                    strs.Add("ulnarneuritis");
                }
                else if ((byte)type == ConstantTable.ayn(22748))
                {
                    strs.Add(StringTable.ays(20347));
                }
                break;
        }

        // An empty array is what tells the caller to retry with the Default texture type.
        return strs.ToArray();
    }

    /// <summary>
    /// The texture type is never consulted here, so falling back to Default gives the same empty
    /// result for any type except MuzzleSmoke and MuzzleFlash.
    /// </summary>
    private static string[] GetMuzzleEffectName(EffectType type, TextureType texType)
    {
        List<string> strs = new List<string>();

        switch (type)
        {
            case EffectType.MuzzleSmoke:
                strs.Add("effpath");
                break;
            case EffectType.MuzzleFlash:
                strs.Add("muteffect2");
                break;
            default:
                break;
        }

        return strs.ToArray();
    }


//----------------------------------------
// Hit Effect
//----------------------------------------
    private static Dictionary<EffectType, EffectBox> effectCache = new Dictionary<EffectType, EffectBox>();
    /// <summary>
    /// Keyed by effect type alone. The row is the type's byte value in the "effect position data"
    /// table, and the single path comes from its "effect" column.
    /// </summary>
    public static EffectBox GetNormalEffect(EffectType key)
    {
        if (!effectCache.ContainsKey(key))
        {
            CSVTable table = CSVTableBundle.Load("effect position data");

            string effectStr = string.Empty;
            try
            {
                // A missing row or column throws; null is returned and nothing is cached, so the
                // lookup is retried on the next call.
                effectStr = table[(byte)key]["effect"];
            }
            catch (System.Exception ex)
            {
                return null;
            }

            EffectBox effect = new EffectBox();
            effect.StartDownload(new string[] { effectStr }, ResKit.ObjCache.CacheType.ECT_On);
            effectCache.Add(key, effect);
        }

        return effectCache[key];
    }

//----------------------------------------
// Player Effect
//----------------------------------------
    private static Dictionary<long, EffectBox> playerEffectCache = new Dictionary<long, EffectBox>();
    /**
     * 获取PlayerEffect
     * 需要effectGroupId，effect type， 和texture type三个参数
     */
    public static EffectBox GetPlayerEffect(int effectGroupId, EffectType type, TextureType texType)
    {
        // 以effectGroupId， effect type，和 texture type的组合作为一个key
        long key = ((long)effectGroupId * 1000 + (int)texType) * 1000 + (byte)type;

        // 如果数据库没有这个效果， 尝试创建一个
        if (!playerEffectCache.ContainsKey(key))
        {
            // Rows of the "effect source" table are looked up by effect group id, not by item id.
            CSVTable table = CSVTableBundle.Load("effect source");
            List<string> effectStr = new List<string>();
            try
            {
                // The names depend only on the effect type. An unlisted type therefore finds
                // nothing even after falling back to Default, and an empty box ends up cached
                // under the Default key.
                string[] names = GetPlayerEffectName(type, texType);
                if (names.Length == 0)
                {
                    // 以default保底
                    if (texType != TextureType.Default && texType != TextureType.Default_1P)
                    {
                        return GetPlayerEffect(effectGroupId, type, TextureType.Default);
                    }
                }
                else
                {
                    foreach (string name in names)
                    {
                        effectStr.Add(table[effectGroupId][name]);
                    }
                }
            }
            catch (System.Exception ex)
            {
                return null;
            }

            EffectBox effect = new EffectBox();
            effect.StartDownload(effectStr.ToArray(), ResKit.ObjCache.CacheType.ECT_On);
            playerEffectCache.Add(key, effect);
        }

        // The key is (group * 1000 + texture) * 1000 + effect type: group 4, texture 2, effect 5
        // gives 4002005. The effect type is a byte and so always fits below 1000; texture types
        // stay distinct while below 1000.
        return playerEffectCache[key];
    }

    /// <summary>
    /// Each listed player effect type maps to exactly one column; any type not listed gives none.
    /// </summary>
    private static string[] GetPlayerEffectName(EffectType type, TextureType texType)
    {
        List<string> strs = new List<string>();

        switch (type)
        {
            case EffectType.HitHelmet:
                strs.Add("helmet");
                break;
            case EffectType.HitInternalOrgans:
                strs.Add("internalorgans");
                break;
            case EffectType.HitLimb:
                strs.Add("limb");
                break;
            case EffectType.HitCritical:
                strs.Add("critical");
                break;
            case EffectType.HitBUFF:
                strs.Add("waer");
                break;
            case EffectType.HitBodyArmor:
                strs.Add("ulnarneuritis");
                break;
            case EffectType.hitPoint:
                strs.Add("headMark");
                break;
            case EffectType.hitWound:
                strs.Add("blood");
                break;
            case EffectType.PlayerReborn:
                strs.Add("visualeffect");
                break;
            case EffectType.PlayerBornInvin:
                strs.Add("recoveryeffect");
                break;
            case EffectType.HitHead:
                strs.Add("headvein");
                break;
            case EffectType.PlayerNormalReborn:
                strs.Add("revivalEffect");
                break;
        }

        return strs.ToArray();
    }




    public static bool ValidBox(EffectBox box)
    {
        // The null test comes first, so callers can pass a getter's result directly, including the
        // null returned by a failed lookup.
        return (box != null && box.Valid);
    }

    /// <summary>
    /// Clears each cached box, then empties the four effect caches; camera-effect registrations are
    /// left alone. Later getter calls reload the tables and start fresh downloads.
    /// </summary>
    public static void ReleaseEffectBox()
    {
        foreach (KeyValuePair<long, EffectBox> kvp in muzzleEffectCache)
        {
            kvp.Value.Clear();
        }
        muzzleEffectCache.Clear();

        foreach (KeyValuePair<long, EffectBox> kvp in weaponEffectCache)
        {
            kvp.Value.Clear();
        }
        weaponEffectCache.Clear();

        foreach (KeyValuePair<EffectType, EffectBox> kvp in effectCache)
        {
            kvp.Value.Clear();
        }
        effectCache.Clear();

        foreach (KeyValuePair<long, EffectBox> kvp in playerEffectCache)
        {
            kvp.Value.Clear();
        }
        playerEffectCache.Clear();
    }

//----------------------------------------
// Camera Effect
//----------------------------------------
    private static Dictionary<CameraEffectType, MonoBehaviour> cameraEffectDatebase = new Dictionary<CameraEffectType, MonoBehaviour>();
    /// <summary>
    /// These are the managers that AutoEnableCameraEffect forwards to; registering one twice keeps
    /// a single entry.
    /// </summary>
    private static List<CameraEffectManager> cameraEffectManagers = new List<CameraEffectManager>();
    
    public static void RegisterCameraEffectManager(CameraEffectManager mngr)
    {
        if (cameraEffectManagers.IndexOf(mngr) == -1)
            cameraEffectManagers.Add(mngr);
    }

    public static void UnregisterCameraEffectManager(CameraEffectManager mngr)
    {
        cameraEffectManagers.Remove(mngr);
    }

    public static void RegisterCameraEffect(CameraEffectType type, MonoBehaviour effect)
    {
        // Null components are ignored, and the first component registered for a type is kept;
        // later ones for that type are ignored until it is unregistered.
        if (effect != null)
        {
            if (!cameraEffectDatebase.ContainsKey(type))
            {
                cameraEffectDatebase.Add(type, effect);
            }
        }
    }

    public static void UnregisterCameraEffect(CameraEffectType type, MonoBehaviour effect)
    {
        // Removal goes by type alone, so whatever component is stored for the type is dropped.
        cameraEffectDatebase.Remove(type);
    }

    public static void AutoEnableCameraEffect(bool enable)
    {
        foreach (CameraEffectManager mngr in cameraEffectManagers)
        {
            mngr.AutoEnableEffect(enable);
        }
    }

    public static void PlayCameraEffect(CameraEffectType type)
    {
        // A nonzero filter-effects setting blocks starting any effect. StopCameraEffect has no
        // such check, so effects can still be switched off while filtering is on.
        if (ConfigData.Instance.GetValue(ConfigData.ConfigEnum.eET_GameSetting_FilterEffects) != 0)
            return;

        if (cameraEffectDatebase.ContainsKey(type))
        {
            MonoBehaviour effect = cameraEffectDatebase[type];
            // Unity's overloaded null test also rejects a registered component whose object has
            // been destroyed.
            if (effect != null)
            {
                effect.enabled = true;
            }
        }
    }

    public static void StopCameraEffect(CameraEffectType type)
    {
        if (cameraEffectDatebase.ContainsKey(type))
        {
            MonoBehaviour effect = cameraEffectDatebase[type];
            if (effect != null)
            {
                effect.enabled = false;
            }
        }
    }

    public static void ClearCameraEffect()
    {
        // Drops every registration but leaves each component's enabled state as it was, and does
        // not touch the manager list.
        cameraEffectDatebase.Clear();
    }

    public static MonoBehaviour GetCameraEffect(CameraEffectType type)
    {
        // While filtering is on, callers get null even when an effect is registered for the type.
        if (ConfigData.Instance.GetValue(ConfigData.ConfigEnum.eET_GameSetting_FilterEffects) != 0)
            return null;
        
        if (cameraEffectDatebase.ContainsKey(type))
            return cameraEffectDatebase[type];

        return null;
    }
}
