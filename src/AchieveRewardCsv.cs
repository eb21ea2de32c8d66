/*
 * Loads the achievement reward-chest table into a lazily built singleton keyed by Id. The item id
 * and count both come from one column split on a character from the constant table. GetRewardList
 * returns the rewards sorted by Id.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 成就宝箱
/// </summary>
public class AchieveRewardCsv
{
    private static AchieveRewardCsv mInstance = null;
    string tableName = Gameplay.StringTable.Get(3058);
    /// <summary>
    /// The Dictionary.Add in load throws ArgumentException on a repeated Id.
    /// </summary>
    Dictionary<uint, RewardData> achieves = new Dictionary<uint, RewardData>();

    public class RewardData : IComparable<RewardData>
    {
        public uint Id;
        public uint NeedScore;
        public uint ItemId;
        public uint ItemNumber;

        public int CompareTo(RewardData y)
        {
            // Compares only Id, so List.Sort in GetRewardList puts rewards in ascending Id order.
            return Id.CompareTo(y.Id);
        }
    }

    public static AchieveRewardCsv Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new AchieveRewardCsv();
                mInstance.load();
            }
            return mInstance;
        }
    }
    private void load()
    {
        CSVTable table = CSVTableBundle.Load(tableName);
        foreach (CSVTable.RowData var_Row in table.Records)
        {
            RewardData temp = new RewardData
            {
                Id = CastUtil.ParseUint(var_Row[Gameplay.StringTable.Get(3013)], (uint)Gameplay.ConstantTable.GetInt(11580)),
                NeedScore = CastUtil.ParseUint(var_Row[Gameplay.StringTable.Get(3018)], (uint)Gameplay.ConstantTable.GetInt(11584))
            };
            // Both values come from splitting the same column, each taking the part at a
            // constant-table index; too few parts throws IndexOutOfRangeException.
            temp.ItemId = CastUtil.ParseUint(var_Row[Gameplay.StringTable.Get(3037)].Split((char)(Gameplay.ConstantTable.GetInt(11596)))[Gameplay.ConstantTable.GetInt(11600)], (uint)Gameplay.ConstantTable.GetInt(11604));
            temp.ItemNumber = CastUtil.ParseUint(var_Row[Gameplay.StringTable.Get(3037)].Split((char)(Gameplay.ConstantTable.GetInt(11616)))[Gameplay.ConstantTable.GetInt(11620)], (uint)Gameplay.ConstantTable.GetInt(11624));
            achieves.Add(temp.Id, temp);

        }
        
    }

    public RewardData GetRewardData(uint id)
    {
        if(achieves.ContainsKey(id))
        {
            return achieves[id];
        }
        // Returns null for an unknown id.
        return null;
    }

    public List<RewardData> GetRewardList()
    {
        List<RewardData> t_RewardList = new List<RewardData>();

        foreach (uint l_RewardData in achieves.Keys)
        {
            t_RewardList.Add(achieves[l_RewardData]);
        }

        // The result is a new list on each call, so its order does not depend on the dictionary's
        // enumeration order.
        t_RewardList.Sort();

        return t_RewardList;
    }
    
}
