/*
 * Defines the network connection vocabulary: connection stages and types, disconnect causes, error
 * kinds, process results and notification codes. INetCallBack receives connect results and
 * supplies a reconnect package.
 */
namespace Network
{
	public enum ConnectState
	{
		None,
		Auth,
		Session,
		Arena
	}
	/// <summary>
	/// This enum starts at 1, so ConnectAuth 1, ConnectSession 2 and ConnectArena 3 share their
	/// values with ConnectState's Auth, Session and Arena.
	/// </summary>
	public enum ConnectType
	{
		ConnectAuth = 1,
		ConnectSession,
		ConnectArena
	}
	public enum DisconncetType
	{
		/// <summary>
		/// This enum starts at 1, which makes R_TIMEOUT 4.
		/// </summary>
		ActiveErrorDisconn = 1,
		ActiveDataFinishDisconn,
		PassiveErrorDisconn,
		/// <summary>
		/// An awaited reply did not come in time.
		/// </summary>
		R_TIMEOUT
	}
	public interface INetCallBack
	{
		void OnConnectResult(NetRecNotifyType result, int echoParam, int errType, int errCode, string ip, int port);
		Gameplay.IByteReader GetReconnPackage();
	}
	public enum NetConnErrType
	{
		S2C_ConnSvrErr_IpInvalid,
		S2C_ConnSvrErr_PortInvalid,
		S2C_ConnSvrErr_SocketErr,
		S2C_ConnSvrErr_SocketClosed,
		S2C_ConnSvrErr_Else
	}
	public enum NetProcessValue
	{
		Ok,
		NoData,
		Error
	}
	public enum NetRecNotifyType
	{
		S2C_ConnSvrOk,
		S2C_ReconnSvrOk,
		S2C_ConnSvrErr,
		S2C_ReconnSvrErr,
		S2C_DisConnOk,
		S2C_SendOrRecvErr,
		S2C_TimeOut,
		S2C_IdleTime
	}
	public enum NetReqNotifyType
	{
		C2S_ConnSvr,
		C2S_Disconn
	}
	public enum NetSendOrRecvErrType
	{
		S2C_RecvErr,
		S2C_SocketSendErr,
		S2C_SocketSendClosed
	}
}
