/*
 * Has no fields, so Write only passes the bytes to PacketCodec.Decode, and Reset delegates to the
 * codec.
 */
namespace Gameplay
{
	public sealed class PlayerInfoReqPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19532u);

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
