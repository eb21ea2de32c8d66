/*
 * Encodes the Level and State bytes through PacketCodec, and GetLength re-encodes and returns the
 * size. MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerVipAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19980u);
		public byte Level;
		public byte State;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
