/*
 * Carries no data fields. GetData encodes it via PacketCodec, and GetLength encodes it again to
 * count the bytes.
 */
namespace Gameplay
{
	public sealed class CharSelectAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19380u);

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
