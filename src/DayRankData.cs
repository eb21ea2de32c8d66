/// <summary>
/// One row of the daily rank list: whose it is, the place, the value and the flowers received.
/// </summary>
public class DayRankData : IEndlessDataProvider
{
    public uint mRankCid;
    public int mRank;
    public uint mRankValue;
    public ushort mRankFlower;

    /// <summary>
    /// A row ranked by the client, at the given place.
    /// </summary>
    public DayRankData(SPlayerInfoRankValueNode node, int rank)
    {
        mRankCid = node.mCid;
        mRank = rank;
        mRankValue = node.mRankValue;
        mRankFlower = node.mRankFlower;
    }

    public object GetData()
    {
        return this;
    }
}
