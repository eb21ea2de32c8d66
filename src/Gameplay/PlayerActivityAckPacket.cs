/*
 * Encodes ActivityId through PacketCodec, and GetLength encodes the packet again and returns the
 * byte count. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerActivityAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20612u);
		public uint ActivityId;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
