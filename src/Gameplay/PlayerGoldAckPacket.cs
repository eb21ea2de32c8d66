/*
 * Encodes a 64-bit Amount via PacketCodec, and GetLength re-encodes and returns the size.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerGoldAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20952u);
		public ulong Amount;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
