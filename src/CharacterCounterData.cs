/*
 * Keeps the character's task counters, each a server-sent count toward a table condition. Counters
 * are stored by counter id and also grouped by the event id of their table row. UpdateData creates
 * or refreshes a Counter from a server node. The nested Counter finds its row and maximum through
 * TaskCounterCsv, or through the hub's activity template node for daily activities. When an update
 * reaches the maximum, the counter marks the matching achievement or quest as ready through
 * CharacterDataHub.Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;

public class CharacterCounterData : ObNPMemberBase {
    private Dictionary<uint, Counter> counterDict = new Dictionary<uint, Counter>();            // 对应一条特定条件的达成数据
	/// <summary>
	/// Each list holds the counters whose table row has that event id, in the order they were first
	/// stored; GetGroupListByEventType returns the list itself, not a copy.
	/// </summary>
	private Dictionary<uint, List<Counter>> activityDict = new Dictionary<uint, List<Counter>>();// 成就对应的列表

    public CharacterCounterData(){

    }

	/// <summary>
	/// A known id only has its fields and count refreshed and keeps its place in its group. A new
	/// id is stored and, when its table row resolves, joins the group of its event id once.
	/// </summary>
	public void UpdateData(SPlayerInfoCounterNode node){
        if ( counterDict.ContainsKey(node.mCounterId)){//活动在界面上重新开启，刷新活动界面，更新活动计数
            counterDict[node.mCounterId].CounterId = node.mCounterId;
            counterDict[node.mCounterId].TaskId = node.mCounterTypeId;
            counterDict[node.mCounterId].TaskType = (ETaskType)node.mCounterType;
            counterDict[node.mCounterId].IsAchieve = node.mCounterType == (int)ETaskType.ETT_AchieveTask;
            // Data is a table lookup, so the count is applied only when a row is found for the
            // counter.
            if (counterDict[node.mCounterId].Data != null)
                counterDict[node.mCounterId].UpdateCount(node.mCurCount);
        }//找到counterId
		else{
			Counter c = new Counter( node.mCounterId );
            c.CounterId = node.mCounterId;
            c.TaskId = node.mCounterTypeId;
            c.TaskType = (ETaskType)node.mCounterType;
            c.IsAchieve = node.mCounterType == (int)ETaskType.ETT_AchieveTask;
			if( c.Data!=null )
				c.UpdateCount( node.mCurCount );
            counterDict.Add(c.CounterId, c );//放入自己的计数字典里
			// A counter with no row stays in counterDict but joins no group.
			if( c.Data!=null ){

				if( activityDict.ContainsKey( c.Data.EventId ))//事件的触发类型，成就会监听自己
			    	activityDict[ c.Data.EventId ].Add( c );
			}//在成就, 活动界面一定可以找到一个Data, 但在Notify时，需要找到其它Group
			else{
				return;
			}

			// This is true only when the check above found no list, so the counter is never added
			// to its group twice.
			if( !activityDict.ContainsKey( c.Data.EventId )){

				activityDict.Add( c.Data.EventId, new List<Counter>());
				activityDict[ c.Data.EventId ].Add( c );
			}
		 }
    } 

	public Counter GetCounterData( uint counterId ){
        if ( counterDict.ContainsKey(counterId)){
            return counterDict[counterId];
        }
        return null;
	}

    public bool HasCounter(uint counterId) {
        return counterDict.ContainsKey(counterId);
    }
	
    public List<Counter> GetGroupListByEventType(EEventId type){
        if (activityDict.ContainsKey((uint)type)){
            return activityDict[(uint)type];
        } 
        return null;
	}

    public void RemoveCounter(uint counterId) {
        if (counterDict.ContainsKey(counterId) == false) return;

        uint eventId = counterDict[counterId].Data.EventId;
		List<Counter> l = activityDict[ eventId ];

		// Only the first entry with this id leaves the group, because the loop stops there.
		for( int i=0;i<l.Count;i++){

            if (l[i].CounterId == counterId) {
				l.RemoveAt( i );
				break;
			}
		}
        counterDict.Remove(counterId);
	}

    public void ResetEveryCounter() {
        // Sets every stored count to zero directly, so no completion notice is sent.
        foreach (Counter c in counterDict.Values) {
            c.Count = 0;
        }
    }

    public void ResetCounter(uint counterId) {
        if (counterDict.ContainsKey(counterId) == false) return;

        // Drops the counter from its group and then the id, so the server's next node for that
        // id makes a new counter that joins the group once.
        uint eventId = counterDict[counterId].Data.EventId;
        List<Counter> l = activityDict[eventId];
        for (int i = 0; i < l.Count; i++) {
            if (l[i].CounterId == counterId) {
                l.RemoveAt(i);
                break;
            }
        }
        counterDict.Remove(counterId);
    }

    public class Counter {
        public uint CounterId;
        public uint TaskId;
        private uint mCount;
        public bool IsAchieve;

        public Counter(uint counterId) {
        }

        private uint mMaxCount;
        
        public uint Count{
            // Reads are clamped to the maximum while the stored value may be higher: a stored 12
            // with MaxCount 10 reads 10.
            get { return mCount >= MaxCount ? MaxCount : mCount; }
            set { mCount = value; }
        }

        public ETaskType TaskType;

		public void NotifyAchieveOrQuest(){
            
            if (IsAchieve) {
                CharacterAchieveData.Achieve ach = CharacterDataHub.Instance.GetAchieveData(TaskId);
                if (ach != null)
                    ach.UpdateState(ETaskState.ETS_MsgReady);
            }
            else {
                CharacterQuestData.Quest q = CharacterDataHub.Instance.GetTaskById(TaskId);
                if (q != null)
                    q.UpdateState(ETaskState.ETS_MsgReady);
            }
		}

		/// <summary>
		/// Fetched from the hub on first use and kept; a null result is fetched again on the next
		/// read.
		/// </summary>
		CharacterQuestData.ActivityTempNode mActTempNode = null;
		public CharacterQuestData.ActivityTempNode ActTempNode{
			get{
				if( mActTempNode==null )
                    mActTempNode = CharacterDataHub.Instance.GetActTempNode(TaskId);
				return mActTempNode;
			}
		}

		public uint MaxCount{
            // Daily activities take the maximum from the activity template; every other type takes
            // it from the counter's table row.
            get { return TaskType == ETaskType.ETT_DialyActivity ? ActTempNode.MaxCount : Data.MaxCount; }
            set { mMaxCount = value; }
            
		}

		public TaskCounterCsv.CounterData Data{
			get{
				// A daily activity's row is found by the template's counter id instead of its own.
				if( TaskType==ETaskType.ETT_DialyActivity )
					return TaskCounterCsv.Instance.GetCounterById( ActTempNode.CounterId );
				else
					return TaskCounterCsv.Instance.GetCounterById( CounterId );
			}
		}

        //公共UI方法集合

        public string CountToMaxPercentString(){
            // Dungeon-day counts are shown divided by 60 with integer division, so Count 150 and
            // MaxCount 600 give "2/10".
            return Data.EventId == (int)EEventId.EET_DungeonPassDay
                    ? (Count / 60) + "/" + (MaxCount / 60)  //副本时间统计界面
                    : Count + "/" + MaxCount;

        }

        public float CountTaskProgressFloat(){
            // Count is clamped, so the result is at most 1; for example, 3 of 4 gives 0.75.
            return Count / (float)MaxCount;
        }

        public bool AddCount(uint count) {

            // A non-summing counter takes the new value only when it is not lower, so a counter at
            // 5 ignores 3 and takes 8. A summing counter adds the value instead.
            if (!Data.IsSumCount()) {//非累计
                if (count >= Count) {
                    Count = count;
                }
            }
            else if (Data.IsSumCount()) {//累计
                Count += count;
            }

            // The notice goes out on every call that leaves the counter complete, not only the
            // first one.
            if (IsCompleted()) {
                NotifyAchieveOrQuest();
            }
            //表述当前条件任务的完成状况
            return IsCompleted();
        }



        public void UpdateCount(uint count) {    
            
            // The server sends totals, so a summing counter adds only the rise: Count 5 with a
            // total of 7 adds 2, and a total at or below Count adds 0.
            if( Data.IsSumCount() ){
                uint tmp = (count > Count ? count - Count : 0);
                bool bc = AddCount( tmp );
            }
            else{
                bool bc = AddCount( count );
            }
                        
        }

        public void ClearCount() {
            Count = 0;
        }

        public bool IsCompleted() {
            // True once the stored count reaches MaxCount, which is also when the clamped Count
            // equals it.
            return System.Convert.ToBoolean(Count >= MaxCount);
        }

    }

}
