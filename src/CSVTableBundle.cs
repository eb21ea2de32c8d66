/*
 * Indexes the CSV tables stored in a Unity asset by name. Initialize must run before Load, because
 * Load reads a dictionary that is null until then.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CSVTableBundle : ScriptableObject
{
	static Dictionary<string, CSVTable> nameDict;
	public List<CSVTable> tables;

	public static void Initialize(UnityEngine.Object bundleAsset)
	{
		CSVTableBundle content = (CSVTableBundle)bundleAsset;
		nameDict = new Dictionary<string, CSVTable>();
		foreach (CSVTable ct in content.tables)
			nameDict.Add(ct.name, ct);
	}

	public static CSVTable Load(string name)
	{
		CSVTable table;
		if (nameDict.TryGetValue(name, out table))
			return table;
		Debug.LogError("Invalid ResConfig Table:" + name);
		return null;
	}
}
