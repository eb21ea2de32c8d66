/*
 * Reads the story table into a map keyed by each row's Index column and returns entries by group
 * on request. Instance creates and loads the single instance on first access. Name and Content
 * keep the raw keys in mName and mContent and translate them through Localization on every read.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
namespace CSVData
{
    public class StoryData
    {
        public int Index;
        public int Group;
        public int Id;
        public string Name
        {
            get { return Localization.Get(mName); }
            set{mName = value;}
        }
        public string mName;

        public string Content
        {
            get{ return Localization.Get(mContent);}
            set{mContent = value;}
        }
        public string mContent;
        public int Pos;
        public string Icon;
        public int OpenType;
        
    }

    public class Story
    {
        private static Story mInstance;
        private string tableName = "StoryCSV";
        public Dictionary<int, StoryData> mDic = new Dictionary<int, StoryData>();

        public static Story Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new Story();
                    mInstance.load();
                }
                return mInstance;
            }
        }

        private void load()
        {
            CSVTable table = CSVTableBundle.Load(tableName);
            foreach (CSVTable.RowData dr in table.Records)
            {
                StoryData data = new StoryData
                {
                    Index = CastUtil.ParseInt(dr["index"], 0),
                    Group = CastUtil.ParseInt(dr["Group"], 0),
                    Id = CastUtil.ParseInt(dr["id"], 0),
                    Name = dr["name"],
                    Content = dr["content"],
                    Pos = CastUtil.ParseInt(dr["order"], 0),
                    Icon = dr["icon"],
                    OpenType = CastUtil.ParseInt(dr["opentype"], 0),
                };

                // Rows are keyed by Index, not Id; a repeated Index is logged and the later row is
                // dropped, so the first one wins.
                if (mDic.ContainsKey(data.Index))
                {
                    Debug.LogError("StoryCSV 有重复的id" + data.Index);
                }
                else
                {
                    mDic.Add(data.Index, data);
                }
            }
        }

        public List<StoryData> GetStoryByGroupId(int groupId)
        {
            // Sorts every entry by Id before filtering to the group, so the result comes back in
            // ascending Id order; an unknown group gives an empty list, never null.
            var items = from p in mDic.Values.OrderBy(p => p.Id) where p.Group == groupId select p;
            return items.ToList();
        }
    }
}
