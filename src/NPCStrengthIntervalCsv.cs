/*
 * Loads the NPCStrengthInterval table once, on first access to Instance, into rows keyed by Id,
 * keeping the first row for each Id. Each row holds a strength and twenty parameters from columns
 * Param1 to Param20. GetLowBound and GetUpBound return the rows on either side of a strength, and
 * NPCStrengthCoefCsv.GetStrengthParam blends their parameters into thresholds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class NPCStrengthIntervalData
{
    public int Id;
    public int BattleStrength;
    /// <summary>
    /// Twenty values, indexed 0 to 19 for columns Param1 to Param20.
    /// </summary>
    public float[] Params;
}

public class NPCStrengthIntervalCsv
{
    public static NPCStrengthIntervalCsv mInstance;
    private string tableName = "NPCStrengthInterval";
    private Dictionary<int, NPCStrengthIntervalData> mDic = new Dictionary<int, NPCStrengthIntervalData>();
    private int mParamCnt = 20;

    public static NPCStrengthIntervalCsv Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new NPCStrengthIntervalCsv();
                mInstance.load();
            }

            return mInstance;
        }
    }

    private void load()
    {
        CSVTable csvtab = CSVTableBundle.Load(tableName);
        foreach (var item in csvtab.Records)
        {
            if (mDic.ContainsKey(CastUtil.ParseInt(item["Id"])))
            {
                continue;
            }

            NPCStrengthIntervalData data = new NPCStrengthIntervalData(){
                Id = CastUtil.ParseInt(item["Id"]),
                BattleStrength = CastUtil.ParseInt(item["BattleStrength"]),
            };

            data.Params = new float[mParamCnt];
            for (int i = 1; i <= mParamCnt; i += 1)
            {
                data.Params[i - 1] = CastUtil.ParseFloat(item["Param" + i]);
            }
            mDic.Add(data.Id, data);
        }
    }

    public NPCStrengthIntervalData GetLowBound(int strength)
    {
        // Descending order returns the highest strength at or below the target.
        var result = from p in mDic.Values where p.BattleStrength <= strength orderby p.BattleStrength descending select p;
        List<NPCStrengthIntervalData> lst = result.ToList();
        // Null when no row is at or below the strength.
        if (lst.Count > 0)
        {
            return lst[0];
        }
        return null;
    }

    /// <summary>
    /// Returns the row with the lowest strength strictly above the given one, or null if there is
    /// none, so a row exactly at the strength belongs to GetLowBound instead. For rows at 100 and
    /// 200, strength 100 gives 200 here and 100 from GetLowBound.
    /// </summary>
    public NPCStrengthIntervalData GetUpBound(int strength)
    {
        var result = from p in mDic.Values where p.BattleStrength > strength orderby p.BattleStrength select p;
        List<NPCStrengthIntervalData> lst = result.ToList();
        if (lst.Count > 0)
        {
            return lst[0];
        }
        return null;
    }
}
