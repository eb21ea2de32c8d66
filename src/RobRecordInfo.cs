/*
 * Holds one rob record as public fields and returns itself from GetData for the endless-list
 * provider; its comparison returns a fixed ConstantTable value.
 */
using Gameplay;

public class RobRecordInfo : System.IComparable<RobRecordInfo> , IEndlessDataProvider
{
	public ulong mIndex;

	public uint mCid;

	public int NameIndex;

	public uint mTime;

	public EAirShipType mType;

	public bool IsWin;

	public uint mCoin;

	public ERevengeType mRevenge;

	public int mVip;

	public int mMsgLen;

	public string mMsgChar;

	public bool IsAttack;

	public object GetData()
	{
		return this;
	}

	public int CompareTo(RobRecordInfo other)
	{
		return ConstantTable.GetInt(149152);
	}
}
