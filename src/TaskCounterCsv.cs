/*
 * Defines task counters read from the TaskCounterCsv table. Each counter watches one event and
 * holds up to five parameter thresholds, each with a comparison operator. load fills one map by
 * counter id and another by a key built from the event id and all thresholds, keeping only the
 * first counter per key. IsFillCondition tests an incoming parameter array against the thresholds,
 * and GetCounterById serves lookups after Instance has loaded the table on first access.
 */
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class TaskCounterCsv
{
    public class CounterData
    {
        public uint CounterId;              //计数器ID
        public uint SumFlag;                //是否累计次数
        public uint EventId;                //事件ID
        public uint MaxCount;               //最大值
        public uint ParamCount;             //条件个数
        public int[] Param = new int[5];    //条件参数
        public int[] CompParam = new int[5];//0 : = , 1 : > , 2 : >= , 3 : < , 4 : <=

        public bool IsSumCount()
        {
            return SumFlag != 0 ? true : false;
        }

        /// <summary>
        /// Only the slots the caller passes are checked, and a slot whose threshold is 0 is
        /// ignored, so no slot can require the value 0. Every other slot passes only if its
        /// operator code is 0 to 4 and the comparison holds. Example: Param {3,0,…}, CompParam
        /// {2,…} and input {5,9} pass, since 5 &gt;= 3 and slot 1 is unused. uint inputs and int
        /// thresholds are compared as long values.
        /// </summary>
        public bool IsFillCondition(uint[] param)
        {
            for (int i = 0; i < param.Length; i++)
            {
                if (Param[i] == 0)
                {
                    continue;
                }
                else
                {
                    if (CompParam[i] == 0 && param[i] == Param[i]) continue;
                    if (CompParam[i] == 1 && param[i] > Param[i]) continue;
                    if (CompParam[i] == 2 && param[i] >= Param[i]) continue;
                    if (CompParam[i] == 3 && param[i] < Param[i]) continue;
                    if (CompParam[i] == 4 && param[i] <= Param[i]) continue;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same rules as the uint overload, applied to signed inputs.
        /// </summary>
        public bool IsFillCondition(int[] param)
        {
            for (int i = 0; i < param.Length; i++)
            {
                if (Param[i] == 0)
                {
                    continue;
                }
                else
                {
                    if (CompParam[i] == 0 && param[i] == Param[i]) continue;
                    if (CompParam[i] == 1 && param[i] > Param[i]) continue;
                    if (CompParam[i] == 2 && param[i] >= Param[i]) continue;
                    if (CompParam[i] == 3 && param[i] < Param[i]) continue;
                    if (CompParam[i] == 4 && param[i] <= Param[i]) continue;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Joins the event id and every param slot with a separator, so distinct values give
        /// distinct keys and slot positions are kept even when zeros sit between values.
        /// </summary>
        public string GetKey()
        {
            // Example: EventId 7 with Param {3,0,5,0,0} gives "7_3_0_5_0_0".
            StringBuilder s = new StringBuilder();
            s.Append(EventId);
            for (int i = 0; i < Param.Length; i++)
            {
                s.Append('_');
                s.Append(Param[i]);
            }
            return s.ToString();
        }
    }

    private static TaskCounterCsv mInstance;
    private string tableName = "TaskCounterCsv";
    Dictionary<uint, CounterData> mCounters = new Dictionary<uint, CounterData>();
    Dictionary<string, CounterData> keyCounters = new Dictionary<string, CounterData>();

    public static TaskCounterCsv Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new TaskCounterCsv();
                mInstance.load();
            }
            return mInstance;
        }
    }

    void load()
    {
        CSVTable table = CSVTableBundle.Load(tableName);
        foreach (CSVTable.RowData dr in table.Records)
        {
            // SumFlag is parsed with 1 as its default while the other fields use 0, so a blank
            // flag makes IsSumCount true.
            CounterData data = new CounterData
            {
                CounterId = CastUtil.ParseUint(dr["Counterid"], 0),
                EventId = CastUtil.ParseUint(dr["Eventid"], 0),
                MaxCount = CastUtil.ParseUint(dr["Maxcount"], 0),
                SumFlag = CastUtil.ParseUint(dr["Sumflag"], 1),
                ParamCount = 0
            };

            // Columns are numbered from 1, running from Param1 with ParamOp1 to Param5 with
            // ParamOp5 and filling array slots 0 to 4; ParamCount counts the nonzero thresholds.
            for (int i = 1; i <= data.Param.Length; i++)
            {
                string paramKey = ("Param" + i).ToString();
                string compKey = ("ParamOp" + i).ToString();
                data.Param[i - 1] = CastUtil.ParseInt(dr[paramKey], 0);
                data.CompParam[i - 1] = CastUtil.ParseInt(dr[compKey], 0);
                if (data.Param[i - 1] != 0)
                {
                    data.ParamCount++;
                }
            }

            // When two counters share an event and thresholds, only the first stays in
            // keyCounters, while both go into mCounters.
            if (!keyCounters.ContainsKey(data.GetKey()))
            {
                keyCounters.Add(data.GetKey(), data);
            }

            // Counter ids must be unique, because Dictionary.Add throws on a repeat.
            mCounters.Add(data.CounterId, data);
        }
    }

    public CounterData GetCounterById(uint counterId)
    {
        // A missing id is logged as an error and gives null.
        if (mCounters.ContainsKey(counterId))
        {
            return mCounters[counterId];
        }
        Debug.LogError("no such task counter id : " + counterId);
        return null;
    }
}
