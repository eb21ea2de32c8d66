/*
 * Loads reward lists from two tables: ItemAwardInfo rows keyed by their NO column, and FirstCharge
 * rows kept as a single first-charge reward. Each row's reward text is split into item groups, and
 * each kept group adds one entry to three parallel lists (type id, item id, count) that share
 * indexes. Instance runs the load on first access, and QuestCsv.QuestData reads these rewards by
 * RewardId.
 */
using UnityEngine;
using CSVData;
using System;
using System.Collections.Generic;
/// <summary>
/// 奖励
/// </summary>
public class QuestRewardCsv
{
        static QuestRewardCsv mInstance;

        public static QuestRewardCsv Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new QuestRewardCsv();
                    mInstance.load();
                }
                return mInstance;
            }
        }

        public class RewardData
        {
            public uint Id;

            public List<uint> RewardTypeIds = new List<uint>();
            public List<uint> RewardUlIds = new List<uint>();
            public List<uint> RewardNumbers = new List<uint>();

            public RewardData()
            {

            }

            /// <summary>
            /// Builds a reward from id-count nodes, skipping any node whose id or count is 0 so the
            /// three lists stay aligned.
            /// </summary>
            public RewardData(SUidCountNode[] nodes)
            {
                for (int i = 0; i < nodes.Length; i++)
                {
                    if (nodes[i].mUid == 0 || nodes[i].mCount == 0) continue;
                    RewardTypeIds.Add(ItemTypeUtil.ItemULidToTypeId(nodes[i].mUid));
                    RewardUlIds.Add(nodes[i].mUid);
                    RewardNumbers.Add(nodes[i].mCount);
                }
            }
        }

        private QuestRewardCsv.RewardData FirstChargeReward;

        Dictionary<uint, RewardData> Quests = new Dictionary<uint, QuestRewardCsv.RewardData>();

        string tableName = "ItemAwardInfo";
        string tableName2 = "FirstCharge";

        void load()
        {
            var csv = CSVTableBundle.Load(tableName);

            foreach (var row in csv.Records)
            {
                var data = new RewardData();
                data.Id = CastUtil.ParseUint(row["NO"], 0);

                string list = row["ItemAwards"];
                string[] itemGrows = list.Split(';');
                // A row needs at least one ';' to be kept. "1001,5,0;" splits into "1001,5,0" and
                // an empty group, giving item 1001 with count 5, while "1001,5,0" alone is skipped
                // and never added.
                if (itemGrows.Length <= 1) continue; //至少一个物品
                for (int i = 0; i < itemGrows.Length; i++)
                {
                    string itemGrow = itemGrows[i];
                    string[] itemGrowSplit = itemGrow.Split(',');
                    // A group needs three or more comma fields: the first is the item id and the
                    // second the count, and later fields are not read.
                    if (itemGrowSplit.Length <= 2) continue;

                    data.RewardTypeIds.Add(ItemTypeUtil.ItemULidToTypeId(CastUtil.ParseUint(itemGrowSplit[0], 0)));
                    data.RewardUlIds.Add(CastUtil.ParseUint(itemGrowSplit[0], 0));
                    data.RewardNumbers.Add(CastUtil.ParseUint(itemGrowSplit[1], 0));
                }
                // Dictionary.Add throws when two rows share NO.
                Quests.Add(data.Id, data);
            }

            csv = CSVTableBundle.Load(tableName2);

            foreach (var row in csv.Records)
            {
                var data = new RewardData();
                data.Id = CastUtil.ParseUint(row["NO"], 0);

                string list = row["rewardGroup"];
                string[] itemGrows = list.Split(';');
                if (itemGrows.Length <= 1) continue; //至少一个物品
                for (int i = 0; i < itemGrows.Length; i++)
                {
                    string itemGrow = itemGrows[i];
                    string[] itemGrowSplit = itemGrow.Split(',');
                    if (itemGrowSplit.Length <= 2) continue;

                    data.RewardTypeIds.Add(ItemTypeUtil.ItemULidToTypeId(CastUtil.ParseUint(itemGrowSplit[0], 0)));
                    data.RewardUlIds.Add(CastUtil.ParseUint(itemGrowSplit[0], 0));
                    data.RewardNumbers.Add(CastUtil.ParseUint(itemGrowSplit[1], 0));
                }
                // Each qualifying FirstCharge row overwrites the previous one, so the last such
                // row in table order is kept; with none, the field stays null.
                FirstChargeReward = data;
            }
        }


    public QuestRewardCsv.RewardData GetFirstChargeReward()
    {
        return FirstChargeReward;
    }

    public RewardData GetQuestRewardData(uint rewardId)
    {
        if (Quests.ContainsKey(rewardId))
        {
            return Quests[rewardId];
        }
        return null;
    }

    /// <summary>
    /// Copies every reward into a new list sorted by ascending Id; the RewardData objects are
    /// shared with the table.
    /// </summary>
    public List<RewardData> GetRewardList()
    {
        List<RewardData> list = new List<RewardData>();

        foreach (var item in Quests.Keys)
        {
            list.Add(Quests[item]);
        }

        list.Sort((x, y) => x.Id.CompareTo(y.Id));

        return list;
    }

}
