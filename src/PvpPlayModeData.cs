/*
 * Holds one PVP play mode row: its mode enums, a localized menu name, time windows and the outland
 * ids it can run on, which the two parse helpers fill. It builds a key from its mode enums to ask
 * PvpPlayModeInfoCsv about choosing a fire mode.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class PvpPlayModeData : IEndlessDataProvider
{
    public uint Index;
    public EPvpMode PvpMode;
    public EPvpTeamReviveMode PlayMode;
    public EPvpTeamReviveMenu PlayMenu;
    public EPvpFireMode FireMode;
    public string MenuIcon;
    string menuName;
    public string MenuName
    {
        get
        {
            return Localization.Get(menuName);
        }
        set
        {
            menuName = value;
        }
    }
    public List<int> beginTime;
    public List<int> endTime;
    public List<int> PvpOutlandIdList;

    /// <summary>
    /// ParseOutlandIds must run first, because PvpOutlandIdList is null until then.
    /// </summary>
    public int RandomOutlandId()
    {
        int index = RandomUtil.RandomIndex(PvpOutlandIdList.Count);
        return PvpOutlandIdList[index];
    }
    /// <summary>
    /// 当选择准星时,是否可以选择 开火模式
    /// </summary>
    /// <returns></returns>
    public bool IsEnableFireModeChoice
    {
        get
        {
            return CSVData.CSVBase<PvpPlayModeInfoCsv>.Instance.HasTwoFireMode(KeyWithoutFireMode);
        }
    }
    /// <summary>
    /// Joins the enum names of PvpMode, PlayMode and PlayMenu with no separator and leaves out
    /// FireMode, so rows that differ only by fire mode share one key.
    /// </summary>
    public string KeyWithoutFireMode
    {
        get
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(PvpMode);
            sb.Append(PlayMode);
            sb.Append(PlayMenu);
            return sb.ToString();
        }
    }
    #region  简单解析

    /// <summary>
    /// Always replaces the list, so null or empty content leaves an empty list and not null. Each
    /// piece split on CSV_Parse.SplitChar1 is parsed with 0 as the fallback.
    /// </summary>
    public void ParseOutlandIds(string content)
    {
        PvpOutlandIdList = new List<int>();
        if (string.IsNullOrEmpty(content))
        {
            return;
        }
        string[] arr = content.Split(CSV_Parse.SplitChar1);
        for (int i = 0; i < arr.Length; i++)
        {
            PvpOutlandIdList.Add(CastUtil.ParseInt(arr[i], 0));
        }
    }

    /// <summary>
    /// When content contains '|', it splits on '&amp;' and reads only the even-indexed pieces as
    /// begin|end pairs, so "10|20&amp;x&amp;30|40" gives begins 10 and 30 and ends 20 and 40.
    /// Without '|', the first two pieces split on '&amp;' form one pair, so "8&amp;22" gives begin
    /// 8 and end 22. Fewer than two pieces makes arr[1] throw.
    /// </summary>
    public void ParseLimitTime(string content)
    {
        beginTime = new List<int>();

        endTime = new List<int>();


        if (string.IsNullOrEmpty(content))
        {
            return;
        }
        char split = '&';
        if (content.Contains("|"))
        {
            string[] arrs = content.Split(split);
            for (int i = 0; i < arrs.Length; i += 2)
            {
                string[] arr = arrs[i].Split('|');
                beginTime.Add(CastUtil.ParseInt(arr[0], 0));
                endTime.Add(CastUtil.ParseInt(arr[1], 0));
            }
        }
        else
        {
            string[] arr = content.Split(split);
            beginTime.Add(CastUtil.ParseInt(arr[0], 0));
            endTime.Add(CastUtil.ParseInt(arr[1], 0));
        }
    }

    #endregion

    #region IEndlessDataProvider 成员

    public object GetData()
    {
        return this;
    }

    #endregion
}
