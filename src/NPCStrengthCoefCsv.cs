/*
 * Loads the NPCStrengthCoef table once, on first access to Instance, into rows keyed by Id, each
 * with a strength, a battle type and twenty parameters from columns Param1 to Param20.
 * GetStrengthParam brackets a strength between two coefficient rows of one battle type. It then
 * uses the NPCStrengthIntervalCsv rows around that strength to turn delta into a parameter index,
 * and interpolates that parameter between the two coefficient rows.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class NPCStrengthCoefCsv
{
    public static NPCStrengthCoefCsv mInstance;
    private string tableName = "NPCStrengthCoef";
    private Dictionary<int, NPCStrengthCoefData> mDic = new Dictionary<int, NPCStrengthCoefData>();
    private int mParamCnt = 20;

    public enum EBattleType
    {
        ELow,
        EHigh
    }

    public class NPCStrengthCoefData
    {
        public int Id;
        public int BattleStrength;
        /// <summary>
        /// Cast straight from the BattleType column's integer, so 0 reads as ELow and 1 as EHigh.
        /// </summary>
        public EBattleType BattleType;
        public EOutlandType LevelType;
        public float[] Params;
    }

    public static NPCStrengthCoefCsv Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new NPCStrengthCoefCsv();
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
            // The first row for an Id wins, and later rows with the same Id are skipped.
            if (mDic.ContainsKey(CastUtil.ParseInt(item["Id"])))
            {
                continue;
            }

            NPCStrengthCoefData data = new NPCStrengthCoefData(){
                Id = CastUtil.ParseInt(item["Id"]),
                BattleStrength = CastUtil.ParseInt(item["BattleStrength"]),
                LevelType = (EOutlandType)CastUtil.ParseInt(item["LevelType"]),
                BattleType = (EBattleType)CastUtil.ParseInt(item["BattleType"]),
            };

            data.Params = new float[mParamCnt];
            for (int i = 1;i <= mParamCnt; i += 1)
            {
                data.Params[i - 1] = CastUtil.ParseFloat(item["Param" + i]);
            }
            mDic.Add(data.Id, data);
        }
    }

    public float GetStrengthParam(int strength, EBattleType type, int delta)
    {
        float result = 0;
        // Descending order puts the highest strength at or below the target first.
        var min_param_query = from p in mDic.Values where p.BattleStrength <= strength && p.BattleType == type orderby p.BattleStrength descending select p;
        // Ascending order puts the lowest strength above the target first.
        var max_param_query = from p in mDic.Values where p.BattleStrength > strength && p.BattleType == type orderby p.BattleStrength select p;
        List<NPCStrengthCoefData> min_param_lst = min_param_query.ToList();
        List<NPCStrengthCoefData> may_param_lst = max_param_query.ToList();


        // 以防万一，填充上使得程序不会崩溃
        if (min_param_lst.Count == 0)
        {
            // With no row at or below the strength, the nearest row above stands in for both ends,
            // and theta below becomes 1.
            min_param_lst.Add(may_param_lst[0]);
        }

        if (may_param_lst.Count == 0)
        {
            may_param_lst.Add(min_param_lst[0]);
        }
        NPCStrengthCoefData min_data = min_param_lst[0];
        NPCStrengthCoefData max_data = may_param_lst[0];

        // theta is 1 at the lower row's strength and 0 at the upper row's. For rows at 100 and 200
        // and strength 150, it is (150 - 200) / (100 - 200) = 0.5.
        float theta = min_data.BattleStrength == max_data.BattleStrength ? 1f : (strength - max_data.BattleStrength) / (float)(min_data.BattleStrength - max_data.BattleStrength);
        NPCStrengthIntervalData low_data = NPCStrengthIntervalCsv.Instance.GetLowBound(strength);
        NPCStrengthIntervalData up_data = NPCStrengthIntervalCsv.Instance.GetUpBound(strength);
        // As above: past the first or the last interval row, the one bound found stands for both.
        if (low_data == null)
        {
            low_data = up_data;
        }

        if (up_data == null)
        {
            up_data = low_data;
        }

        // Each interval threshold is blended between the upper and lower interval rows with the
        // same theta, and the first index whose threshold is at least delta is chosen. If delta
        // exceeds all twenty, the last index, 19, is used.
        int param_index = mParamCnt - 1;
        for (int i = 0; i < mParamCnt; i += 1)
        {
            if (delta <= up_data.Params[i] + theta * (low_data.Params[i] - up_data.Params[i]))
            {
                param_index = i;
                break;
            }
        }

        // This is a linear blend of the chosen parameter: with the lower row's value 2, the upper
        // row's 4 and theta 0.5, the result is (2 - 4) * 0.5 + 4 = 3.
        result = (min_data.Params[param_index] - max_data.Params[param_index]) * theta + max_data.Params[param_index];
        return result;
    }
}
