namespace CSVData
{
    /// <summary>
    /// One row of the message table (MessageData): where and how a game message is shown. Param1
    /// is the text's localization key; Param2 to Param4 are read by the message type (a countdown
    /// takes its timer id, total time and stop-on-load flag from them).
    /// </summary>
    public class MessageInfo
    {
        public int Id;
        public long Type;
        public int Pos;
        public string Param1;
        public int Param2;
        public float Param3;
        public int Param4;
        public UnityEngine.Color Color = UnityEngine.Color.white;
        public int FontIndex;
        public int UISoundType;
    }
}
