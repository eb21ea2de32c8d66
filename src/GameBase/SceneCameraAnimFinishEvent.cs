/*
 * Fires its actions when a notification's first argument equals the animation index read from
 * Value1. Notify overrides the SimpleEvent hook, and a match returns true.
 */
namespace GameBase
{
    /// <summary>
    /// 场景摄影机动画完成事件
    /// </summary>
    public class SceneCameraAnimFinishEvent : SimpleEvent
    {
        /// <summary>
        /// 动画动作索引
        /// </summary>
        private int mIndex = -1;

        /// <summary>
        /// 构造方法
        /// </summary>
        public SceneCameraAnimFinishEvent()
        {   
        }
        
        /// <summary>
        /// 加载静态数据
        /// </summary>
        public override void LoadStaticData(CSVTable eventT)
        {
            // mIndex starts at -1, but after loading it is the parsed Value1, or 0 when the
            // fallback is used.
            mIndex = CastUtil.ParseInt(eventT[mEventId]["Value1"], 0);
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
                // A first argument that is not a boxed int makes this unboxing throw
                // InvalidCastException.
                int index = (int)param[0];
                if(index == mIndex)
                {
                    Triger();
                    return true;
                }
            }
            return false;
        }
    }
}
