/*
 * Encodes Value through PacketCodec, and GetLength re-encodes to count the bytes. MessageId comes
 * from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerScoreAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21180u);
		public uint Value;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
