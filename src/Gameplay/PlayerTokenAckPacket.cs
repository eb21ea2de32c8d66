/*
 * Encodes a ushort Kind via PacketCodec, and GetLength encodes again to get the size. MessageId
 * comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerTokenAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21052u);
		public ushort Kind;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
