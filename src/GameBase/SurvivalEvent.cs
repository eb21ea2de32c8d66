/*
 * Reads a timer or counter trigger and a survival condition from the event's table row, then
 * registers Notify with one host. The timer host is used when a timer id is set, otherwise the
 * counter host when a counter id is set. The condition type, compare type and value are loaded
 * from Value5 to Value7 alongside the trigger.
 */
using UnityEngine;

namespace GameBase
{
    /// <summary>
    /// 生存事件
    /// </summary>
    public class SurvivalEvent : Event
    {
        /// <summary>
        /// 生存条件类型
        /// </summary>
        public enum SurvivalType
        {
            /// <summary>
            /// Value 0 is also what a Value5 parse falling back to 0 produces.
            /// </summary>
            PlayerSurvivalCount = 0,        //存活的玩家
        };

        /// <summary>
        /// 定时器id
        /// </summary>
        public int mTimerId = 0;

        /// <summary>
        /// 时间值
        /// </summary>
        public float mTime = 0f;

        /// <summary>
        /// 计数器id
        /// </summary>
        public int mCounterId = 0;

        /// <summary>
        /// 计数器计数值
        /// </summary>
        public int mNum = 0;

        /// <summary>
        /// 生存判定条件
        /// </summary>
        public SurvivalType mCondition = 0;

        /// <summary>
        /// 判定条件值比较类型
        /// </summary>
        public ValueCompareType mValueCompareType = 0;

        /// <summary>
        /// 判定条件值
        /// </summary>
        public int mValue = 0;

        /// <summary>
        /// 构造方法
        /// </summary>
        public SurvivalEvent()
        {
        }

        /// <summary>
        /// 载静态数据
        /// </summary>
        public override void LoadStaticData(CSVTable eventT)
        {
            // Value1 to Value4 describe the trigger, and Value5 to Value7 describe the condition.
            mTimerId = CastUtil.ParseInt(eventT[mEventId]["Value1"], 0);
            mTime = CastUtil.ParseFloat(eventT[mEventId]["Value2"], 0f);
            mCounterId = CastUtil.ParseInt(eventT[mEventId]["Value3"], 0);
            mNum = CastUtil.ParseInt(eventT[mEventId]["Value4"], 0);
            mCondition = (SurvivalType)CastUtil.ParseInt(eventT[mEventId]["Value5"], 0);
            mValueCompareType = (ValueCompareType)CastUtil.ParseInt(eventT[mEventId]["Value6"], 0);
            mValue = CastUtil.ParseInt(eventT[mEventId]["Value7"], 0);
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        public override void Register(Action[] actions)
        {
            // A positive timer id wins: when both ids are set, only the timer is registered. When
            // neither is positive, no callback is registered at all, though mActions is still
            // stored.
            if (mTimerId > 0)
            {
                // The same parameterless Notify builds both the NotifyTimer and NotifyCounter
                // delegates.
                GameLevel.GetSwitchCenter().TimerHost.RegistTimerEvent(mTimerId, mTime, new NotifyTimer(Notify));//玩家阵亡时间
            }
            else if (mCounterId > 0)
            {
                GameLevel.GetSwitchCenter().CounterHost.RegistCounterEvent(mCounterId, mNum, new NotifyCounter(Notify));//玩家死亡数量
            }

            mActions = actions;
        }

        /// <summary>
        /// 时间通知接受
        /// </summary>
        public bool Notify()
        {
            switch(mCondition)
            {
                case SurvivalType.PlayerSurvivalCount:
                    {
                        //存活的玩家数量
                    }
                    break;
            }

            return false;
        }
    }

}
