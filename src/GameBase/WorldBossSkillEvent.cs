namespace GameBase
{
    /// <summary>
    /// BOSS技能释放事件
    /// </summary>
    public class WorldBossSkillEvent : SimpleEvent
    {
        /// <summary>
        /// The boss skill moments a boss reports; the value is the skill id the event is configured
        /// with (Value1).
        /// </summary>
        public enum EventAction
        {
            Start
        }

        /// <summary>
        /// 技能ID
        /// </summary>
        private int mSkillId = 0;

        /// <summary>
        /// 构造方法
        /// </summary>
        public WorldBossSkillEvent()
        {   
        }
        
        /// <summary>
        /// 加载静态数据
        /// </summary>
        public override void LoadStaticData(CSVTable eventT)
        {
            // An empty or non-numeric cell gives skill id 0.
            mSkillId = CastUtil.ParseInt(eventT[mEventId]["Value1"], 0);
        }

        /// <summary>
        /// 通知
        /// </summary>
        override protected bool Notify(params object[] param)
        {
            if(param != null && param.Length > 0 && param[0] != null)
            {
                // param[0] must be a boxed int; any other boxed type throws on unboxing.
                int id = (int)param[0];
                if(id == mSkillId)
                {
                    Triger();
                    // Only the configured skill ends the event; other skills return false and keep
                    // it listening.
                    return true;
                }
            }
            return false;
        }
    }
}
