/*
 * Fires its actions when the outland step host reports a change to the step configured in Value1.
 * Registration is not filtered, so Notify receives every step change and compares the new step
 * itself.
 */
using System;

namespace GameBase
{
    /// <summary>
    /// 阶段切变事件
    /// </summary>
    public class StepChangeEvent : Event
    {
        /// <summary>
        /// 新阶段
        /// </summary>
        public int mNewStep;

        /// <summary>
        /// 构造方法
        /// </summary>
        public StepChangeEvent()
        {
        }

        /// <summary>
        /// 载静态数据
        /// </summary>
        public override void LoadStaticData(CSVTable eventT)
        {
            mNewStep = CastUtil.ParseInt(eventT[mEventId]["Value1"], 0);
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        public override void Register(Action[] actions)
        {
            GameLevel.GetSwitchCenter().OutlandStepHost.RegistStepChangeEvent(new OutlandStepHost.OutlandStepChangeNotify(Notify));
            mActions = actions;
        }

        /// <summary>
        /// 阶段切变事件通知接受
        /// </summary>
        public bool Notify(int newSetp)
        {
            // Example: with mNewStep 3, a change to step 3 fires and a change to step 2 does
            // nothing.
            if(newSetp == mNewStep)
                Triger();
            // Replies false whether or not the step matched.
            return false;
        }
    }
}
