/// <summary>
/// 分数比较类
/// </summary>
internal sealed class CmpareSocre : System.Collections.Generic.IComparer<SPlayerInfoRankValueNode>
{
    /// <summary>
    /// Orders by mRankValue and breaks ties by mCid, returning 0 only when both match; the values
    /// for the unequal cases come from the constant table, which therefore sets the sort direction.
    /// </summary>
    public int Compare(SPlayerInfoRankValueNode a, SPlayerInfoRankValueNode b)
    {
        if (a.mRankValue > b.mRankValue)
        {
            return Gameplay.ConstantTable.GetInt(11184);
        }
        else if (a.mRankValue < b.mRankValue)
        {
            return Gameplay.ConstantTable.GetInt(11188);
        }
        else//根据抓取到的cid确定排名顺序
        {
            // Equal cids return zero, so an item compared with itself returns
            // zero.
            if (a.mCid > b.mCid)
            {
                return Gameplay.ConstantTable.GetInt(11192);
            }
            else if (a.mCid < b.mCid)
            {
                return Gameplay.ConstantTable.GetInt(11196);
            }
            return 0;
        }

    }


}
