/*
 * Encodes Time through PacketCodec, and GetLength encodes again and returns the length. MessageId
 * comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerLinkAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21020u);
		public uint Time;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
