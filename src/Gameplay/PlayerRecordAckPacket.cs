/*
 * Encodes Kind and Value through PacketCodec, and GetLength re-encodes to count the bytes.
 * MessageId is looked up in ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerRecordAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21192u);
		public byte Kind;
		public uint Value;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
