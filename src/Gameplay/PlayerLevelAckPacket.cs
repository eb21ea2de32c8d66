/*
 * Encodes Kind, Level and a 64-bit Exp through PacketCodec, and GetLength re-encodes to return the
 * size. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerLevelAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21088u);
		public byte Kind;
		public byte Level;
		public ulong Exp;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
