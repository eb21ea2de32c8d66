/*
 * Fires its actions each time the virus logic host reports a round beginning. It reads no table
 * columns and registers Notify as the round-begin callback.
 */
using System;

namespace GameBase
{
    /// <summary>
    /// 回合开始事件
    /// </summary>
    public class RoundBeginEvent : Event
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public RoundBeginEvent()
        {
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        public override void Register(Action[] actions)
        {
            GameLevel.GetSwitchCenter().VirusLogicHost.RegistRoundBeginEvent(new VirusLogicHost.RoundBeginEndNotify(Notify));
            mActions = actions;
        }

        /// <summary>
        /// 回合开始事件通知接受
        /// </summary>
        public bool Notify()
        {
            Triger();
            // Fires with no further checks and replies false on every call.
            return false;
        }
    }
}
