/*
 * Fires its actions when a notification's first argument equals the story group id read from
 * Value1. Notify overrides the SimpleEvent hook, and a match returns true.
 */
namespace GameBase
{
    /// <summary>
    /// 剧情完成事件
    /// </summary>
    public class StoryFinishEvent : SimpleEvent
    {
        /// <summary>
        /// 剧情组ID
        /// </summary>
        private int mGroupId;

        /// <summary>
        /// 构造方法
        /// </summary>
        public StoryFinishEvent()
        {   
        }
        
        /// <summary>
        /// 加载静态数据
        /// </summary>
        public override void LoadStaticData(CSVTable eventT)
        {
            mGroupId = CastUtil.ParseInt(eventT[mEventId]["Value1"], 0);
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
                int id = (int)param[0];
                if(id == mGroupId)
                {
                    Triger();
                    return true;
                }
            }
            return false;
        }
    }
}
