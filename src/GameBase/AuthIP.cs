/*
 * Holds server endpoints keyed by id and exposes the one chosen by the current key. LoadData sets
 * that key from ClientDef.InitServerId, UpdateIPItem adds or overwrites entries, and IP, Port and
 * IPName each look the key up in the dictionary, with a fallback when no entry matches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameBase
{
	public class AuthIP
	{
		private static AuthIP mInstance;
		private int mIPKey;
		/// <summary>
		/// Each id maps to one entry: UpdateIPItem changes an existing entry in place instead of
		/// adding a duplicate.
		/// </summary>
		private Dictionary<int, IPItem> mDic = new Dictionary<int, IPItem>();

		public static AuthIP Instance
		{
			get
			{
				bool flag = AuthIP.mInstance == null;
				if (flag)
				{
					AuthIP.mInstance = new AuthIP();
				}
				return AuthIP.mInstance;
			}
		}

		public string IP
		{
			get
			{
				bool flag = this.mDic.ContainsKey(this.mIPKey);
				string result;
				if (flag)
				{
					result = this.mDic[this.mIPKey].IP;
				}
				else
				{
					result = string.Empty;
				}
				return result;
			}
		}

		public int Port
		{
			get
			{
				bool flag = this.mDic.ContainsKey(this.mIPKey);
				int result;
				if (flag)
				{
					result = this.mDic[this.mIPKey].Port;
				}
				else
				{
					// With no entry for the key, the port comes from the constant table, while IP
					// and IPName return an empty string.
					result = Gameplay.ConstantTable.GetInt(57406);
				}
				return result;
			}
		}

		public string IPName
		{
			get
			{
				bool flag = this.mDic.ContainsKey(this.mIPKey);
				string result;
				if (flag)
				{
					result = this.mDic[this.mIPKey].Name;
				}
				else
				{
					result = string.Empty;
				}
				return result;
			}
		}

		public int IpKey
		{
			get
			{
				return this.mIPKey;
			}
		}

		public void LoadData(bool reload = false)
		{
			this.mIPKey = ClientDef.InitServerId;
		}

		public void UpdateIPItem(int id, string name, string ip, int port)
		{
			bool flag = this.mDic.ContainsKey(id);
			if (flag)
			{
				this.mDic[id].ChangeValue(id, name, ip, port);
			}
			else
			{
				this.mDic.Add(id, new IPItem(id, name, ip, port));
			}
		}

		public void ChangeToNextId()
		{
		}
	}
}
