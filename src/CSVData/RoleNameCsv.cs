/*
 * Loads role-name rows from a CSV table once into a dictionary keyed by index, then serves name
 * lookups by id, random short English names and a check for whether a string matches any loaded
 * Name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
namespace CSVData
{
	public class RoleNameCsv{
		#region Membervariables
		private static RoleNameCsv mInstance;	
		private Dictionary<Int32,RoleNameData> mDic = new Dictionary<Int32, RoleNameData>();
		#endregion
		public RoleNameCsv()
		{

		}
		public static  RoleNameCsv Instance{
			get
			{
				// The instance is created and loaded lazily on first access, and later calls reuse
				// the same dictionary.
				if(mInstance == null)
				{
					mInstance = new RoleNameCsv();
					mInstance.load();
				}
				return mInstance;
			}
		}
		private void load()
		{
			CSVTable table = CSVTableBundle.Load(Gameplay.StringTable.ays(16431));
			foreach(CSVTable.RowData row in table.Records)
			{
				RoleNameData data = new RoleNameData();
					data.Index = CastUtil.ParseInt(row["index"],0);
					data.Name = row["Name"];
					data.FirstName = row["FirstName"];
					data.EnglishName = row["EnglishName"];
				// When rows repeat an index, the first one read is kept.
				if (!mDic.ContainsKey(data.Index))
				{
				mDic.Add(data.Index, data);
				
				}
					
			}
		}
		public string GetNameById(int id)
		{
			string str="";
			// Wraps the id into the key range: with 100 names, id 250 gives key 50, while id 200
			// or a negative id gives a remainder of zero or less and falls back to key 1.
			int idx = id%mDic.Count <= 0 ? 1 : id%mDic.Count;
			if (mDic.ContainsKey (idx))
			{
				str = mDic [idx].Name;
			}
			
			return str;
		}
		public int GetVipLevelById(int id)
		{
			return 0;
		}
		public string GetRandomName()
		{
			// Integer Random.Range excludes its upper bound, so index1 falls in 1..Count-1.
			int index1 = UnityEngine.Random.Range (1, mDic.Count);
			int index2 = UnityEngine.Random.Range (0, mDic.Count);
			for(int k=0;k<15;k++)
			{
				if (mDic[index1].EnglishName.Length > 5)
				{
					// Decrementing k cancels the loop's increment, so redraws go on until a name
					// of at most five characters is found.
					k -= 1;
					index1 = UnityEngine.Random.Range(1, mDic.Count);
				}
				else
				{
					break;
				}
			}

			return mDic[index1].EnglishName;
		}
		public bool IsRenameByName(string name)
		{
			foreach (RoleNameData data in mDic.Values)
			{
				if (data.Name == name)
				{
					return true;
				}
			}
			return false;
		}
	}
}
