/*
 * Encodes a uint Count and an SPlayerUlidNode array via PacketCodec, and GetLength re-encodes to
 * count the bytes. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerUlidAckPacket2 : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(21156u);
		public uint Count;
		public SPlayerUlidNode[] UlidList;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
