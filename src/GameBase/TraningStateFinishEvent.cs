/*
 * Fires its actions when a notification's first argument equals the training state read from
 * Value1. Notify overrides the SimpleEvent hook, and a match returns true.
 */
using GameAI;

namespace GameBase
{
    /// <summary>
    /// 训练状态完成事件
    /// </summary>
    public class TraningStateFinishEvent : SimpleEvent
    {
        /// <summary>
        /// 状态
        /// </summary>
        private ETrainState mState = ETrainState.None;

        /// <summary>
        /// 构造方法
        /// </summary>
        public TraningStateFinishEvent()
        {   
        }

        /// <summary>
        /// 加载静态数据
        /// </summary>
        public override void LoadStaticData(CSVTable eventT)
        {
            // Unlike the other loaders here, the fallback is 1, which is then cast to ETrainState.
            mState = (ETrainState)CastUtil.ParseInt(eventT[mEventId]["Value1"], 1);
        }

        /// <summary>
        /// 通知
        /// </summary>
        override protected bool Notify(params object[] param)
        {
            // A null or empty parameter list, or a null first argument, returns false without
            // firing.
            if(param != null && param.Length > 0 && param[0] != null)
            {
                // A first argument that cannot be unboxed as int makes this line throw
                // InvalidCastException.
                ETrainState state = (ETrainState)(int)param[0];
                if(mState == state)
                {
                    Triger();
                    return true;
                }
            }
            return false;
        }
    }
}
