/// <summary>
/// Plain data record holding one player's id, mood text, rank value, two ulid numbers and unlock,
/// star and score counters.
/// </summary>
public class SPlayerInfoFullInfo
{
	public uint Cid;

	public string mMoodMsg;

	public uint mMRankValue;

	public uint mWMainUlid;

	public uint mWDeputyUlid;

	public ushort mOutUnlockMain;

	public ushort mOutUnlockElite;

	public ushort mOutStarAll;

	public uint mNoendScore;
}
