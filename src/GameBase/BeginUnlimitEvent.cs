namespace GameBase
{
    /// <summary>
    /// 进入无限关事件
    /// </summary>
    public class BeginUnlimitEvent : SimpleEvent
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public BeginUnlimitEvent()
        {   
        }
        
        /// <summary>
        /// 通知
        /// </summary>
        override protected bool Notify(params object[] param)
        {
            // Any notification fires, whatever its parameters; true makes the event one-shot.
            Triger();
            return true;
        }
    }
}
