namespace BaseData
{
    /// <summary>
    /// One friend of the player as the friend list shows it.
    /// </summary>
    public class FriendInfo : IEndlessDataProvider
    {
        public uint Cid;
        public string Name;
        /// <summary>Whether the friend has sent energy that can be taken.</summary>
        public bool mIsEnergy;
        /// <summary>Whether energy was given to the friend.</summary>
        public bool mIsGiveEnergy;
        public uint energyRemainTime;

        public object GetData()
        {
            return this;
        }
    }
}
