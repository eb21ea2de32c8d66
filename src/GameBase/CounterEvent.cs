/*
 * Fires its actions when the counter host calls back for the configured counter and number. Both
 * values go to RegistCounterEvent, so CounterHost decides when to call. The callback itself fires
 * without further checks.
 */
using UnityEngine;
using System;

namespace GameBase
{
    public class CounterEvent : Event
    {
        /// <summary>
        /// 计数器Id
        /// </summary>
        public int mCounterId;

        /// <summary>
        /// 计数值数量
        /// </summary>
        public int mNum;

        /// <summary>
        /// 构造方法
        /// </summary>
        public CounterEvent()
        {
        }

        /// <summary>
        /// 载静态数据
        /// </summary>
        public override void LoadStaticData(CSVTable eventT)
        {
            mCounterId = CastUtil.ParseInt(eventT[mEventId]["Value1"], 0);
            mNum = CastUtil.ParseInt(eventT[mEventId]["Value2"], 0);
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        public override void Register(Action[] actions)
        {
            GameLevel.GetSwitchCenter().CounterHost.RegistCounterEvent(mCounterId, mNum, new NotifyCounter(CounterNotify));
            mActions = actions;
        }

        /// <summary>
        /// 计数器通知接受
        /// </summary>
        public bool CounterNotify()
        {
            Triger();
            // Always returns true after firing; there is no recycling flag here to change that.
            return true;
        }
    }

}
