/*
 * Encodes Count and the ulong UlidList array via PacketCodec, and GetLength re-encodes to count
 * the bytes. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerUlidSetAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20684u);
		public byte Count;
		public ulong[] UlidList;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
