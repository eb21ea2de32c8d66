/// <summary>
/// Plain data record holding a player's id, name, two levels, two rank values, attack, defence and
/// head and frame values.
/// </summary>
public class SPlayerInfoSimpleInfo
{
	public uint Cid;

	public string mCName;

	public byte mCLevel;

	public byte mVLevel;

	public uint mARankValue;

	public uint mATopRankValue;

	public uint mAttack;

	public uint mDefen;

	public byte mHeadGenus;

	public byte mFrameGenus;

	public uint mWMainUlid;
}
