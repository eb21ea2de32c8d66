/// <summary>
/// Holds one chat entry: time, sender and target ids, name, VIP level and text.
/// </summary>
public class SChatInfoNode
{
	public ulong mTime;

	public uint Cid;

	public uint ToCid;

	public string mCName;

	public byte mVipLevel;

	public byte mInfoLen;

	public string mInfo;
}
