using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each asset contains all the data parsed from all csv tables.
/// </summary>
public class CSVBundle : ScriptableObject
{
    /// <summary>
    /// Unity3D will serialize this list. DON'T delete it.
    /// </summary>
    public List<CSVTable> Tables;
}



/// <summary>
/// CSV data for runtime using.
/// </summary>
public class CSVTableDB
{
    static Dictionary<string, CSVTable> mDic;

    /// <summary>
    /// Load all CSV tables got from Resources.
    /// </summary>
    public static void Initialize(Object bundleAsset)
    {
        CSVBundle tables = bundleAsset as CSVBundle;

        // Initialize must run before Load, because mDic stays null until then. Tables are keyed by
        // their asset name, and two tables with the same name make Add throw.
        mDic = new Dictionary<string, CSVTable>();
        foreach (var it in tables.Tables)
        {
            mDic.Add(it.name, it);
        }
    }
    /// <summary>
    /// Get a CSV table through its name, then you can get CSV data from the table.
    /// </summary>
    public static CSVTable Load(string name)
    {
        CSVTable ret;
        if (mDic.TryGetValue(name, out ret))
        {
            return ret;
        }

        // Unknown names are logged and return null. Callers see no exception here.
        UnityEngine.Debug.LogError("No key in CSVTableDB: " + name);
        return null;
    }
}
