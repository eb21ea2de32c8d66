/*
 * Packet with no data fields and an explicit empty constructor. GetData encodes it via
 * PacketCodec, and GetLength re-encodes it to count the bytes.
 */
namespace Gameplay
{
	public sealed class ServerLoginAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19300u);
		public ServerLoginAckPacket()
			: base()
		{
		}

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
