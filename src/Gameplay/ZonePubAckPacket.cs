/*
 * Packet with no data fields and an explicit empty constructor. GetData is its PacketCodec
 * encoding, and GetLength is the size of a second encoding.
 */
namespace Gameplay
{
	public sealed class ZonePubAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19220u);
		public ZonePubAckPacket()
			: base()
		{
		}

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
