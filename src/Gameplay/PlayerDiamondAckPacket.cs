/*
 * Encodes a 64-bit Amount through PacketCodec, and GetLength encodes again to return the size.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerDiamondAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20960u);
		public ulong Amount;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
