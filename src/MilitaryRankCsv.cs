/*
 * Loads the MilitaryRank table once, on first access to Instance, into a dictionary keyed by rank
 * number, and maps an experience total to the rank whose NeedExp threshold it has reached. The
 * lookups assume ranks run from 1 to Count with no gaps and that NeedExp rises with rank, because
 * the top rank is read as mDic[mDic.Count] and the search indexes ranks by position.
 */
using UnityEngine;
using System.Collections.Generic;

public class MilitaryRankCsv
{
    private static MilitaryRankCsv mInstance;
    private Dictionary<int, MilitaryRankData> mDic = new Dictionary<int, MilitaryRankData>();

    public static MilitaryRankCsv Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new MilitaryRankCsv();
                mInstance.Load();
            }
            return mInstance;
        }
    }

    private void Load()
    {
        CSVTable csvtab = CSVTableBundle.Load("MilitaryRank");
        foreach (var item in csvtab.Records)
        {
            MilitaryRankData data = new MilitaryRankData();
            data.Name = item["Name"];
            data.Rank = CastUtil.ParseInt(item["Rank"]);
            data.NeedExp = CastUtil.ParseInt(item["NeedExp"]);
            data.RankIcon = item["RankIcon"];
            // Dictionary.Add throws on a repeated Rank, so each rank number must appear only once
            // in the table.
            mDic.Add(data.Rank, data);
        }
    }

    public string GetRankNameByExp(uint exp)
    {
        return GetRankDataByExp(exp).Name;
    }

    public string GetRankIconByExp(uint exp)
    {
        return GetRankDataByExp(exp).RankIcon;
    }
    
    public MilitaryRankData GetNextRankDataByExp(uint _exp)
    {
        MilitaryRankData cur_dt = GetRankDataByExp(_exp);
        // At the top rank, Rank + 1 exceeds Count, so GetRankDataById wraps around and returns
        // rank 1.
        return GetRankDataById(cur_dt.Rank + 1);
    }

    public MilitaryRankData GetRankDataByExp(uint exp)
    {
        // Starts the bisection over ranks 1..Count with the middle at Count / 2. For example, with
        // NeedExp 0, 100, 300 and 600 for ranks 1-4 and exp 150, the middle is 2, and 150 is above
        // 100 but below rank 3's 300, so rank 2 is returned.
        return GetRankDataByExp(exp, 1, mDic.Count / 2, mDic.Count);
    }

    private MilitaryRankData GetRankDataByExp(uint exp, int begin, int middle, int end)
    {
        // Any total at or above the top rank's NeedExp returns the top rank without searching.
        if (exp >= mDic[mDic.Count].NeedExp)
        {
            return mDic[mDic.Count];
        }

        int middle_minus = middle - 1;
        int middle_add = middle + 1;

        middle_minus = middle_minus <= 0 ? 1 : middle_minus;
        middle_add = middle_add > mDic.Count ? mDic.Count : middle_add;
        begin = begin <= 0 ? 1 : begin;
        end = end <= 0 ? 1 : end;

        if (exp == mDic[middle].NeedExp)
        {
            return mDic[middle];
        }

        if (exp > mDic[middle].NeedExp)
        {
            if (exp < mDic[middle_add].NeedExp)
            {
                return mDic[middle];
            }

            return GetRankDataByExp(exp, middle, (end - middle) / 2 + middle, end);
        }
        else
        {
            if (exp > mDic[middle_minus].NeedExp)
            {
                return mDic[middle_minus];
            }

            return GetRankDataByExp(exp, begin, middle / 2, middle);
        }

    }

    public MilitaryRankData GetRankDataById(int _id)
    {
        if (_id > mDic.Count)
        {
            return mDic[1];
        }

        if (mDic.ContainsKey(_id))
        {
            return mDic[_id];
        }
        return null;
    }

    public int GetMaxValue()
    {
        return mDic[mDic.Count].NeedExp;
    }
}
