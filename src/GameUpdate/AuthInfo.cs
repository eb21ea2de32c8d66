namespace GameUpdate
{
    /// <summary>
    /// One server entry of the global config: the game server's address and the host its updates
    /// come from.
    /// </summary>
    public class AuthInfo
    {
        public int Id;
        public string Name;
        public string IP;
        public int Port;
        public string UpdateHost;
    }
}
