/*
 * Holds column names shared by several tables as string constants, so the readers index rows by
 * one spelling.
 */
namespace CSVDefine
{
    /// <summary>
    /// Column names shared by several tables; each column is headed by the constant's own name.
    /// </summary>
    public static class CSVHead
    {
        /// <summary>
        /// CSVTable looks up columns in a dictionary with the default case-sensitive comparison, so
        /// each constant must match its header exactly; "ID" does not find a column headed "Id".
        /// </summary>
        public const string ID = "ID";
        public const string Step = "Step";
        public const string Title = "Title";
        public const string Reward = "Reward";
        public const string TotalRewards = "TotalRewards";
        public const string DayIndex = "DayIndex";
        public const string Defect = "Defect";
        public const string Specialty = "Specialty";
        public const string AdditionalDescribe = "AdditionalDescribe";
        public const string AdditionalLvlimit = "AdditionalLvlimit";
        public const string OutlandLevelID = "OutlandLevelID";
        public const string MaxLiveCnt = "MaxLiveCnt";
        public const string MaxNormalNpcCnt = "MaxNormalNpcCnt";
        public const string MaxEliteNpcCnt = "MaxEliteNpcCnt";
        public const string NormalNpcGroup = "NormalNpcGroup";
        public const string EliteNpcGroup = "EliteNpcGroup";
    }
}
