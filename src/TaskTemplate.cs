/*
 * Loads task templates from the TaskTemplate table and files each row into three maps:
 * achievements by TaskId, other tasks by Index, and every row by CounterId. IsAchieve decides the
 * first split by comparing Type with AchievementConstDefine.AchieveType. Name and Description hold
 * raw keys and localize them on each read. The lookups log an error and return null when nothing
 * matches.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class TaskTemplate
{
    public class TaskTemplateData
    {
        public uint Index;
        public uint TaskId;
        public uint CounterId;
        public string Name
        {
            get { return Localization.Get(name); }
            set { name = value; }
        }
        public string name;

        public string Description
        {
            get { return Localization.Get(desc); }
            set { desc = value; }
        }
        public string desc;

        public uint Type;
        public uint jumpEnum;
        public uint jumpParam;

        public bool IsAchieve()
        {
            return (AchievementConstDefine.AchieveType == Type);
        }
    }

    private static TaskTemplate mInstance;
    private string tableName = "TaskTemplate";
    Dictionary<uint, TaskTemplateData> tasks = new Dictionary<uint, TaskTemplateData>();
    Dictionary<uint, TaskTemplateData> achieves = new Dictionary<uint, TaskTemplateData>();
    public Dictionary<uint, TaskTemplateData> counters = new Dictionary<uint, TaskTemplateData>();

    public static TaskTemplate Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new TaskTemplate();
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
            TaskTemplateData data = new TaskTemplateData()
            {
                Index = CastUtil.ParseUint(dr["index"], 0),
                TaskId = CastUtil.ParseUint(dr["taskid"], 0),
                CounterId = CastUtil.ParseUint(dr["Counterid"], 0),
                Name = dr["name"],
                Description = dr["desc"],
                Type = CastUtil.ParseUint(dr["Type"], 0),
                jumpEnum = CastUtil.ParseUint(dr["jumpEnum"], 0),
                jumpParam = CastUtil.ParseUint(dr["jumpParam"], 0),
            };
            // The achievement and task maps use different keys, so TaskIds must be unique among
            // achievements and Indexes unique among tasks, or Add throws.
            if (data.IsAchieve())
            {
                achieves.Add(data.TaskId,data);
            }
            else
            {
                tasks.Add(data.Index, data);
            }
            // Every row, achievement or not, goes into counters, so CounterId must be unique
            // across the whole table.
            counters.Add(data.CounterId, data);
        }
    }

    public TaskTemplateData GetQuestData(uint questId, uint counterId)
    {
        // Scans only the non-achievement tasks in a linear pass and returns the first row matching
        // both TaskId and CounterId, so an achievement never matches here.
        foreach (TaskTemplateData data in tasks.Values)
        {
            if (data.TaskId == questId)
            {
                if (data.CounterId == counterId)
                {
                    return data;
                }
            }
        }
        Debug.LogError("no questid or counterid templet : " + questId + " , " + counterId);
        return null;
    }

    public TaskTemplateData GetAchieveDataById(uint achieveId)
    {
        if (achieves.ContainsKey(achieveId))
        {
            return achieves[achieveId];
        }
        Debug.LogError("no such achieve data : " + achieveId);
        return null;
    }

    public TaskTemplateData GetTemplateDataByCounterId(uint counterId)
    {
        // Finds achievements and tasks alike, since counters holds every row.
        if (counters.ContainsKey(counterId))
        {
            return counters[counterId];
        }
        Debug.LogError("no such counter data : " + counterId);
        return null;
    }
}
