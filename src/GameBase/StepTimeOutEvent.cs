/*
 * Fires its actions when the outland step host reports a timeout for the step configured in
 * Value1. Registration is not filtered, so Notify receives every timeout and compares the step
 * itself.
 */
using System;

namespace GameBase
{
    /// <summary>
    /// 某个阶段超时事件
    /// </summary>
    public class StepTimeOutEvent : Event
    {
        /// <summary>
        /// 阶段
        /// </summary>
        public int mStep;

        /// <summary>
        /// 构造方法
        /// </summary>
        public StepTimeOutEvent()
        {
        }

        /// <summary>
        /// 载静态数据
        /// </summary>
        public override void LoadStaticData(CSVTable eventT)
        {
            mStep = CastUtil.ParseInt(eventT[mEventId]["Value1"], 0);
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        public override void Register(Action[] actions)
        {
            GameLevel.GetSwitchCenter().OutlandStepHost.RegistStepTimeOutEvent(new OutlandStepHost.OutlandStepTimeOutNotify(Notify));
            mActions = actions;
        }

        /// <summary>
        /// 某个阶段超时事件通知接受
        /// </summary>
        public bool Notify(int setp)
        {
            // Example: with mStep 2, a timeout of step 2 fires and a timeout of step 1 does
            // nothing; the reply is false either way.
            if(setp == mStep)
                Triger();
            return false;
        }
    }
}
