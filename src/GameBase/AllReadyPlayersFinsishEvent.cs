/*
 * Fires the configured actions when the outland logic host reports that all ready players have
 * finished. It reads no table columns and hands Notify to the host as its only callback.
 */
using System;

namespace GameBase
{
    /// <summary>
    /// 所有玩家准备完成事件
    /// </summary>
    public class AllReadyPlayersFinsishEvent : Event
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public AllReadyPlayersFinsishEvent()
        {
        }

        /// <summary>
        /// 载静态数据
        /// </summary>
        public override void LoadStaticData(CSVTable eventT)
        {
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        public override void Register(Action[] actions)
        {
            GameLevel.GetSwitchCenter().OutlandLogicHost.RegistAllReadyPlayersFinish(new OutlandLogicHost.AllReadyPlayersFinishNotify(Notify));
            mActions = actions;
        }

        /// <summary>
        /// 所有玩家准备完成事件事件通知接受
        /// </summary>
        public bool Notify()
        {
            Triger();
            // The reply is false on every call, whatever the game state, so this callback never
            // reports anything but false.
            return false;
        }
    }
}
