/*
 * Encodes Kind and Value via PacketCodec, and GetLength encodes again to return the size.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerRecordPageAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21392u);
		public byte Kind;
		public uint Value;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
