/// <summary>
/// Groups three unsigned integers, hash, roomId and cid, into one value.
/// </summary>
public struct ArenaLoginParam
{
	public uint hash;
	public uint roomId;
	public uint cid;
}
