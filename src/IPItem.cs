/// <summary>
/// A server entry with an id, display name, IP address and port. The constructor and ChangeValue
/// set all four together, and the properties only read them.
/// </summary>
public class IPItem
{
	private int mId;
	private string mName;
	private string mIP;
	private int mPort;

	public IPItem(int id, string name, string ip, int port)
	{
		ChangeValue(id, name, ip, port);
	}

	public int Id
	{
		get
		{
			return mId;
		}
	}

	public string Name
	{
		get
		{
			return mName;
		}
	}

	public string IP
	{
		get
		{
			return mIP;
		}
	}

	public int Port
	{
		get
		{
			return mPort;
		}
	}

	public void ChangeValue(int id, string name, string ip, int port)
	{
		mId = id;
		mName = name;
		mIP = ip;
		mPort = port;
	}
}
