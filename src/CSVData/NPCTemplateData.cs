namespace CSVData
{
    /// <summary>
    /// NPCTemplate 这个表主要定义了每种 NPC 的静态数据。
    /// </summary>
    public class NPCTemplateData
    {
        /// <summary>
        /// NPCTemplate 的 id ， 参考 npcTypeId
        /// </summary>
        public int NpcTypeId;
        /// <summary>
        /// AI 的逻辑类型
        /// </summary>
        public GameAI.AIType AIType;
        /// <summary>
        /// 是否被增益型墓碑将 NPC 变成 “独孤求败” 类型。
        /// </summary>
        public bool IsBuff;
        /// <summary>
        /// 怪物被击杀时， 需要提示的可怕提示图标
        /// </summary>
        public string KilledEliteNpcIcon;
        /// <summary>
        /// NPC 的名字。多语言
        /// </summary>
        public string npcName;
		/// <summary>
		/// 精英NPC标识
		/// </summary>
		public string EliteIcon;
        /// <summary>
        /// 能获得的最大分数
        /// </summary>
        public int MaxScore;
        /// <summary>
        /// 最小分数
        /// </summary>
        public int MinScore;
        /// <summary>
        /// 分数的波动数
        /// </summary>
        public int ScoreNum;
        /// <summary>
        /// 额定奖励
        /// </summary>
        public int BonusScore;
        /// <summary>
        /// 积分延迟时间
        /// </summary>
        public float DelayTime;
        /// <summary>
        /// 每秒减少积分数
        /// </summary>
        public int DecayPerSec;
        /// <summary>
        /// 头像
        /// </summary>
        public string HeadIcon;

        /// <summary>
        /// NPC 的名字。
        /// </summary>
        public string NpcName  {
            get {                
                // npcName is a localization key; the shown name is looked up on each read.
                return Localization.Get(npcName);
            }
        }
    }
}
