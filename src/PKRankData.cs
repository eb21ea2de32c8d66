/// <summary>
/// A PK ranking row for the endless list, built from a rank node with the node's own rank or with a
/// rank given by the caller.
/// </summary>
public class PKRankData : IEndlessDataProvider
{
    public short mRank;
    public uint mRankValue;
    public uint mCid;
    public byte mTimeOut;
    public short mExData;

    public SPlayerInfoRankValueNode mWSelf;

    public PKRankData(SPlayerInfoRankValueNode node)
    {
        // mWSelf is set only for the current player's node; PKRankCache uses it to find its own
        // row.
        if (node.mCid == Gameplay.GameContext.GetPlayer().Cid)
        {
            mWSelf = node;
        }

        // Rank, value and cid are copied only when the cid exceeds a constant-table value;
        // otherwise they stay zero.
        if (node.mCid > (uint)Gameplay.ConstantTable.GetInt(11160))
        {

            mRank = node.mRankIndex;
            mRankValue = node.mRankValue;
            mCid = node.mCid;
        }

    }
    /// <summary>
    /// PKRankCache passes the sorted index from 0; mWSelf stays null here.
    /// </summary>
    public PKRankData(SPlayerInfoRankValueNode node, int value)
    {

        mRank = (short)value;
        mRankValue = node.mRankValue;
        mCid = node.mCid;



    }
    public object GetData()
    {
        return this;
    }


}
