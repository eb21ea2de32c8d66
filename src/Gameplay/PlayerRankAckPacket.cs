/*
 * Encodes one Kind byte via PacketCodec, and GetLength encodes again to return the length.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerRankAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20820u);
		public byte Kind;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
