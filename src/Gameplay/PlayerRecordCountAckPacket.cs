/*
 * Encodes a ushort Count via PacketCodec, and GetLength encodes again and returns the byte count.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerRecordCountAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21408u);
		public ushort Count;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
