/*
 * Encodes ZoneId and Token through PacketCodec, and GetLength re-encodes to count the bytes.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class ZonePriAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19280u);
		public uint ZoneId;
		public uint Token;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
