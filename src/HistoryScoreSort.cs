/// <summary>
/// Orders ranking entries for sorting, highest rank value first; equal values fall back to the
/// larger cid first.
/// </summary>
internal sealed class HistoryScoreSort : System.Collections.Generic.IComparer<WeekNoEndRankData>
{
    public int Compare(WeekNoEndRankData a, WeekNoEndRankData b)
    {
        // Returning -1 for the larger value makes a descending order, so 90 sorts before 70.
        if (a.mRankValue > b.mRankValue)
        {
            return -1;
        }
        else if (a.mRankValue < b.mRankValue)
        {
            return 1;
        }
        else 
        {
            if (a.mCid > b.mCid)
            {
                return -1;
            }
            if (a.mCid < b.mCid)
            {
                return 1;
            }
            return 0;
        }

    }

}
