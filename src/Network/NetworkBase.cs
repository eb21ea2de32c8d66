namespace Network
{
    // 心跳包发生器
    public delegate NetProtocol.ProtocolPackage GetPingPackage();

    // 重连请求包发生器
    public delegate NetProtocol.ProtocolPackage GetReconnPackage(ConnectState connState);
}
