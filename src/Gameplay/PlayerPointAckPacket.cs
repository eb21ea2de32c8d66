/*
 * Encodes a 64-bit Value and Kind via PacketCodec, and GetLength re-encodes to count the bytes.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerPointAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21036u);
		public ulong Value;
		public byte Kind;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
