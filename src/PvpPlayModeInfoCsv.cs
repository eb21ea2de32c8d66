/*
 * Loads the PvpPlayModeInfo table into two indexes: every row by its Index, and rows grouped under
 * KeyWithoutFireMode so that rows differing only in fire mode share one list. Lookups do one of
 * three things: scan all rows for a play mode, pick one representative per group, or find a group
 * by key and then the row with a given fire mode. Groups keep table row order, so the first row of
 * a group is the one that GetPlayMode(EPvpTeamReviveMode) returns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using CSVData;

public class PvpPlayModeInfoCsv : CSVData.CSVBase<PvpPlayModeInfoCsv> {
	string tableName = "PvpPlayModeInfo";
	Dictionary<uint, PvpPlayModeData> modes = new Dictionary<uint, PvpPlayModeData>();
	Dictionary<string,List<PvpPlayModeData>> modeWithStringKey= new Dictionary<string, List<PvpPlayModeData>>();


	protected override void Load() {
        var csv = CSVTableBundle.Load(tableName);

        foreach (var row in csv.Records) {
			var data = new PvpPlayModeData ();
			data.Index = CastUtil.ParseUint (row["Index"], 0);
			// Enum columns are parsed as unsigned numbers and cast through int to each enum type.
			data.PvpMode =(EPvpMode)(int) CastUtil.ParseUint (row["PlayType"], 0);
			data.PlayMode = (EPvpTeamReviveMode)(int)CastUtil.ParseUint (row["PlayMode"], 0);
			data.PlayMenu = (EPvpTeamReviveMenu)(int)CastUtil.ParseUint (row["PlayMenu"], 0);
			data.FireMode = (EPvpFireMode)(int)CastUtil.ParseUint (row["FireMode"], 0);
			data.MenuName = row ["MenuName"];
			data.MenuIcon = row ["MenuIcon"];
			data.ParseLimitTime (row ["LimitTime"]);
			data.ParseOutlandIds (row ["outlandids"]);

			// Every list is created together with its first row, so no group in the dictionary is
			// empty.
			if (modeWithStringKey.ContainsKey (data.KeyWithoutFireMode)) {
				modeWithStringKey [data.KeyWithoutFireMode].Add (data);
			} else {
				modeWithStringKey.Add (data.KeyWithoutFireMode, new List<PvpPlayModeData> ());
				modeWithStringKey [data.KeyWithoutFireMode].Add (data);
			}

			// Dictionary.Add throws when two rows share an Index.
			modes.Add (data.Index, data);
		}
	}

	/// <summary>
	/// 根据玩法模式获取匹配模式列表
	/// </summary>
	/// <returns>The play mode by tab mode.</returns>
	/// <param name="mode">Mode.</param>
	public List<PvpPlayModeData> GetPlayModeByTabMode(EPvpTeamReviveMode mode)
	{
		List<PvpPlayModeData> list = new List<PvpPlayModeData>();
        // Returns every row with the given PlayMode, in dictionary enumeration order, and an empty
        // list when none match.
        foreach (var data in modes.Values) {
			if (data.PlayMode == mode) {
				list.Add (data);
			}
        }

        return list;
    }

    /// <summary>
    /// The indexer throws KeyNotFoundException when the key is absent, so callers must pass a key
    /// that exists. A present key with no row of that fire mode returns null.
    /// </summary>
    public PvpPlayModeData GetPlayMode(string keyWithOutFireMode, EPvpFireMode fireMode)
    {
        if (modeWithStringKey[keyWithOutFireMode].Count > 0)
        {
            for (var i = 0; i < modeWithStringKey[keyWithOutFireMode].Count; i++)
            {
                if (modeWithStringKey[keyWithOutFireMode][i].FireMode == fireMode)
                {
                    return modeWithStringKey[keyWithOutFireMode][i];
                }
            }
        }
        return null;
    }

	/// <summary>
	/// 根据玩法模式获取匹配模式列表
	/// </summary>
	/// <returns>The play mode by tab mode.</returns>
	/// <param name="mode">Mode.</param>
	public List<PvpPlayModeData> GetPlayMode(EPvpTeamReviveMode mode)
	{
		List<PvpPlayModeData> list = new List<PvpPlayModeData>();
		foreach (var item in modeWithStringKey.Values)
		{
			if (item[0].PlayMode == mode)
			{
				list.Add(item[0]);
			}
        }

        return list;
    }

    /// <summary>
    /// The key is each enum's ToString text appended with no separator, so it finds a group only
    /// when it equals a KeyWithoutFireMode made at load. The list returned is the stored group
    /// itself, not a copy.
    /// </summary>
    public List<PvpPlayModeData> GetPlayMode(EPvpMode PvpMode,EPvpTeamReviveMode playMode, EPvpTeamReviveMenu playMenu) {
        StringBuilder sb = new StringBuilder();
        sb.Append(PvpMode);
        sb.Append(playMode);
        sb.Append(playMenu);
        string key = sb.ToString();

        if (modeWithStringKey.ContainsKey(key))
        {
            return modeWithStringKey[key];
        }

        return null;
    }
	public PvpPlayModeData GetPlayMode(EPvpMode PvpMode, EPvpTeamReviveMode playMode, EPvpTeamReviveMenu playMenu,EPvpFireMode fireMode)
	{
		List<PvpPlayModeData> list = GetPlayMode (PvpMode, playMode, playMenu);
		if (list != null)
		{
			if (list.Count > 0)
			{
				for (var i = 0; i < list.Count; i++)
				{
					if (list[i].FireMode == fireMode)
					{
						return list[i];
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Counts rows under the key, so this is true for any group holding more than one row; an
	/// unknown key gives false.
	/// </summary>
	public bool HasTwoFireMode(string keyWithOutFireMode)
	{
		if (modeWithStringKey.ContainsKey(keyWithOutFireMode))
		{
			return modeWithStringKey[keyWithOutFireMode].Count > 1;
        }

        return false;
	}
}
