/*
 * Encodes Id and Result through PacketCodec, and GetLength re-encodes to count the bytes.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerTitleAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20104u);
		public ushort Id;
		public ushort Result;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
