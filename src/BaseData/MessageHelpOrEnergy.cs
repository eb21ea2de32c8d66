namespace BaseData
{
    /// <summary>
    /// One short message of a friend: a help request, given energy or a help that paid coins.
    /// MessageType holds an EMailType value, HelpType an EMAIL_SUB_TYPE value.
    /// </summary>
    public class MessageHelpOrEnergy : IEndlessDataProvider
    {
        public ulong MailId;
        public int MessageType;
        public int HelpType;
        public uint Cid;
        public uint mCoin;
        /// <summary>Unix time the message was sent.</summary>
        public uint mTime;

        public object GetData()
        {
            return this;
        }
    }
}
