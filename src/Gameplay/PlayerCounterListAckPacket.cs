/*
 * Encodes only the uint Count through PacketCodec, and GetLength encodes again and returns the
 * byte count. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerCounterListAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20932u);
		public uint Count;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
