namespace GameUpdate
{
    /// <summary>
    /// Which server a channel's client of a given version starts on.
    /// </summary>
    public class ChannelControl
    {
        public ushort ChannelId;
        public string Version;
        public ushort ServerId;
    }
}
