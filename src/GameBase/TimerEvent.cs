/*
 * Fires its actions when the timer host calls back for the configured timer id and time. Both
 * values are handed to TimerHost at registration, so the timing test belongs to the host and
 * LoadStaticData must come first.
 */
using UnityEngine;

namespace GameBase
{
    /// <summary>
    /// 定时事件
    /// </summary>
    public class TimerEvent : Event
    {
        /// <summary>
        /// 定时器Id
        /// </summary>
        public int   mTimerId;

        /// <summary>
        /// 时间
        /// </summary>
        public float mTime;

        /// <summary>
        /// 是否回收
        /// </summary>
        public bool mRecycling;

        /// <summary>
        /// 构造方法
        /// </summary>
        public TimerEvent()
        {

        }

        /// <summary>
        /// 载静态数据
        /// </summary>
        public override void LoadStaticData(CSVTable eventT)
        {
            mTimerId = CastUtil.ParseInt(eventT[mEventId]["Value1"], 0);
            mTime = CastUtil.ParseFloat(eventT[mEventId]["Value2"], 0);
            // Only a stored 1 turns recycling on; any other number leaves it false.
            mRecycling = CastUtil.ParseInt(eventT[mEventId]["Value3"], 0) == 1 ? true : false;
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        public override void Register(Action[] actions)
        {
            GameLevel.GetSwitchCenter().TimerHost.RegistTimerEvent(mTimerId, mTime, new NotifyTimer(TimerNotify));
            mActions = actions;
        }

        /// <summary>
        /// 时间通知接受
        /// </summary>
        public bool TimerNotify()
        {
            Triger();
            // Returns true when recycling is off and false when it is on; the actions fire in both
            // cases.
            if (!mRecycling)
                return true;

            return false;
        }
    }

}
