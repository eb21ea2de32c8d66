/*
 * Encodes one Kind byte via PacketCodec, and GetLength re-encodes to count the bytes. MessageId is
 * looked up in ConstantTable.
 */
namespace Gameplay
{
	public sealed class PlayerExpAckPacket : IByteReader, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(19968u);
		public byte Kind;

		public byte[] GetData() { return Network.PacketCodec.Encode(this); }
		public int GetLength() { return GetData().Length; }
	}
}
