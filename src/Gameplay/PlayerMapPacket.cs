/*
 * Has no fields. Write passes the bytes to PacketCodec.Decode, and Reset delegates to
 * PacketCodec.Reset.
 */
namespace Gameplay
{
	public sealed class PlayerMapPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20756u);

		public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
		public void Reset() { Network.PacketCodec.Reset(this); }
	}
}
