namespace CSVData
{
    /// <summary>
    /// The outland levels of one map type, as the in-level drops ask about them.
    /// </summary>
    public class H05OutlandLevel
    {
        private EOutlandType mType;

        public H05OutlandLevel(EOutlandType type)
        {
            mType = type;
        }

        /// <summary>
        /// Health pickups drop in this map type when some level of it has an HpRate above 0.
        /// </summary>
        public bool CanDropHp()
        {
            foreach (OutlandData data in Outland.Instance.GetOutlandDataList(mType))
            {
                if (data.HpRate > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
