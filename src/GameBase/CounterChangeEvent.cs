/*
 * Fires its actions when the counter host reports a change on the configured counter and the
 * counter's current value passes the configured comparison. LoadStaticData reads the counter id,
 * compare type, target value and recycling flag from the row for mEventId. Register must come
 * after it, because it passes mCounterId to the host.
 */
using UnityEngine;
using System;

namespace GameBase
{
    public class CounterChangeEvent : Event
    {
        /// <summary>
        /// 计数器Id
        /// </summary>
        public int mCounterId;

        /// <summary>
        /// 计数器值比较类型
        /// </summary>
        public ValueCompareType mCountValueCompareType = 0;

        /// <summary>
        /// 计数器值
        /// </summary>
        public int mCountValue = 0;

        /// <summary>
        /// 是否回收
        /// </summary>
        public bool mRecycling = false;

        /// <summary>
        /// 构造方法
        /// </summary>
        public CounterChangeEvent()
        {
        }

        /// <summary>
        /// 载静态数据
        /// </summary>
        public override void LoadStaticData(CSVTable eventT)
        {
            mCounterId = CastUtil.ParseInt(eventT[mEventId]["Value1"], 0);
            mCountValueCompareType = (ValueCompareType)(CastUtil.ParseInt(eventT[mEventId]["Value2"], 0));
            mCountValue = CastUtil.ParseInt(eventT[mEventId]["Value3"], 0);
            mRecycling = CastUtil.ParseInt(eventT[mEventId]["Value4"], 0) == 1 ? true : false;
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        public override void Register(Action[] actions)
        {
            GameLevel.GetSwitchCenter().CounterHost.RegistCounterChangeEvent(mCounterId, new NotifyCounter(CounterNotify));
            mActions = actions;
        }

        /// <summary>
        /// 计数器通知接受
        /// </summary>
        public bool CounterNotify()
        {
            // The counter is looked up again on every notification, so the comparison uses its
            // value at the time of the change.
            Counter counter = GameLevel.GetSwitchCenter().CounterHost.GetCounter(mCounterId);

            // The empty branches mark a passing comparison; only the final else returns. Example:
            // CountValue 5, mCountValue 5 and Equal give 5 - 5 == 0, which falls through to
            // Triger.
            if (counter.CountValue - mCountValue > 0 && mCountValueCompareType == ValueCompareType.GreaterThan)
            {
            }
            else if (counter.CountValue - mCountValue == 0 && mCountValueCompareType == ValueCompareType.Equal)
            {
            }
            else if (counter.CountValue - mCountValue < 0 && mCountValueCompareType == ValueCompareType.LessThan)
            {
            }
            else
            {
                return false;
            }

            Triger();
            // Returns true only when recycling is off. A recycling event and a failed comparison
            // both return false.
            if (!mRecycling)
                return true;

            return false;
        }
    }

}
