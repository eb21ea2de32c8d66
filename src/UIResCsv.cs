/*
 * Builds a map from UI atlas name to the asset bundle that holds it, plus a type number, all read
 * from the uiresource table. While the game is playing, the table comes through CSVTableBundle.
 * Otherwise, in the editor, the CSV file is parsed directly from the project's Resources folder.
 * Both paths skip rows with no bundle and repeated atlas names. Both also prefer a non-empty value
 * in the ClientDef.UIDirName column over the assetbundle column. Lookups return null for unknown
 * names.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using CSVData;


public class UIResCsv
{
    /// <summary>
    /// Created on first access to Instance, and the load path is chosen once at that moment.
    /// </summary>
    private static UIResCsv mInstance;
    private string tableName = "uiresource";

    public class UIResCsvData
    {
        public string AtlasName;
        public string Bundles;
        public int Type;
    }

    private Dictionary<string, UIResCsvData> mDic = new Dictionary<string, UIResCsvData>();
    /// <summary>
    /// Returns the live dictionary itself, so changes made by callers affect later lookups.
    /// </summary>
    public Dictionary<string, UIResCsvData> Dic
    {
        get
        {
            return mDic;
        }
    }

    public static UIResCsv Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new UIResCsv();

                if (Application.isPlaying)
                { mInstance.load(); }
                else
                { mInstance.loadFromFile(); }

            }
            return mInstance;
        }
    }


    private void load()
    {
        CSVTable table = CSVTableBundle.Load(tableName);
        foreach (CSVTable.RowData row in table.Records)
        {
            // The first row for an atlas name wins, and later duplicates are dropped before any
            // other check.
            if (mDic.ContainsKey(row["atlasname"]))
            {
                continue;
            }

            string tempBundle = row["assetbundle"];
            string tempAssetBundle = row[ClientDef.UIDirName];

            if (string.IsNullOrEmpty(tempBundle) && string.IsNullOrEmpty(tempAssetBundle))
            {
                continue;
            }

            // Example: assetbundle "a" with UIDirName column "b" gives Bundles "b", and if that
            // column is empty, "a".
            UIResCsvData data = new UIResCsvData()
            {
                AtlasName = row["atlasname"],
                Bundles = string.IsNullOrEmpty(tempAssetBundle) ? tempBundle : tempAssetBundle,
                Type = CastUtil.ParseInt(row["type"], 0)
            };
            mDic.Add(data.AtlasName, data);
        }
    }


    //根据名称获取UI图集资源的Bundle
    public string GetBundleByName(string atlasName)
    {
        if (mDic.ContainsKey(atlasName))
        {
            return mDic[atlasName].Bundles;
        }
        return null;
    }


    //根据名称获得Atlas资源数据
    public UIResCsvData GetResDataByName(string atlasName)
    {
        if (mDic.ContainsKey(atlasName))
        {
            return mDic[atlasName];
        }
        return null;
    }

    private void loadFromFile()
    {
        StreamReader sr = new StreamReader("Assets/Resources/Table/" + tableName + ".csv");
        string line = sr.ReadLine();

        // A first line starting with *** is skipped, so the following line is read as the header.
        if (line.StartsWith("***"))
        {
            line = sr.ReadLine();
        }
        string[] fields = line.Split(',');
        while ((line = sr.ReadLine()) != null)
        {
            string[] records = line.Split(',');

            UIResCsvData data = new UIResCsvData();

            // Each value is matched to its column by position in the header row.
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i] == "atlasname")
                { data.AtlasName = records[i]; }
                else if (fields[i] == "assetbundle")
                { data.Bundles = records[i]; }
                else if (fields[i] == "type")
                { data.Type = CastUtil.ParseInt(records[i], 0);}
                else if (fields[i] == ClientDef.UIDirName)
                {
                    // An empty value here leaves whatever the assetbundle column supplied,
                    // regardless of column order.
                    if (!string.IsNullOrEmpty(records[i]))
                    {
                        data.Bundles = records[i];
                    }
                }
            }

            if(string.IsNullOrEmpty(data.Bundles))
            {
                continue;
            }

            // Here the bundle check runs before the duplicate check, so an empty-bundle row does
            // not block a later row with the same name.
            if (mDic.ContainsKey(data.AtlasName))
            {
                continue;
            }

            mDic.Add(data.AtlasName, data);
        }
        sr.Close();
    }
}
