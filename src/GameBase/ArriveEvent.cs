/*
 * Watches zone entries and fires its actions when a configured zone's player count passes a
 * table-driven comparison, with optional timer and counter conditions. LoadStaticData fills all
 * thresholds from the row keyed by mEventId. Register hands ZoneCharInNotify to the zone host.
 * Each notification is then checked in a fixed order: zone id, player count, timer, counter. Any
 * failed check returns false before Triger is reached. The fields must be loaded before the first
 * notification arrives, since every check reads them.
 */
using UnityEngine;
using System;

namespace GameBase
{

    /// <summary>
    /// 到达事件
    /// </summary>
    public class ArriveEvent : Event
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
        public int mCountValue = 0;

        /// <summary>
        /// 是否每次触发
        /// </summary>
        public bool mRecycling = false;

        /// <summary>
        /// 构造方法
        /// </summary>
        public ArriveEvent()
        {

        }

        /// <summary>
        /// 载静态数据
        /// </summary>
        public override void LoadStaticData(CSVTable eventT)
        {
            // Columns Value1 to Value10 map in order onto the fields below. Every parse is given 0
            // as its fallback, which also makes 0 the default for the compare types.
            mZoneId = CastUtil.ParseInt(eventT[mEventId]["Value1"], 0);
            mPlayerCountCompareType = (ValueCompareType)CastUtil.ParseInt(eventT[mEventId]["Value2"], 0);
            mPlayerCount = CastUtil.ParseInt(eventT[mEventId]["Value3"], 0);
            mTimerId = CastUtil.ParseInt(eventT[mEventId]["Value4"], 0);
            mTimeValueCompareType = (ValueCompareType)(CastUtil.ParseInt(eventT[mEventId]["Value5"], 0));
            mTimeValue = CastUtil.ParseFloat(eventT[mEventId]["Value6"], 0);
            mCounterId = CastUtil.ParseInt(eventT[mEventId]["Value7"], 0);
            mCountValueCompareType = (ValueCompareType)(CastUtil.ParseInt(eventT[mEventId]["Value8"], 0));
            mCountValue = CastUtil.ParseInt(eventT[mEventId]["Value9"], 0);
            // Only a stored 1 turns recycling on; 0, 2 or any other number leaves it false.
            mRecycling = CastUtil.ParseInt(eventT[mEventId]["Value10"], 0) == 1 ? true : false;
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        public override void Register(Action[] actions)
        {
            // The callback is registered without the zone id, so ZoneCharInNotify has to filter by
            // mZoneId itself.
            GameLevel.GetSwitchCenter().ZoneHost.RegistZoneCharInEvent(new ZoneHost.ZoneCharInOutNotify(ZoneCharInNotify));

            mActions = actions;
        }

        /// <summary>
        /// 事件通知接收
        /// </summary>
        public bool ZoneCharInNotify(Zone zone)
        {
            // Entries into any other zone return false before the player, timer or counter checks
            // run.
            if (zone.ZoneId != mZoneId)
                return false;

            bool triger = false;
            int curCharCount = zone.PlayerCount;
            int cmpCharCount = mPlayerCount;

            // mPlayerCount may hold a ZoneCharNum marker instead of a literal count. The One and
            // Two markers become 1 and 2 before comparing, and any other value is compared as it
            // stands.
            if (cmpCharCount == (int)ZoneCharNum.One)
                cmpCharCount = 1;
            else if (cmpCharCount == (int)ZoneCharNum.Two)
                cmpCharCount = 2;

            // Each branch needs both the sign of the difference and the matching compare type, so
            // a compare type other than these three never sets triger. Example: 3 players against
            // a count of 2 with GreaterThan gives 3 - 2 = 1 > 0, so triger becomes true.
            if (curCharCount - cmpCharCount > 0 && mPlayerCountCompareType == ValueCompareType.GreaterThan)
                triger = true;
            else if (curCharCount - cmpCharCount == 0 && mPlayerCountCompareType == ValueCompareType.Equal)
                triger = true;
            else if (curCharCount - cmpCharCount < 0 && mPlayerCountCompareType == ValueCompareType.LessThan)
                triger = true;

            if(triger)
            {
                // A timer id of 0 or less skips the timer condition. When the id is set but
                // GetTimer returns null, the condition is skipped rather than failed.
                if (mTimerId > 0)
                {
                    Timer timer = GameLevel.GetSwitchCenter().TimerHost.GetTimer(mTimerId);
                    if (timer != null)
                    {
                        bool triger1 = false;
                        // Equal compares two floats exactly, so it passes only when TimeValue is
                        // exactly mTimeValue.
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
                // rejected the entry.
                Triger();

                // A recycling event returns false here, the same value given for every rejected
                // entry.
                if (!mRecycling)//只触发一次 返回true
                    return true;
                
                return false;
            }

            return false;
        }
    }

}
