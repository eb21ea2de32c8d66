namespace GameBase
{
    /// <summary>
    /// 被护送AI开始移动事件
    /// </summary>
    public class EscortedAIStartMoveSimpleEvent : SimpleEvent
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public EscortedAIStartMoveSimpleEvent()
        { 
        }
    }
}
