namespace GameBase
{
    /// <summary>
    /// BOSS结束表演事件
    /// </summary>
    public class BossEndPerformEvent : SimpleEvent
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public BossEndPerformEvent()
        {   
        }
        
        /// <summary>
        /// 通知
        /// </summary>
        override protected bool Notify(params object[] param)
        {
            // Fires on any notification, ignoring parameters, and true ends the event.
            Triger();
            return true;
        }
    }
}
