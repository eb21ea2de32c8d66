namespace CSVData
{
    /// <summary>
    /// One row of the character level table (CharLevelUp).
    /// </summary>
    public class CharLevelUpData
    {
        public uint Level;
        public float Speed;
        public uint MaxHelp;
        public uint CoinMax;
    }
}
