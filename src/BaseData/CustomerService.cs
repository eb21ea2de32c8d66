namespace BaseData
{
    /// <summary>
    /// One question the player sent to the customer service, with its Unix send time, and the
    /// answer received for it.
    /// </summary>
    public class CustomerService
    {
        public long SendTime;
        public string SendText;
        public string ReceiveText;
    }
}
