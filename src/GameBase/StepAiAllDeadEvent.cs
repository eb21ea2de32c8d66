/*
 * Fires its actions when the spawn point host reports that every AI of the configured step has
 * died. The step from Value1 is handed to the host at registration, so LoadStaticData must run
 * before Register.
 */
using System;

namespace GameBase
{
    /// <summary>
    /// 某个阶段ai全灭事件
    /// </summary>
    public class StepAiAllDeadEvent : Event
    {
        /// <summary>
        /// 阶段
        /// </summary>
        public int mStep;

        /// <summary>
        /// 构造方法
        /// </summary>
        public StepAiAllDeadEvent()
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
            // The step is passed here, so filtering by step belongs to NpcSpawnPointHost rather
            // than to Notify.
            GameLevel.GetSwitchCenter().NpcSpawnPointHost.RegistStepAiAllDeadNotify(mStep, new NpcSpawnPointHost.StepAiAllDeadNotify(Notify));
            mActions = actions;
        }

        /// <summary>
        /// 某个阶段ai全灭事件事件通知接受
        /// </summary>
        public bool Notify()
        {
            Triger();
            // Fires with no further checks and replies false on every call.
            return false;
        }
    }
}
