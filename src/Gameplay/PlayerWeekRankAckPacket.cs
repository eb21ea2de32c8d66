/*
 * Encodes one Kind byte through PacketCodec, and GetLength encodes again to measure. MessageId
 * comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerWeekRankAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20900u);
		public byte Kind;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
