/*
 * Fires its actions when the outland logic host reports that a play target, chosen by its number
 * and success flag, has finished. Both values are read from the table and passed on at
 * registration, so LoadStaticData must come first.
 */
using System;

namespace GameBase
{
    /// <summary>
    /// 根据玩法目标编号完成事件
    /// </summary>
    public class GamePlayTargetFinishByNumEvent : Event
    {
        /// <summary>
        /// 编号
        /// </summary>
        private int mNum;

        /// <summary>
        /// 是否成功完成
        /// </summary>
        private bool mSucceed;

        /// <summary>
        /// 构造方法
        /// </summary>
        public GamePlayTargetFinishByNumEvent()
        {
        }

        /// <summary>
        /// 载静态数据
        /// </summary>
        public override void LoadStaticData(CSVTable eventT)
        {
            mNum = CastUtil.ParseInt(eventT[mEventId]["Value1"], 0);
            // Any positive Value2 means success; 0, a negative number or the parse fallback of 0
            // means failure.
            mSucceed = CastUtil.ParseInt(eventT[mEventId]["Value2"], 0) > 0;
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        public override void Register(Action[] actions)
        {
            GameLevel.GetSwitchCenter().OutlandLogicHost.RegistTargetFinishByNum(mNum, mSucceed, new OutlandLogicHost.TargetFinishNotify(Notify));
            mActions = actions;
        }

        /// <summary>
        /// 根据玩法目标编号完成事件事件通知接受
        /// </summary>
        public bool Notify()
        {
            Triger();
            // Fires with no further checks and replies false on every call.
            return false;
        }
    }
}
