/*
 * Reads the sign-in table once into two dictionaries. Every row gives a daily reward keyed by
 * DayIndex, and rows with a TotalRewards cell also give a cumulative box reward keyed by the same
 * day number. The getters return null for keys that are absent.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVDefine;
using CSVData;

public class NewSignInCsv
{
    const string tableName = "NewSignIn";
    static NewSignInCsv mInstance;

    private Dictionary<uint, SignInDayInfo> mDicDayInfo = new Dictionary<uint, SignInDayInfo>();
    private Dictionary<uint, SignInBoxData> mDicBoxData = new Dictionary<uint, SignInBoxData>();

    public class SignInDayInfo
    {
        public uint DayIndex;
        public uint RewardTypeId;
        public uint RewardUlId; // UL
        public uint RewardCount;
        public uint BonusReqLevel;
        private string mBonusDesc;
        public string BonusDesc
        {
            get
            {
                return Localization.Get(mBonusDesc);
            }
            set
            {
                mBonusDesc = value;
            }
        }
    }

    public class SignInBoxData
    {
        public uint RequireDay;
        public uint RewardTypeId;
        public uint RewardUlId; // UL
        public uint RewardCount;
    }

    public static NewSignInCsv Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new NewSignInCsv();
                mInstance.load();
            }
            return mInstance;
        }
    }

    private void load()
    {
        CSVTable table = CSVTableBundle.Load(tableName);
        foreach (var record in table.Records)
        {
            SignInDayInfo t = new SignInDayInfo();
            t.DayIndex = CastUtil.ParseUint(record[CSVHead.DayIndex], 0);
            // The Reward cell has the form "ulId:count": for "5001:20", RewardUlId is 5001 and
            // RewardCount is 20, and the type id is derived from the UL id. A cell without ':' has
            // no element 1, so the indexing below throws.
            t.RewardUlId = CastUtil.ParseUint(record[CSVHead.Reward].Split(':')[0], 0);
            t.RewardTypeId = ItemTypeUtil.ItemULidToTypeId(t.RewardUlId);
            t.RewardCount = CastUtil.ParseUint(record[CSVHead.Reward].Split(':')[1], 0);
            t.BonusReqLevel = CastUtil.ParseUint(record[CSVHead.AdditionalLvlimit], 0);
            t.BonusDesc = (record[CSVHead.AdditionalDescribe]);
            // A repeated DayIndex makes Add throw.
            mDicDayInfo.Add(t.DayIndex, t);

            // Only rows with a non-empty TotalRewards get a box, so the box days are a subset of
            // the day indices.
            if (!string.IsNullOrEmpty(record[CSVHead.TotalRewards]))
            {
                SignInBoxData data = new SignInBoxData();
                data.RequireDay = CastUtil.ParseUint(record[CSVHead.DayIndex], 0);
                data.RewardUlId = CastUtil.ParseUint(record[CSVHead.TotalRewards].Split(':')[0], 0);
                data.RewardTypeId = ItemTypeUtil.ItemULidToTypeId(data.RewardUlId);
                data.RewardCount = CastUtil.ParseUint(record[CSVHead.TotalRewards].Split(':')[1], 0);
                mDicBoxData.Add(data.RequireDay, data);
            }
        }
    }

    public SignInDayInfo GetDayInfoByDayIndex(uint dayIndex)
    {
        if (mDicDayInfo.ContainsKey(dayIndex))
        {
            return mDicDayInfo[dayIndex];
        }
        return null;
    }

    public SignInBoxData GetSignInBoxDataByReqDays(uint days)
    {
        if (mDicBoxData.ContainsKey(days))
        {
            return mDicBoxData[days];
        }
        return null;
    }

    /// <summary>
    /// Builds a new list on each call, so callers can change it without touching mDicBoxData; the
    /// order follows the dictionary's key enumeration.
    /// </summary>
    public List<SignInBoxData> GetAllBoxDataList()
    {
        List<SignInBoxData> list = new List<SignInBoxData>();
        foreach (uint days in mDicBoxData.Keys)
        {
            list.Add(mDicBoxData[days]);
        }
        return list;
    }


 

}
