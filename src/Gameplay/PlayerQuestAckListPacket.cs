/*
 * Encodes one Kind byte through PacketCodec, and GetLength re-encodes to return the size.
 * MessageId comes from ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerQuestAckListPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20372u);
		public byte Kind;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
