namespace GameUpdate
{
    /// <summary>
    /// The version limits of one channel: below MinVersion the client must update, below RecVer an
    /// update is recommended (IsBlock makes the player choose before going on).
    /// </summary>
    public class LimitVersion
    {
        public ushort ChannelId;
        public string MinVersion;
        public string RecVer;
        public string Url;
        public string RecDesc;
        public bool IsBlock;
        public string ForceDesc;
    }
}
