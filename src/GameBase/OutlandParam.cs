namespace GameBase
{
    /// <summary>
    /// Settings of the current level read from its row in the level config table.
    /// </summary>
    public class OutlandParam
    {
        private int mDropGroupId;

        /// <summary>
        /// The pickup drop group the level's enemies drop from.
        /// </summary>
        public int DropGroupId
        {
            get { return mDropGroupId; }
        }

        public void Load(GamePlay gamePlay)
        {
            CSVTable table = CSVTableBundle.Load("OutlandLevelCfgcsv");
            mDropGroupId = CastUtil.ParseInt(table[gamePlay.OutlandInfo.OutlandID]["DropGroupId"], 0);
        }
    }
}
