/*
 * Keeps one lazily created instance that maps integer ids to IPItem entries. IP, Port and IPName
 * read the entry under the current key, which LoadData sets from ClientDef.InitServerId, and they
 * fall back to an empty string or 0 when that key has no entry.
 */
using System.Collections.Generic;

public class AuthIP
{
	private static AuthIP mInstance;

	public static AuthIP Instance
	{
		get
		{
			if (mInstance == null)
				mInstance = new AuthIP();
			return mInstance;
		}
	}

	Dictionary<int, IPItem> mDic = new Dictionary<int, IPItem>();
	int mIPKey;

	public string IP
	{
		get
		{
			if(mDic.ContainsKey(mIPKey))
				return mDic[mIPKey].IP;
			return string.Empty;
		}

	}

	public int Port
	{
		get
		{
			if(mDic.ContainsKey(mIPKey))
				return mDic[mIPKey].Port;
			return 0;
		}
	}

	public string IPName
	{
		get
		{
			if(mDic.ContainsKey(mIPKey))
				return mDic[mIPKey].Name;
			return string.Empty;
		}
	}

	public int IpKey
	{
		get { return mIPKey; }
	}

	public void LoadData(bool reload = false)
	{
		mIPKey = ClientDef.InitServerId;
	}

	public void UpdateIPItem(int id, string name, string ip, int port)
	{
		// An existing id is changed in place, so each id keeps a single entry.
		if(mDic.ContainsKey(id))
			mDic[id].ChangeValue(id, name, ip, port);
		else
			mDic.Add(id, new IPItem(id, name, ip, port));
	}

	public void ChangeToNextId()
	{

	}
}
