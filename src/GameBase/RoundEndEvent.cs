/*
 * Fires its actions each time the virus logic host reports a round ending. It reads no table
 * columns and registers Notify as the round-end callback.
 */
using System;

namespace GameBase
{
    /// <summary>
    /// 回合结束事件
    /// </summary>
    public class RoundEndEvent : Event
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public RoundEndEvent()
        {
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        public override void Register(Action[] actions)
        {
            GameLevel.GetSwitchCenter().VirusLogicHost.RegistRoundEndEvent(new VirusLogicHost.RoundBeginEndNotify(Notify));
            mActions = actions;
        }

        /// <summary>
        /// 回合结束事件通知接受
        /// </summary>
        public bool Notify()
        {
            Triger();
            // Fires with no further checks and replies false on every call.
            return false;
        }
    }
}
