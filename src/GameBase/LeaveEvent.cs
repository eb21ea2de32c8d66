/*
 * Watches zone exits and fires its actions when a configured zone's player count passes a
 * table-driven comparison, with optional timer and counter conditions. LoadStaticData fills every
 * threshold from the row keyed by mEventId. Register hands ZoneCharOutNotify to the zone host.
 * Each notification is checked in a fixed order: zone id, player count, timer, counter. Any failed
 * check returns false before Triger is reached. The fields must be loaded before the first
 * notification.
 */
using UnityEngine;

namespace GameBase
{
    /// <summary>
    /// 离开事件
    /// </summary>
    public class LeaveEvent : Event
    {
        /// <summary>
        /// 区域Id
        /// </summary>
        public int mZoneId = 0;

        /// <summary>
        /// 人数比较类型
        /// </summary>
        public ValueCompareType mPlayerCountCompareType = 0;

        /// <summary>
        /// 人数
        /// </summary>
        public int mPlayerCount = 0;

        /// <summary>
        /// 定时数Id
        /// </summary>
        public int mTimerId = 0;

        /// <summary>
        /// 定时器值比较类型
        /// </summary>
        public ValueCompareType mTimeValueCompareType = 0;

        /// <summary>
        /// 定时器值
        /// </summary>
        public float mTimeValue = 0.0f;

        /// <summary>
        /// 计数器Id
        /// </summary>
        public int mCounterId = 0;

        /// <summary>
        /// 计数器值比较类型
        /// </summary>
        public ValueCompareType mCountValueCompareType = 0;

        /// <summary>
        /// 计数器值
        /// </summary>
        public float mCountValue = 0.0f;

        /// <summary>
        /// 是否每次触发
        /// </summary>
        public bool mRecycling = false;

        /// <summary>
        /// 构造方法
        /// </summary>
        public LeaveEvent()
        {

        }

        /// <summary>
        /// 载静态数据
        /// </summary>
        public override void LoadStaticData(CSVTable eventT)
        {
            // Columns Value1 to Value10 map in order onto the fields below, each parse falling
            // back to 0.
            mZoneId = CastUtil.ParseInt(eventT[mEventId]["Value1"], 0);
            mPlayerCountCompareType = (ValueCompareType)CastUtil.ParseInt(eventT[mEventId]["Value2"], 0);
            mPlayerCount = CastUtil.ParseInt(eventT[mEventId]["Value3"], 0);
            mTimerId = CastUtil.ParseInt(eventT[mEventId]["Value4"], 0);
            mTimeValueCompareType = (ValueCompareType)(CastUtil.ParseInt(eventT[mEventId]["Value5"], 0));
            mTimeValue = CastUtil.ParseFloat(eventT[mEventId]["Value6"], 0);
            mCounterId = CastUtil.ParseInt(eventT[mEventId]["Value7"], 0);
            mCountValueCompareType = (ValueCompareType)(CastUtil.ParseInt(eventT[mEventId]["Value8"], 0));
            // Value9 is parsed as an integer and widened to float, so the counter comparison below
            // runs in float arithmetic against an integer-valued threshold.
            mCountValue = CastUtil.ParseInt(eventT[mEventId]["Value9"], 0);
            // Only a stored 1 turns recycling on; any other number leaves it false.
            mRecycling = CastUtil.ParseInt(eventT[mEventId]["Value10"], 0) == 1 ? true : false;
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        public override void Register(Action[] actions)
        {
            // The callback is registered without the zone id, so ZoneCharOutNotify has to filter
            // by mZoneId itself.
            GameLevel.GetSwitchCenter().ZoneHost.RegistZoneCharOutEvent(new ZoneHost.ZoneCharInOutNotify(ZoneCharOutNotify));

            mActions = actions;
        }

        /// <summary>
        /// 事件通知接收
        /// </summary>
        public bool ZoneCharOutNotify(Zone zone)
        {
            // Exits from any other zone return false before the remaining checks run.
            if (zone.ZoneId != mZoneId)
                return false;

            bool triger = false;
            int curCharCount = zone.PlayerCount;
            int cmpCharCount = mPlayerCount;

            // mPlayerCount may hold a ZoneCharNum marker instead of a literal count. One and Two
            // become 1 and 2, and any other value is compared as it stands.
            if (cmpCharCount == (int)ZoneCharNum.One)
                cmpCharCount = 1;
            else if (cmpCharCount == (int)ZoneCharNum.Two)
                cmpCharCount = 2;

            // Each branch needs both the sign of the difference and the matching compare type, so
            // any other compare type never sets triger. Example: 0 players left against a count of
            // 1 with LessThan gives 0 - 1 = -1 < 0, so triger becomes true.
            if (curCharCount - cmpCharCount > 0 && mPlayerCountCompareType == ValueCompareType.GreaterThan)
                triger = true;
            else if (curCharCount - cmpCharCount == 0 && mPlayerCountCompareType == ValueCompareType.Equal)
                triger = true;
            else if (curCharCount - cmpCharCount < 0 && mPlayerCountCompareType == ValueCompareType.LessThan)
                triger = true;

            if(triger)
            {
                // A timer id of 0 or less skips the timer condition. A set id whose GetTimer
                // result is null also skips it rather than failing.
                if (mTimerId > 0)
                {
                    Timer timer = GameLevel.GetSwitchCenter().TimerHost.GetTimer(mTimerId);
                    if (timer != null)
                    {
                        bool triger1 = false;
                        // Equal on the timer compares floats exactly, so it passes only on an
                        // exact match.
                        if (timer.TimeValue - mTimeValue > 0 && mTimeValueCompareType == ValueCompareType.GreaterThan)
                            triger1 = true;
                        else if (timer.TimeValue - mTimeValue == 0 && mTimeValueCompareType == ValueCompareType.Equal)
                            triger1 = true;
                        else if (timer.TimeValue - mTimeValue < 0 && mTimeValueCompareType == ValueCompareType.LessThan)
                            triger1 = true;

                        if (!triger1)
                            return false;
                    }
                }

                // The counter condition follows the timer's rules. An id of 0 or less, or a null
                // counter, skips it, and a failed comparison returns false.
                if (mCounterId > 0)
                {
                    Counter counter = GameLevel.GetSwitchCenter().CounterHost.GetCounter(mCounterId);
                    if (counter != null)
                    {
                        bool triger1 = false;
                        // CountValue is compared with the float mCountValue. Example: CountValue 4
                        // with mCountValue 4 and Equal gives 0, which passes.
                        if (counter.CountValue - mCountValue > 0 && mCountValueCompareType == ValueCompareType.GreaterThan)
                            triger1 = true;
                        else if (counter.CountValue - mCountValue == 0 && mCountValueCompareType == ValueCompareType.Equal)
                            triger1 = true;
                        else if (counter.CountValue - mCountValue < 0 && mCountValueCompareType == ValueCompareType.LessThan)
                            triger1 = true;

                        if (!triger1)
                            return false;
                    }
                }

                // Reached only when the player count passed and neither optional condition
                // rejected the exit.
                Triger();

                // A recycling event returns false here, the same value every rejected exit gets.
                if (!mRecycling)//只触发一次 返回true
                    return true;

                return false;
            }

            return false;
        }
    }
}
