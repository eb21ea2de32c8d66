namespace CSVData
{
    /// <summary>
    /// Families of the experience coin entries (class 0) of the item table.
    /// </summary>
    public enum EEXPCoinType
    {
        ExpCoinSS
    }
}
