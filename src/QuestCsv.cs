/*
 * Loads the Quest table once into a dictionary by QuestId and groups main-line quests into ordered
 * chains per group id, while daily chains are rebuilt from the player's current quest list on each
 * request. MainTask and DayTask each hold one chain and read each quest's live state from
 * GameContext.Quest to find the quest in progress or whether the chain is done. AddTask orders a
 * chain by parent links, so a quest joins only when its parent is already in the list. Instance
 * builds the table on first access, and QuestData reaches its reward through the QuestRewardCsv
 * singleton.
 */
using CSVData;
using System.Collections.Generic;
using UnityEngine;
using Gameplay;

/// <summary>
/// 任务
/// </summary>
public class QuestCsv
{		
        static QuestCsv mInstance;

        public static QuestCsv Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new QuestCsv();
                    mInstance.load();
                }
                return mInstance;
            }
        }

        public class QuestData
        {
            public uint QuestId;
            public EQuestCycleType CircleType;
            public EQuestType QuestType;
            public uint RewardId;
            public uint ParentId;
            /// <summary>
            /// 任务组ID
            /// </summary>
            public uint GroupId;
            public uint ActivityPoint;
            public uint JumpEnum;
            public uint JumpParam;
            public uint QuestSwitch;
            public string TaskIcon;

            public bool IsQuestControlBySwitch { get { return QuestSwitch == 0; } }

            /// <summary>
            /// Returns null when RewardId has no entry in the reward table.
            /// </summary>
            public QuestRewardCsv.RewardData GetRewardData()
            {
                return QuestRewardCsv.Instance.GetQuestRewardData(RewardId);
            }
        }

        /// <summary>
        /// 主线任务
        /// </summary>
        public class MainTask : IEndlessDataProvider
        {
            public uint GroupId;
            /// <summary>
            /// Quests of one group in chain order, as arranged by AddTask.
            /// </summary>
            List<QuestData> mainTasks = new List<QuestData>();

            /// <summary>
            /// 当前进度的任务
            /// </summary>
            /// <returns></returns>
            public CharacterQuestData.Quest SearchCurProcedingTask()
            {
                if (GameContext.Quest == null)
                {
                    return null;
                }
                // Walks the chain in order and returns the first quest whose state is below
                // EFinish; entries missing from the player's data are logged and skipped.
                for (int i = 0; i < mainTasks.Count; i++)
                {
                    CharacterQuestData.Quest quest = GameContext.Quest.GetTaskById(mainTasks[i].QuestId);
                    if (quest == null)
                    {
                        Debug.LogError("BUG : 未找到主线任务  " + mainTasks[i].QuestId);
                        continue;
                    }
                    if (quest.State < ETaskState.EFinish)
                        return quest;
                }
                // When no quest is below EFinish, the last quest of the chain stands for the
                // group, or null when the chain is empty or that quest is missing.
                if (mainTasks.Count == 0) return null;
                CharacterQuestData.Quest lastquest = GameContext.Quest.GetTaskById(mainTasks[mainTasks.Count - 1].QuestId);
                if (lastquest != null)
                    return lastquest;
                return null;
            }

            /// <summary>
            /// 判断是否有当前组内有当前进度
            /// </summary>
            /// <returns></returns>
            public bool HasTaskFinished()
            {
                if (GameContext.Quest == null)
                {
                    return false;
                }
                // True as soon as one found quest is below EFinish or equals EDoned. A chain of
                // only missing quests, or of states at or past EFinish other than EDoned, gives
                // false.
                for (int i = 0; i < mainTasks.Count; i++)
                {
                    CharacterQuestData.Quest quest = GameContext.Quest.GetTaskById(mainTasks[i].QuestId);
                    if (quest != null && quest.State < ETaskState.EFinish)
                    {
                        return true;
                    }
                    else if (quest != null && quest.State == ETaskState.EDoned)
                    {
                        return true;
                    }
                }
                return false;
            }
            public bool IsAllTaskSubmited()
            {
                if (mainTasks.Count == 0)
                {
                    return false;
                }
                // Only the chain's last quest decides the result, and GameContext.Quest is
                // expected to be set before this is called.
                CharacterQuestData.Quest lastquest = GameContext.Quest.GetTaskById(mainTasks[mainTasks.Count - 1].QuestId);
                if (lastquest != null)
                {
                    return lastquest.State == ETaskState.EDoned;
                }
                return false;
            }


            public void AddTask(QuestData data)
            {
                if (data == null)
                {
                    return;
                }
                // A quest with ParentId 0 goes to the front; any other goes right after the entry
                // whose QuestId equals its ParentId, searching from the end. If the parent is not
                // in the list yet, the quest is dropped, so parents must arrive first: rows A
                // (parent 0), B (parent A) and C (parent B) in that order give [A, B, C], but C
                // before B leaves C out.
                if (data.ParentId == 0)
                {
                    mainTasks.Insert(0, data);

                }
                else
                {
                    for (int i = mainTasks.Count - 1; i >= 0; i--)
                    {
                        if (mainTasks[i].QuestId == data.ParentId)
                        {
                            mainTasks.Insert(i + 1, data);
                            break;
                        }
                    }
                }

            }

            /// <summary>
            /// Hands the group itself to IEndlessDataProvider consumers.
            /// </summary>
            public object GetData()
            {
                return this;
            }
        }
        /// <summary>
        /// 日常任务
        /// </summary>
	public class DayTask : IEndlessDataProvider
	{
		public uint GroupId;
		private List<QuestData> dayTasks=new List<QuestData>();

        /// <summary>
        /// 当前进度的任务
        /// </summary>
        /// <returns></returns>
        public CharacterQuestData.Quest SearchCurProcedingTask()
        {
            if (GameContext.Quest == null)
            {
                return null;
            }
            // Same walk as MainTask: the first quest below EFinish wins, missing ones are logged
            // and skipped, and the last quest is the fallback.
            for (int i = 0; i < dayTasks.Count; i++)
            {
                CharacterQuestData.Quest quest = GameContext.Quest.GetTaskById(dayTasks[i].QuestId);
                if (quest == null)
                {
                    Debug.LogError("BUG : 未找到日常任务  " + dayTasks[i].QuestId);
                    continue;
                }
                if (quest.State < ETaskState.EFinish)
                    return quest;
            }
            if (dayTasks.Count == 0) return null;
            CharacterQuestData.Quest lastquest = GameContext.Quest.GetTaskById(dayTasks[dayTasks.Count - 1].QuestId);
            if (lastquest != null)
                return lastquest;
            return null;
        }

        /// <summary>
        /// 判断是否有当前组内有当前进度
        /// </summary>
        /// <returns></returns>
        public bool HasTaskFinished()
        {
            if (GameContext.Quest == null)
            {
                return false;
            }

            for (int i = 0; i < dayTasks.Count; i++)
            {
                CharacterQuestData.Quest quest = GameContext.Quest.GetTaskById(dayTasks[i].QuestId);
                if (quest != null && quest.State < ETaskState.EFinish)
                {
                    return true;
                }
                else if (quest != null && quest.State == ETaskState.EDoned)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断任务是否全部完成并且领赏
        /// </summary>
        /// <returns></returns>
        public bool IsAllTaskSubmited()
        {
            if (dayTasks.Count == 0)
            {
                return false;
            }
            // As in MainTask, GameContext.Quest must be set, and the result rests on the last
            // quest's state alone.
            CharacterQuestData.Quest lastquest = GameContext.Quest.GetTaskById(dayTasks[dayTasks.Count - 1].QuestId);
            if (lastquest != null)
            {
                return lastquest.State == ETaskState.EDoned;
            }
            return false;
        }

        public void AddTask(QuestData data)
		{
			if (data==null) {
				return;
			}
			// Same parent ordering as MainTask.AddTask; here the order of the player's day quest
			// list decides whether a child finds its parent.
			if (data.ParentId == 0) {
				dayTasks.Insert (0, data);

			}
			else {
				for (int i=dayTasks.Count-1;i>=0;i--) {
					if (dayTasks [i].QuestId == data.ParentId) {
						dayTasks.Insert (i + 1, data);
						break;
					}
				}
			}
		}

		public object GetData()
		{
			return this;
		}
	}

	/// <summary>
	/// Every loaded quest by QuestId, of every quest type and including those in group 0.
	/// </summary>
	Dictionary<uint, QuestData> quests = new Dictionary<uint, QuestData> ();
     Dictionary<uint, MainTask> mainTasks = new Dictionary<uint, MainTask>();

    Dictionary<uint, DayTask> daytasks = new Dictionary<uint, DayTask> ();

	string tableName = "Quest";

	void load()
	{

		var csv = CSVTableBundle.Load(tableName);

		foreach (var row in csv.Records)
		{
			var data = new QuestData();
			data.QuestId =  CastUtil.ParseUint(row["QuestId"], 0);
			data.CircleType = (EQuestCycleType)(int)CastUtil.ParseUint (row["CircleType"], 0);

			data.RewardId = CastUtil.ParseUint(row["RewardInfoId"], 0);
			data.QuestType = (EQuestType)(int)CastUtil.ParseUint(row ["QuestType"], 0);
			data.GroupId = CastUtil.ParseUint (row ["groupId"], 0);
			data.ParentId = CastUtil.ParseUint(row ["parentId"], 0);
            data.ActivityPoint = CastUtil.ParseUint(row ["ActivityPoint"], 0);
            data.QuestSwitch = CastUtil.ParseUint(row ["QuestSwitch"], 0);
			data.TaskIcon = row["TaskIcon"];
			// Dictionary.Add throws when two rows share a QuestId. The quest is stored before the
			// group-0 skip, so GetQuestData still finds quests that are not shown.
			quests.Add(data.QuestId, data);
			// Only MAIN quests are grouped at load, and in table order, so a child row must come
			// after its parent row to stay in its chain.
			if (data.QuestType == EQuestType.MAIN) {

				if (data.GroupId == 0) {continue;}//0组代表不在任务栏显示
				//归组
				if (mainTasks.ContainsKey (data.GroupId)) {
					mainTasks [data.GroupId].AddTask (data);
				} else {
					QuestCsv.MainTask maingroup = new QuestCsv.MainTask ();
					maingroup.GroupId = data.GroupId;
					maingroup.AddTask (data);
					mainTasks.Add (maingroup.GroupId, maingroup);
				}

			}
		}
    }
    /// <summary>
    /// 主线任务集合
    /// </summary>
    /// <returns></returns>
    public Dictionary<uint, MainTask> GetMainTasks()
    {
        // Returns the stored dictionary, not a copy.
        return mainTasks;
    }

	public Dictionary<uint, DayTask> GetDayTasks()
	{
		// Daytasks is cleared and rebuilt from the player's day quests on each call.
		daytasks.Clear ();
		var tasks = GameContext.Quest.GetTaskByQuestType (EQuestType.DAY);
		for (int i = 0; i < tasks.Count; i++) {
			if (tasks[i].QuestData.GroupId == 0) { continue; }//0组代表不在任务栏显示
			if (daytasks.ContainsKey (tasks[i].QuestData.GroupId)) {
				daytasks [tasks[i].QuestData.GroupId].AddTask (tasks[i].QuestData);
			} else {
				QuestCsv.DayTask day = new QuestCsv.DayTask ();
				day.GroupId = tasks[i].QuestData.GroupId;
				day.AddTask (tasks[i].QuestData);
				daytasks.Add (tasks[i].QuestData.GroupId, day);
			}

		}

        // The same dictionary instance comes back on each call, so a reference kept from an
        // earlier call is emptied and refilled by the next one.
        return daytasks;
	}

	public QuestData GetQuestData(uint questId)
	{
		if (quests.ContainsKey(questId))
		{
			return quests[questId];
		}
		// A miss logs an error and returns null; Test does the same lookup without the log.
		Debug.LogError("have no quest "+questId);
		return null;
	}

	public QuestData Test(uint questId)
	{
		if (quests.ContainsKey(questId))
		{
			return quests[questId];
		}
		return null;
	}
}
