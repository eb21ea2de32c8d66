/*
 * Loads the NPCStepUnlimitedBonus table once, on first access to Instance, into rows keyed by Id,
 * keeping the first row for each Id and skipping later repeats. Loading also records each distinct
 * TargetId in first-seen order, so a caller can draw a target with RandTargetId and then a row for
 * it with GetDataByTargetId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class NPCStepUnlimitedBonusCsv
{
    private static NPCStepUnlimitedBonusCsv mInstance;
    private List<int> m_TargetIdLst = new List<int>();
    private string m_tableName = "NPCStepUnlimitedBonus";
    private Dictionary<int, NPCStepUnlimitedBonusData> m_Dic = new Dictionary<int, NPCStepUnlimitedBonusData>();
    public class NPCStepUnlimitedBonusData
    {
        public int Id;
        public int TargetId;
        public int GroupId;
        public int[] NpcIds;
        public int[] NpcCnts;
        public int MaxSpawnCnt;
        public int MaxAliveCnt;        
    }
    

    public static NPCStepUnlimitedBonusCsv Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new NPCStepUnlimitedBonusCsv();
                mInstance.init();
            }

            return mInstance;
        }
    }

    private void init()
    {
        CSVTable csvtab = CSVTableBundle.Load(m_tableName);
        foreach (var item in csvtab.Records)
        {
            if (m_Dic.ContainsKey(CastUtil.ParseInt(item["Id"])))
            {
                continue;
            }

            NPCStepUnlimitedBonusData data = new NPCStepUnlimitedBonusData(){
                Id = CastUtil.ParseInt(item["Id"]),
                TargetId = CastUtil.ParseInt(item["TargetId"]),
                GroupId = CastUtil.ParseInt(item["GroupId"]),
                MaxAliveCnt = CastUtil.ParseInt(item["MaxAliveCnt"]),
                MaxSpawnCnt = CastUtil.ParseInt(item["MaxSpawnCnt"]),
            };
            // NpcId_Cnt holds ';'-separated segments, each split on '_' into an NPC id and a
            // count, so NpcIds[i] and NpcCnts[i] come from the same segment.
            string npcs = item["NpcId_Cnt"];
            string[] strs = npcs.Split(';');
            int index = 0;
            data.NpcIds = new int[strs.Length];
            data.NpcCnts = new int[strs.Length];
            foreach (var it in strs)
            {
                string[] srts = it.Split('_');
                data.NpcIds[index] = CastUtil.ParseInt(srts[0]);
                // The count text loses its first character before parsing, so only the characters
                // after it are read as the number.
                data.NpcCnts[index] = CastUtil.ParseInt(srts[1].Substring(1, srts[1].Length - 1));
                ++index;
            }

            if (m_TargetIdLst.IndexOf(data.TargetId) == -1)
            {
                m_TargetIdLst.Add(data.TargetId);
            }
            m_Dic.Add(data.Id, data);
        }
    }


    public int RandTargetId()
    {
        // Picks the target at the index RandomUtil.RandomIndex returns for the list's size.
        return m_TargetIdLst[RandomUtil.RandomIndex(m_TargetIdLst.Count)];
    }

    public NPCStepUnlimitedBonusData GetDataByTargetId(int targetId)
    {
        // Returns null for a target that was never loaded; otherwise it gathers the rows sharing
        // that TargetId and picks one through RandomUtil.RandomIndex.
        int index = m_TargetIdLst.IndexOf(targetId);
        if (index == -1)
        {
            return null;
        }

        var result = m_Dic.Values.Where(p => p.TargetId == m_TargetIdLst[index]);
        var lst = result.ToList();
        return lst[RandomUtil.RandomIndex(lst.Count)];
    }
}
